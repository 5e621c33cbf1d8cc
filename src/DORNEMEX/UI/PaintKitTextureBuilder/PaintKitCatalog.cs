using System.Collections.Generic;
using DORNEMEX.UI.Screens.Common_PaintKit;
using UnityEngine;

namespace DORNEMEX.UI.PaintKitTextureBuilder
{
	public enum PaintKitItemType
	{
		NUMBER,
		COLOR,
		DECAL,
		SCHEME,
		RIM,
	}

	/// <summary>
	/// What a paint kit is made of: its items in the order the editor lists them, each with its
	/// type and the value a new kit has, and what the values mean. A colour value is a colour of
	/// the palette with one of its shades (colour * SHADE_COUNT + shade, shades dark to light); a
	/// decal value is a decal of a set (set * DECALS_PER_SET + decal); NONE is no decal, or no
	/// paint scheme.
	/// </summary>
	public static class PaintKitCatalog
	{
		public const int NONE = -1;
		public const int SHADE_COUNT = 5;
		public const int DECALS_PER_SET = 4;
		const int MAX_NUMBER = 99;
		const int MIDDLE_SHADE = 2;

		public static readonly string[] COLOR_NAMES = { "White", "Silver", "Black", "Red", "Orange", "Yellow", "Green", "Teal", "Blue", "Purple", "Pink" };
		static readonly Color[] COLORS =
		{
			new Color(1f, 1f, 1f, 1f), new Color(0.75f, 0.75f, 0.78f, 1f), new Color(0.05f, 0.05f, 0.05f, 1f),
			new Color(0.85f, 0.1f, 0.1f, 1f), new Color(1f, 0.5f, 0f, 1f), new Color(1f, 0.85f, 0f, 1f),
			new Color(0.1f, 0.6f, 0.2f, 1f), new Color(0f, 0.6f, 0.6f, 1f), new Color(0.1f, 0.3f, 0.85f, 1f),
			new Color(0.5f, 0.2f, 0.7f, 1f), new Color(1f, 0.45f, 0.7f, 1f),
		};
		public static readonly string[] DECAL_SET_NAMES = { "SPONSORS", "GRAPHICS", "BADGES" };
		static readonly string[][] DECALS =
		{
			new[] { "Dornemex", "Apex Tires", "Redline Energy", "Summit Parts" },
			new[] { "Flames", "Lightning Bolt", "Checkered Flag", "Star" },
			new[] { "Eagle", "Shark", "Crown", "Horseshoe" },
		};
		static readonly string[] SCHEMES = { "Single Stripe", "Twin Stripes", "Triple Stripes", "Sweep", "Split" };
		static readonly string[] RIMS = { "Steel", "Black", "Chrome", "Gold", "Bronze" };

		public class Item
		{
			public readonly string id;
			public readonly PaintKitItemType type;
			public readonly int defaultValue;

			public Item(string id, PaintKitItemType type, int default_value)
			{
				this.id = id;
				this.type = type;
				defaultValue = default_value;
			}
		}

		static readonly int WHITE = MakeColor(0, MIDDLE_SHADE);
		static readonly int BLACK = MakeColor(2, MIDDLE_SHADE);
		static readonly int BLUE = MakeColor(8, MIDDLE_SHADE);

		public static readonly Item[] ITEMS =
		{
			new Item(Common_PaintKitConstants.CAR_NUMBER_ID, PaintKitItemType.NUMBER, 1),
			new Item(Common_PaintKitConstants.CAR_NUMBER_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.DECAL_1_ID, PaintKitItemType.DECAL, NONE),
			new Item(Common_PaintKitConstants.DECAL_2_ID, PaintKitItemType.DECAL, NONE),
			new Item(Common_PaintKitConstants.DECAL_3_ID, PaintKitItemType.DECAL, NONE),
			new Item(Common_PaintKitConstants.DECAL_4_ID, PaintKitItemType.DECAL, NONE),
			new Item(Common_PaintKitConstants.DECAL_5_ID, PaintKitItemType.DECAL, NONE),
			new Item(Common_PaintKitConstants.PINSTRIPE_ID, PaintKitItemType.SCHEME, NONE),
			new Item(Common_PaintKitConstants.PINSTRIPE_1_START_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.PINSTRIPE_1_END_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.PINSTRIPE_2_START_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.PINSTRIPE_2_END_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.PINSTRIPE_3_START_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.PINSTRIPE_3_END_COLOR_ID, PaintKitItemType.COLOR, WHITE),
			new Item(Common_PaintKitConstants.BASE_COLOR_ID, PaintKitItemType.COLOR, BLUE),
			new Item(Common_PaintKitConstants.RIM_COLOR_ID, PaintKitItemType.RIM, 0),
			new Item(Common_PaintKitConstants.BUFFER1_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER2_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER3_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER4_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER5_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER6_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER7_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER8_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER9_ID, PaintKitItemType.COLOR, BLACK),
			new Item(Common_PaintKitConstants.BUFFER10_ID, PaintKitItemType.COLOR, BLACK),
		};

