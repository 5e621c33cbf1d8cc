using System.Collections;
using System.Collections.Generic;
using DORNEMEX.CarManager;
using DORNEMEX.UI.Screens.Common_PaintKit;
using UnityEngine;

namespace DORNEMEX.UI.PaintKitTextureBuilder
{
	/// <summary>
	/// One layer of a car's paint: the kit's item, what it shows and its colour.
	/// </summary>
	public struct PaintLayer
	{
		public string part;
		public string look;
		public Color color;
	}

	/// <summary>
	/// Builds the paint of the custom cars being edited. The kit's values are drawn, from the base
	/// paint up, into each car's render texture; the car on show wears its live car texture, which
	/// takes the render texture's paint when it is copied over. The textures render nothing here,
	/// so each keeps the layers drawn on it.
	/// </summary>
	public class PaintKitCarTextureBuilder
	{
		public enum PaintkitMode
		{
			Singleplayer,
		}

		public static PaintKitCarTextureBuilder Instance = new PaintKitCarTextureBuilder();

		const int TEXTURE_SIZE = 2048;

		/// <summary>
		/// The material of the car on show that wears the paint.
		/// </summary>
		public const string CAR_BODY_MATERIAL = "MAT_Body";

		/// <summary>
		/// Bottom to top. The stripe colours are drawn only with a paint scheme, and only the
		/// decals that are set.
		/// </summary>
		static readonly string[] LAYER_ORDER =
		{
			Common_PaintKitConstants.BASE_COLOR_ID,
			Common_PaintKitConstants.PINSTRIPE_ID,
			Common_PaintKitConstants.PINSTRIPE_1_START_COLOR_ID, Common_PaintKitConstants.PINSTRIPE_1_END_COLOR_ID,
			Common_PaintKitConstants.PINSTRIPE_2_START_COLOR_ID, Common_PaintKitConstants.PINSTRIPE_2_END_COLOR_ID,
			Common_PaintKitConstants.PINSTRIPE_3_START_COLOR_ID, Common_PaintKitConstants.PINSTRIPE_3_END_COLOR_ID,
			Common_PaintKitConstants.BUFFER1_ID, Common_PaintKitConstants.BUFFER2_ID, Common_PaintKitConstants.BUFFER3_ID,
			Common_PaintKitConstants.BUFFER4_ID, Common_PaintKitConstants.BUFFER5_ID, Common_PaintKitConstants.BUFFER6_ID,
			Common_PaintKitConstants.BUFFER7_ID, Common_PaintKitConstants.BUFFER8_ID, Common_PaintKitConstants.BUFFER9_ID,
			Common_PaintKitConstants.BUFFER10_ID,
			Common_PaintKitConstants.CAR_NUMBER_COLOR_ID,
			Common_PaintKitConstants.CAR_NUMBER_ID,
			Common_PaintKitConstants.DECAL_1_ID, Common_PaintKitConstants.DECAL_2_ID, Common_PaintKitConstants.DECAL_3_ID,
			Common_PaintKitConstants.DECAL_4_ID, Common_PaintKitConstants.DECAL_5_ID,
			Common_PaintKitConstants.RIM_COLOR_ID,
		};

		class PaintedTexture
		{
			public Texture2D texture;
			public List<PaintLayer> layers = new List<PaintLayer>();
		}

		class PaintedCar
		{
			public LeagueType league;
			public PaintedTexture render;
			public PaintedTexture live;
		}

		readonly List<PaintedCar> m_cars = new List<PaintedCar>();

		/// <summary>
		/// A car for each series and make, its textures blank until the kit is drawn.
		/// </summary>
		public IEnumerator EnablePaintKit(LeagueType[] leagues, CarModel[] models, PaintkitMode mode)
		{
			DisablePaintKit();
			for (int i = 0; i < leagues.Length; ++i)
			{
				string name = leagues[i] + "_" + models[i];
				m_cars.Add(new PaintedCar { league = leagues[i], render = make_texture("PaintKitRender_" + name), live = make_texture("PaintKitLive_" + name) });
			}
			// The car on show wears the first car's live texture.
			var show_car = Object.FindObjectOfType<DORNEMEX.Utility.TextureSwapper>();
			if (show_car != null && m_cars.Count > 0)
			{
				show_car.SetTexture(CAR_BODY_MATERIAL, m_cars[0].live.texture);
			}
			// The kit's art loads as a bundle would, over a frame.
			yield return null;
		}

		public void DisablePaintKit()
		{
			foreach (PaintedCar car in m_cars)
			{
				Object.Destroy(car.render.texture);
				Object.Destroy(car.live.texture);
			}
			m_cars.Clear();
		}

		/// <summary>
		/// Draws the kit's values into the series' car's render texture; the car wears them once
		/// they are copied to its live texture. Nothing happens for a series not being painted.
		/// </summary>
		public void DrawPaintKit(LeagueType league, IDictionary<string, int> values)
		{
			PaintedCar car = m_cars.Find(c => c.league == league);
			if (car == null)
			{
				return;
			}
			bool has_scheme = values[Common_PaintKitConstants.PINSTRIPE_ID] != PaintKitCatalog.NONE;
			car.render.layers.Clear();
			foreach (string id in LAYER_ORDER)
			{
				PaintKitCatalog.Item item = PaintKitCatalog.GetItem(id);
				int value = values[id];
				bool is_stripe = System.Array.IndexOf(PaintKitCatalog.STRIPE_COLOR_IDS, id) >= 0;
				if (value == PaintKitCatalog.NONE || (is_stripe && !has_scheme))
				{
					continue;
				}
				Color color = item.type == PaintKitItemType.COLOR ? PaintKitCatalog.GetColor(value) : new Color(1f, 1f, 1f, 1f);
				car.render.layers.Add(new PaintLayer { part = id, look = PaintKitCatalog.GetValueLabel(item.type, value), color = color });
			}
		}

		public void CopyRenderTextureToLiveCarTexture()
		{
			foreach (PaintedCar car in m_cars)
			{
				car.live.layers = new List<PaintLayer>(car.render.layers);
			}
		}

		/// <summary>
		/// What the series' car wears, bottom layer first; empty when it is not being painted.
		/// </summary>
		public List<PaintLayer> GetLiveCarLayers(LeagueType league)
		{
			PaintedCar car = m_cars.Find(c => c.league == league);
			return car == null ? new List<PaintLayer>() : new List<PaintLayer>(car.live.layers);
		}

		static PaintedTexture make_texture(string name)
		{
			return new PaintedTexture { texture = new Texture2D { name = name, width = TEXTURE_SIZE, height = TEXTURE_SIZE } };
		}
	}
}
