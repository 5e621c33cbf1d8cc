/*
 * Holds the fixed Road America track data: AI driving values, physics values, player and AI garage
 * setups, and per-skill speed ranges. Each getter builds a new object per call. GetTweaker returns
 * a per-league adjuster whose methods accept those objects. Only the Xfinity adjuster changes
 * anything, and it changes just two AI power fields. The adjusters cast the objects to
 * RoadAmerica.AI and RoadAmerica.Physics, so objects from another track's class fail the cast.
 */
using SharedData;

namespace D2DConvertedDataWarehouse
{
	/* Road America */

	class RoadAmerica : ID2DConvertedTrackData
	{
		/// <summary>
		/// AI tuning holder; it has many more fields than Richmond's AI class, and the two track
		/// classes are not interchangeable.
		/// </summary>
		public class AI
		{
			public float ym_restart_intercar;
			public bool single_file_restart;
			public float checks;
			public float dnf_factor;
			public float tirewear_25_lap;
			public float exitlane_caution;
			public float tirewear_25_speed;
			public float force_lane1_entry;
			public float fuel_per_lap;
			public float yellow_factor;
			public float harakiri_pit_area;
			public float yellow_speed;
			public float linebias_spread;
			public float ym_default_dt_f;
			public float max_lookahead;
			public float ym_init_lon;
			public float merge_dt;
			public float merge_t;
			public float min_lookahead;
			public float moveout_factor;
			public bool no_shoulder;
			public float pass_hys_min;
			public float pass_hys_max;
			public float pit_offset1;
			public float pit_side;
			public float pit_speed;
			public float pit_turnin;
			public float pitlane_cnt1;
			public float push_lat_sens;
			public float ym_magic;
			public float ym_min_delta_f;
			public float ym_speed_f;
			public float ym_start_offset;
			public float rightwall;
			public float bump_aftershock;
			public float sandbag;
			public float crash_aftershock;
			/// <summary>
			/// MakeAI never sets this field, so it stays 0 unless the Xfinity tweaker assigns it.
			/// </summary>
			public float power_fade_interval;
			public float start_power_factor;
			public bool dont_blend_pits_early;
		}

		/// <summary>
		/// Physics holder; unlike Richmond's it carries per-side camber (lcamber, rcamber) and
		/// laps_per_tank.
		/// </summary>
		public class Physics
		{
			public float spotter_time_to_beat;
			public int unified_track_type;
			public float arcade_drag;
			public float arcade_lite_grip;
			public float laps_per_tank;
			public float arcade_off_sludge;
			public float arcade_on_throttle;
			public float arcade_power;
			public float arcade_sludge;
			public float compound_l;
			public float compound_r;
			public float fspoiler;
			public float grip_factor;
			public bool is_oval;
			public float lcamber;
			public float rcamber;
			public bool restrictor_plate;
			public float rspoiler;
			public float sim_lite_fuel_factor;
			public float sim_lite_grip;
			public float wear_factor;
			public float arcade_grip;
		}

		/// <summary>
		/// New instance per call; power_fade_interval is left at its default of 0 here.
		/// </summary>
		private static AI MakeAI()
		{
			// start_power_factor comes from 1.0 * PowerHelper.GetPowerMultiplier(1.040), evaluated
			// on each call.
			return new AI
			{
				bump_aftershock = 0.1f,
				checks = 2.0f,
				crash_aftershock = 1.0f,
				dnf_factor = 1.0f,
				exitlane_caution = 0.8f,
				force_lane1_entry = -5.0f,
				fuel_per_lap = 4.174082f,
				harakiri_pit_area = 0.4f,
				linebias_spread = 0.5f,
				max_lookahead = 0.7f,
				merge_dt = 0.0f,
				merge_t = 2.0f,
				min_lookahead = 0.1f,
				moveout_factor = 1.0f,
				no_shoulder = true,
				pass_hys_min = 0.1f,
				pass_hys_max = 0.200f,
				pit_offset1 = 2.0f,
				pit_side = -1.0f,
				pit_speed = 40.0f,
				pit_turnin = 4.5f,
				pitlane_cnt1 = 2.0f,
				push_lat_sens = 0.8f,
				rightwall = 0.0f,
				sandbag = 10.0f,
				single_file_restart = true,
				tirewear_25_lap = 42f,
				tirewear_25_speed = 0.93f,
				yellow_factor = 1.0f,
				yellow_speed = 35f,
				ym_default_dt_f = 2.0f,
				ym_init_lon = 400f,
				ym_magic = 1.0f,
				ym_min_delta_f = 1.5f,
				ym_speed_f = 0.6f,
				ym_start_offset = 8.0f,
				start_power_factor = (1.0f * PowerHelper.GetPowerMultiplier(1.040f)),
				dont_blend_pits_early = true,
				ym_restart_intercar = 12.50f
			};
		}