		/// <summary>
		/// The colours of the paint scheme's stripes: there only with a scheme.
		/// </summary>
		public static readonly string[] STRIPE_COLOR_IDS =
		{
			Common_PaintKitConstants.PINSTRIPE_1_START_COLOR_ID, Common_PaintKitConstants.PINSTRIPE_1_END_COLOR_ID,
			Common_PaintKitConstants.PINSTRIPE_2_START_COLOR_ID, Common_PaintKitConstants.PINSTRIPE_2_END_COLOR_ID,
			Common_PaintKitConstants.PINSTRIPE_3_START_COLOR_ID, Common_PaintKitConstants.PINSTRIPE_3_END_COLOR_ID,
		};

		public static Item GetItem(string id) { return System.Array.Find(ITEMS, i => i.id == id); }

		/// <summary>
		/// The values an item of the type takes, in the order left and right step through them.
		/// </summary>
		public static List<int> GetValues(PaintKitItemType type)
		{
			int first = type == PaintKitItemType.DECAL || type == PaintKitItemType.SCHEME ? NONE : 0;
			int count = type == PaintKitItemType.NUMBER ? MAX_NUMBER + 1
				: type == PaintKitItemType.COLOR ? COLORS.Length * SHADE_COUNT
				: type == PaintKitItemType.DECAL ? DECALS.Length * DECALS_PER_SET
				: type == PaintKitItemType.SCHEME ? SCHEMES.Length
				: RIMS.Length;
			var values = new List<int>();
			for (int value = first; value < count; ++value)
			{
				values.Add(value);
			}
			return values;
		}

		/// <summary>
		/// What the value shows: a number, "Red 3" (colour and shade, from 1), a decal's or a
		/// scheme's name, a rim style.
		/// </summary>
		public static string GetValueLabel(PaintKitItemType type, int value)
		{
			switch (type)
			{
				case PaintKitItemType.COLOR:
					return COLOR_NAMES[GetColorIndex(value)] + " " + (GetShade(value) + 1);
				case PaintKitItemType.DECAL:
					return value == NONE ? "None" : DECALS[GetDecalSet(value)][value % DECALS_PER_SET];
				case PaintKitItemType.SCHEME:
					return value == NONE ? "None" : SCHEMES[value];
				case PaintKitItemType.RIM:
					return RIMS[value];
				default:
					return value.ToString();
			}
		}

		public static int MakeColor(int color_index, int shade) { return color_index * SHADE_COUNT + shade; }

		public static int GetColorIndex(int value) { return value / SHADE_COUNT; }

		public static int GetShade(int value) { return value % SHADE_COUNT; }

		/// <summary>
		/// The middle shade is the palette's colour; darker shades go towards black, lighter ones
		/// towards white.
		/// </summary>
		public static Color GetColor(int value)
		{
			Color c = COLORS[GetColorIndex(value)];
			int shade = GetShade(value);
			float dark = shade < MIDDLE_SHADE ? 0.4f + 0.3f * shade : 1f;
			float light = shade > MIDDLE_SHADE ? 0.3f * (shade - MIDDLE_SHADE) : 0f;
			return new Color(c.r * dark + (1f - c.r) * light, c.g * dark + (1f - c.g) * light, c.b * dark + (1f - c.b) * light, 1f);
		}

		public static int GetDecalSet(int value) { return value / DECALS_PER_SET; }

		public static string[] GetDecals(int set) { return DECALS[set]; }
	}
}
