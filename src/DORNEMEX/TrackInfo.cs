/*
 * Describes a track: its id, name and length, and the bundle and scene that hold it. The logo and
 * map sprites are not read from the JSON data, so each keeps the value it starts with.
 */
using System.Text.Json.Serialization;
using UnityEngine;

namespace DORNEMEX
{
	/// <summary>
	/// The track scene's bundle and scene name.
	/// </summary>
	public class TrackDayAssets
	{
		public string assetBundle { get; set; }
		public string sceneName { get; set; }
	}

	public interface ITrackInfo
	{
		TrackId id { get; }
		string trackName { get; }
		float trackLength { get; }
		Sprite logoTexture { get; }
		Sprite mapTexture { get; }
		TrackDayAssets dayAssets { get; }
	}

	public class TrackInfo : ITrackInfo
	{
		public TrackId id { get; set; }
		public string trackName { get; set; }
		/// <summary>
		/// In miles: a race's lap count is its miles divided by this, e.g. 400 miles at 100% on a
		/// 2.5 track gives 160 laps.
		/// </summary>
		public float trackLength { get; set; }
		[JsonIgnore] public Sprite logoTexture { get; set; } = new Sprite();
		[JsonIgnore] public Sprite mapTexture { get; set; } = new Sprite();
		public TrackDayAssets dayAssets { get; set; }
	}
}