		/// <summary>
		/// AI garage setup, built fresh on each call; its left and right values are equal, unlike
		/// Richmond's, and rear swaybar is 0.
		/// </summary>
		private static NHostData.GarageSetup MakeAISetup()
		{
			return new NHostData.GarageSetup
			{
				front = new NHostSetup.ArbStruct
				{
					swaybar = 0.772476f,
					toe = 0.525f,
					height = 0.25f,
					spoiler = 0.4f
				},
				rear = new NHostSetup.ArbStruct
				{
					swaybar = 0.0f,
					toe = 0.5f,
					height = 0.25f,
					spoiler = 1.0f
				},
				wheel_lf = new NHostSetup.WheelStruct
				{
					spring = 0.875f,
					bump = 0.5f,
					rebound = 0.525641f,
					camber = 0.39f,
					tire_pressure = 29.75f
				},
				wheel_rf = new NHostSetup.WheelStruct
				{
					spring = 0.875f,
					bump = 0.5f,
					rebound = 0.525641f,
					camber = 0.41f,
					tire_pressure = 29f
				},
				wheel_lr = new NHostSetup.WheelStruct
				{
					spring = 0.775f,
					bump = 0.294872f,
					rebound = 0.333333f,
					camber = 0.266667f,
					tire_pressure = 28f
				},
				wheel_rr = new NHostSetup.WheelStruct
				{
					spring = 0.775f,
					bump = 0.294872f,
					rebound = 0.333333f,
					camber = 0.266667f,
					tire_pressure = 28f
				},
				wheel_lock = 0.610865f,
				brake_bias = 0.8f,
				gearbox_0 = 2.4f,
				gearbox_1 = 1.7f,
				gearbox_2 = 1.3f,
				gearbox_3 = 1.0f,
				gearbox_4 = 0.6f,
				gearbox_5 = 0.2f,
				gearbox_6 = 0.5f,
				rear_end_ratio = 3.7f,
				wedge = 0.499997f,
				left_weight = 0.499998f,
				nose_weight = 0.502f,
				fuel_level = 22.0f,
				trim = 0.0f,
				trackbar_l = 0.0f,
				trackbar_r = 0.0f,
				tilt = 0.0f,
				reserved0 = 0.0f,
				reserved1 = 0.0f,
				qualify_time = 0.0f
			};
		}

		/// <summary>
		/// unified_track_type 1 with is_oval false, versus 2 and true for Richmond.
		/// </summary>
		private static Physics MakePhysics()
		{
			return new Physics
			{
				spotter_time_to_beat = 76f,
				unified_track_type = 1,
				arcade_drag = 40f,
				arcade_grip = 0.3f,
				laps_per_tank = 20.0f,
				arcade_lite_grip = 1.25f,
				arcade_off_sludge = 10.0f,
				arcade_on_throttle = 0.5f,
				arcade_power = 0.95f,
				arcade_sludge = 5,
				compound_l = 0.82f,
				compound_r = 0.82f,
				fspoiler = 0.7f,
				grip_factor = 1.0f,
				is_oval = false,
				lcamber = -1.8f,
				rcamber = -1.8f,
				restrictor_plate = false,
				rspoiler = 0.7f,
				sim_lite_fuel_factor = 1.0f,
				sim_lite_grip = 1.15f,
				wear_factor = 0.9f
			};
		}

		/// <summary>
		/// Player garage setup; it differs from the AI one in gearing (first ratio 2.8 versus 2.4)
		/// and in brake_bias (0.85 versus 0.8).
		/// </summary>
		private static NHostData.GarageSetup MakePlayerSetup()
		{
			return new NHostData.GarageSetup
			{
				front = new NHostSetup.ArbStruct
				{
					swaybar = 0.435806f,
					toe = 0.525f,
					height = 0.0f,
					spoiler = 0.35f
				},
				rear = new NHostSetup.ArbStruct
				{
					swaybar = 0.0f,
					toe = 0.6f,
					height = 0.03125f,
					spoiler = 1.0f
				},
				wheel_lf = new NHostSetup.WheelStruct
				{
					spring = 0.95f,
					bump = 0.2916f,
					rebound = 0.208f,
					camber = 0.375f,
					tire_pressure = 30.75f
				},
				wheel_rf = new NHostSetup.WheelStruct
				{
					spring = 0.95f,
					bump = 0.2916f,
					rebound = 0.2083f,
					camber = 0.375f,
					tire_pressure = 30.75f
				},
				wheel_lr = new NHostSetup.WheelStruct
				{
					spring = 0.55f,
					bump = 0.25f,
					rebound = 0.1666f,
					camber = 0.466667f,
					tire_pressure = 28.5f
				},
				wheel_rr = new NHostSetup.WheelStruct
				{
					spring = 0.55f,
					bump = 0.25f,
					rebound = 0.16666f,
					camber = 0.466667f,
					tire_pressure = 28.5f
				},
				wheel_lock = 0.2857f,
				brake_bias = 0.85f,
				gearbox_0 = 2.8f,
				gearbox_1 = 1.8f,
				gearbox_2 = 1.3f,
				gearbox_3 = 1.0f,
				gearbox_4 = 0.6f,
				gearbox_5 = 0.2f,
				gearbox_6 = 0.5f,
				rear_end_ratio = 3.7f,
				wedge = 0.5f,
				left_weight = 0.499998f,
				nose_weight = 0.53f,
				fuel_level = 22.0f,
				trim = 0.0f,
				trackbar_l = 0.0f,
				trackbar_r = 0.0f,
				tilt = 0.0f,
				reserved0 = 0.0f,
				reserved1 = 0.0f,
				qualify_time = 0.0f
			};
		}

