using UnityEngine;

namespace DORNEMEX.Pitboxes
{
	/// <summary>
	/// The makes that have a pit box of their own.
	/// </summary>
	public enum MODEL
	{
		FORD,
		CHEVY,
		TOYOTA,
		MAX,
	}

	/// <summary>
	/// A pit box's levels of detail, most detailed first; a prefab's child holding one is named
	/// after it.
	/// </summary>
	public enum DETAIL
	{
		LOD0,
		LOD1,
		LOD2,
		MAX,
	}

	/// <summary>
	/// One level of detail of a car's pit box: its mesh and the materials it is drawn with.
	/// </summary>
	public class PitboxLOD
	{
		public Mesh mesh;
		public Material[] mats;
	}

	/// <summary>
	/// A car's pit box, one entry per DETAIL.
	/// </summary>
	public class PitboxGraphics
	{
		public PitboxLOD[] lod_chain;
	}

	/// <summary>
	/// What the race asks for to draw a car's pit box.
	/// </summary>
	public interface IPitboxGraphicalObjectCreator
	{
		PitboxGraphics GetPitboxGraphics(int car_idx);
		Texture GetDriverTexture(int car_idx);
	}
}