		#region ID2DConvertedTrackData
		/// <summary>
		/// Explicit interface members; each call returns a newly built object.
		/// </summary>
		NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup()
		{
			return MakePlayerSetup();
		}

		NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup()
		{
			return MakeAISetup();
		}

		object ID2DConvertedTrackData.GetAITrackInfo()
		{
			return MakeAI();
		}

		object ID2DConvertedTrackData.GetPhysicsTrackInfo()
		{
			return MakePhysics();
		}

		/// <summary>
		/// Only CUP, XFINITY and TRUCK get a tweaker; any other league yields null.
		/// </summary>
		ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
		{
			switch (lt) {
				case DORNEMEX.LeagueType.CUP: return new RoadAmericaCupTweaker();
				case DORNEMEX.LeagueType.XFINITY: return new RoadAmericaXfinityTweaker();
				case DORNEMEX.LeagueType.TRUCK: return new RoadAmericaTruckTweaker();
				default: return null;
			}
		}

		/// <summary>
		/// Ranges go to SkillTable.MakeMinMax as (min, max); Hard spans 0.9 to 1.0, and Easy's
		/// lower bound of 0.655 is the widest spread.
		/// </summary>
		SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
		{
			switch (s)
			{
				case Skill.Easy: return SkillTable.MakeMinMax(0.655000f, 0.9000f);
				case Skill.Medium: return SkillTable.MakeMinMax(0.827500f, 0.9500f);
				case Skill.Hard: return SkillTable.MakeMinMax(0.900000f, 1.0000f);
				// Unlisted skill values return null.
				default: return null;
			}
		}
		#endregion
	}

	/* Road America Cup */

	public class RoadAmericaCupTweaker : ID2DTrackDataTweaker
	{
		#region ID2DTrackDataTweaker
		/// <summary>
		/// Cup passes both setups through unchanged.
		/// </summary>
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			// The cast only checks the type; a wrong object type raises InvalidCastException.
			var ai = (RoadAmerica.AI)o;
			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			var phys = (RoadAmerica.Physics)o;
			return phys;
		}

		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			return st;
		}
		#endregion
	}

	/* Road America Truck */

	public class RoadAmericaTruckTweaker : ID2DTrackDataTweaker
	{
		#region ID2DTrackDataTweaker
		/// <summary>
		/// Truck makes no changes; its casts still reject objects of other tracks.
		/// </summary>
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			var ai = (RoadAmerica.AI)o;
			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			var phys = (RoadAmerica.Physics)o;
			return phys;
		}

		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			return st;
		}
		#endregion
	}

	/* Road America Xfinity */

	public class RoadAmericaXfinityTweaker : ID2DTrackDataTweaker
	{
		#region ID2DTrackDataTweaker
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		/// <summary>
		/// Edits the passed AI object in place and returns the same reference.
		/// </summary>
		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			var ai = (RoadAmerica.AI)o;
			// Assigns a value to a field the base data leaves at 0, using a fade multiplier input
			// of 2.0.
			ai.power_fade_interval = 10.0f * PowerHelper.GetPowerFadeMultiplier(2.0f);
			// Replaces the base 1.0 * GetPowerMultiplier(1.040) with 0.91 *
			// GetPowerMultiplier(0.97).
			ai.start_power_factor = 0.91f * PowerHelper.GetPowerMultiplier(0.97f);
			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			// The cast serves only as a type check; the physics object goes back unchanged.
			var phys = (RoadAmerica.Physics)o;
			return phys;
		}

		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			return st;
		}
		#endregion
	}
}
