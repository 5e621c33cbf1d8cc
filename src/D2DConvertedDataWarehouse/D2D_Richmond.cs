/*
 * Holds the fixed Richmond track data: AI driving values, physics values, separate garage setups
 * for the player and the AI, and per-skill speed ranges. Each getter builds a new object, so a
 * caller that changes the result cannot affect later calls. GetTweaker picks a per-league
 * adjuster, and its methods take the objects the getters returned. The adjuster's TweakAI and
 * TweakPhysics cast their argument to Richmond.AI and Richmond.Physics, so they only accept
 * objects made by this class.
 */
using SharedData;

namespace D2DConvertedDataWarehouse
{
	/* Richmond */

	class Richmond : ID2DConvertedTrackData
	{
		/// <summary>
		/// Mutable holder for AI tuning; any field MakeAI does not set keeps its default of 0 or
		/// false, and nothing here checks ranges.
		/// </summary>
		public class AI
		{
			public float tirewear_25_speed;
			public float crash_aftershock;
			public float track_reentry_factor;
			public float crash_force;
			public float dnf_factor;
			public float yellow_factor;
			public float fastlane_caution;
			public float yellow_speed;
			public float force_lane1_entry;
			public float ym_init_lon;
			public float force_lane1_exit;
			public float ym_magic;
			public float fuel_per_lap;
			public float harakiri_pit_area;
			public float max_curvature;
			public float merge_dt;
			public float merge_t;
			public bool no_shoulder;
			public float pit_offset1;
			public float pit_speed;
			public float pitlane_cnt1;
			public float power_fade_interval;
			public float sandbag;
			public int smooth_endpits_cnt1;
			public float start_power_factor;
			public float arc_max_excess;
			public float tirewear_25_lap;
			public float bump_force;
			public float curvature_skill_f;
		}

		/// <summary>
		/// Mutable holder for physics values, returned to callers as a plain object by
		/// GetPhysicsTrackInfo.
		/// </summary>
		public class Physics
		{
			public float spotter_time_to_beat;
			public int unified_track_type;
			public float arcade_brake_oversteer;
			public float arcade_grip;
			public float arcade_lite_fuel_factor;
			public float arcade_off_sludge;
			public float arcade_off_throttle;
			public float arcade_on_throttle;
			public float arcade_power;
			public float arcade_sludge;
			public float compound_l;
			public float compound_r;
			public float fspoiler;
			public float grip_factor;
			public bool is_oval;
			public bool restrictor_plate;
			public float rspoiler;
			public float sim_lite_fuel_factor;
			public float sim_lite_grip;
			public float tire_stagger;
			public float wear_factor;
		}

		/// <summary>
		/// Builds a new AI instance on every call, so in-place edits by a tweaker never leak into
		/// the next request.
		/// </summary>
		private static AI MakeAI()
		{
			// The two power fields are computed from PowerHelper on each call rather than stored,
			// so their values follow whatever that helper returns at call time.
			return new AI
			{
				arc_max_excess = 10f,
				bump_force = 1100.0f,
				crash_aftershock = 10f,
				crash_force = 7000f,
				curvature_skill_f = 1.0f,
				dnf_factor = 1.0f,
				fastlane_caution = 1.5f,
				force_lane1_entry = 10.0f,
				force_lane1_exit = -15.0f,
				fuel_per_lap = 0.795128f,
				harakiri_pit_area = 0.7f,
				max_curvature = 0.011f,
				merge_dt = 3.0f,
				merge_t = 7f,
				no_shoulder = true,
				pit_offset1 = 2.5f,
				pit_speed = 40f,
				pitlane_cnt1 = 2f,
				power_fade_interval = (10.0f * PowerHelper.GetPowerFadeMultiplier(1.0f)),
				sandbag = 10.0f,
				smooth_endpits_cnt1 = 5,
				start_power_factor = (0.9f * PowerHelper.GetPowerMultiplier(1.040f)),
				tirewear_25_lap = 104f,
				tirewear_25_speed = 0.945f,
				track_reentry_factor = 1.3f,
				yellow_factor = 1.0f,
				yellow_speed = 75f,
				ym_init_lon = 300f,
				ym_magic = 980f
			};
		}

		/// <summary>
		/// AI garage setup, distinct from the player's (for example rear_end_ratio 3.7 here versus
		/// 4.5 for the player).
		/// </summary>
		private static NHostData.GarageSetup MakeAISetup()
		{
			return new NHostData.GarageSetup
			{
				front = new NHostSetup.ArbStruct
				{
					swaybar = 0.316406f,
					toe = 0.525f,
					height = 0f,
					spoiler = 0.3f
				},
				rear = new NHostSetup.ArbStruct
				{
					swaybar = 0.0625f,
					toe = 0.5f,
					height = 0f,
					spoiler = 1f
				},
				wheel_lf = new NHostSetup.WheelStruct
				{
					spring = 0.75f,
					bump = 0.217949f,
					rebound = 0.24359f,
					camber = 0.615f,
					tire_pressure = 29.0f
				},
				wheel_rf = new NHostSetup.WheelStruct
				{
					spring = 0.9f,
					bump = 0.371795f,
					rebound = 0.423077f,
					camber = 0.345f,
					tire_pressure = 30.0f
				},
				wheel_lr = new NHostSetup.WheelStruct
				{
					spring = 0.325f,
					bump = 0.166667f,
					rebound = 0.192308f,
					camber = 0.7f,
					tire_pressure = 27.0f
				},
				wheel_rr = new NHostSetup.WheelStruct
				{
					spring = 0.4f,
					bump = 0.166667f,
					rebound = 0.192308f,
					camber = 0.3f,
					tire_pressure = 28.0f
				},
				wheel_lock = 0.610865f,
				brake_bias = 0.8f,
				gearbox_0 = 3.0f,
				gearbox_1 = 2.2f,
				gearbox_2 = 1.5f,
				gearbox_3 = 1.25f,
				gearbox_4 = 0.6f,
				gearbox_5 = 0.2f,
				gearbox_6 = 0.5f,
				rear_end_ratio = 3.7f,
				wedge = 0.465f,
				left_weight = 0.542f,
				nose_weight = 0.503f,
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
		/// unified_track_type 2 and is_oval true set Richmond apart from Road America, which uses 1
		/// and false.
		/// </summary>
		private static Physics MakePhysics()
		{
			return new Physics
			{
				spotter_time_to_beat = 23.5f,
				unified_track_type = 2,
				arcade_brake_oversteer = 0.99f,
				arcade_grip = 0.4f,
				arcade_lite_fuel_factor = 1.3f,
				arcade_off_sludge = 10.0f,
				arcade_off_throttle = 0.95f,
				arcade_on_throttle = 0.5f,
				arcade_power = 0.85f,
				arcade_sludge = 2,
				compound_l = 0.76f,
				compound_r = 0.9f,
				fspoiler = 0.4f,
				grip_factor = 1.0f,
				is_oval = true,
				restrictor_plate = false,
				rspoiler = 0.4f,
				sim_lite_fuel_factor = 1.24f,
				sim_lite_grip = 1.15f,
				tire_stagger = 3.0f,
				wear_factor = 1.0f
			};
		}

		/// <summary>
		/// Player garage setup; wheel_lock works out to (1/4) * 1 = 0.25.
		/// </summary>
		private static NHostData.GarageSetup MakePlayerSetup()
		{
			return new NHostData.GarageSetup
			{
				front = new NHostSetup.ArbStruct
				{
					swaybar = 0.6752603f,
					toe = 0.525f,
					height = 0f,
					spoiler = 0.4f
				},
				rear = new NHostSetup.ArbStruct
				{
					swaybar = 0.25f,
					toe = 0.5f,
					height = 0f,
					spoiler = 1f

				},
				wheel_lf = new NHostSetup.WheelStruct
				{
					spring = 0.75f,
					bump = 0.6f,
					rebound = 0.417f,
					camber = 0.75f,
					tire_pressure = 28f
				},
				wheel_rf = new NHostSetup.WheelStruct
				{
					spring = 0.4f,
					bump = 0.6f,
					rebound = 0.417f,
					camber = 0.25f,
					tire_pressure = 30f
				},
				wheel_lr = new NHostSetup.WheelStruct
				{
					spring = 0.4f,
					bump = 0.6f,
					rebound = 0.3f,
					camber = 0.5f,
					tire_pressure = 26f
				},
				wheel_rr = new NHostSetup.WheelStruct
				{
					spring = 0.7f,
					bump = 0.6f,
					rebound = 0.3f,
					camber = 0.333333f,
					tire_pressure = 28f
				},
				wheel_lock = (1.0f / 4f) * 1f,
				brake_bias = 0.7f,
				gearbox_0 = 3.0f,
				gearbox_1 = 2.2f,
				gearbox_2 = 1.6f,
				gearbox_3 = 1.0f,
				gearbox_4 = 0.6f,
				gearbox_5 = 0.2f,
				gearbox_6 = 0.5f,
				rear_end_ratio = 4.5f,
				wedge = 0.5f,
				left_weight = 0.542f,
				nose_weight = 0.52f,
				fuel_level = 22.0f,
				trim = 0.175f,
				trackbar_l = 0.0f,
				trackbar_r = 3f,
				tilt = 0.0f,
				reserved0 = 0,
				reserved1 = 0,
				qualify_time = 0
			};
		}

		#region ID2DConvertedTrackData
		/// <summary>
		/// Explicit interface implementation, so these members are reachable only through an
		/// ID2DConvertedTrackData reference.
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
		/// Returns a new tweaker per call; callers must handle null for any league other than the
		/// three listed.
		/// </summary>
		ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
		{
			switch (lt)
			{
				case DORNEMEX.LeagueType.CUP: return new RichmondCupTweaker();
				case DORNEMEX.LeagueType.XFINITY: return new RichmondXfinityTweaker();
				case DORNEMEX.LeagueType.TRUCK: return new RichmondTruckTweaker();
				// Any other league value gives null rather than an exception.
				default: return null;
			}
		}

		/// <summary>
		/// Each range is passed to SkillTable.MakeMinMax as (min, max); a harder skill raises both
		/// bounds, e.g. Easy 0.773 to 0.92 and Hard 0.941 to 0.99.
		/// </summary>
		SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
		{
			switch (s)
			{
				case Skill.Easy: return SkillTable.MakeMinMax(0.773000f, 0.9200f);
				case Skill.Medium: return SkillTable.MakeMinMax(0.886500f, 0.9600f);
				case Skill.Hard: return SkillTable.MakeMinMax(0.941000f, 0.9900f);
				// Skill values outside the three cases get null, so callers must check before use.
				default: return null;
			}
		}
		#endregion
	}

	/* Richmond Cup */

	public class RichmondCupTweaker : ID2DTrackDataTweaker
	{
		#region ID2DTrackDataTweaker
		/// <summary>
		/// Cup keeps both garage setups unchanged.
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
			// Throws InvalidCastException unless o is a Richmond.AI; the object is edited in place
			// and the same reference is returned.
			var ai = (Richmond.AI)o;
			// Replaces the base value, which used a fade multiplier input of 1.0, with an input of
			// 2.0.
			ai.power_fade_interval = 10.0f * PowerHelper.GetPowerFadeMultiplier(2.0f);
			// Replaces the base 0.9 * GetPowerMultiplier(1.040) with 0.84 *
			// GetPowerMultiplier(0.97).
			ai.start_power_factor = 0.84f * PowerHelper.GetPowerMultiplier(0.97f);
			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			// The cast serves only as a type check; the physics object goes back unchanged.
			var phys = (Richmond.Physics)o;
			return phys;
		}

		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			return st;
		}
		#endregion
	}

	/* Richmond Truck */

	public class RichmondTruckTweaker : ID2DTrackDataTweaker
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

		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			// Truck changes nothing; the casts in TweakAI and TweakPhysics still reject objects of
			// other tracks.
			Richmond.AI ai = (Richmond.AI)o;
			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			Richmond.Physics phys = (Richmond.Physics)o;
			return phys;
		}

		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			return st;
		}
		#endregion
	}

	/* Richmond Xfinity */

	public class RichmondXfinityTweaker : ID2DTrackDataTweaker
	{
		#region ID2DTrackDataTweaker
		/// <summary>
		/// Returning s carries the edits to the caller whether GarageSetup is a class or a struct.
		/// </summary>
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			// These gear values equal MakePlayerSetup's, so for that input only rear_end_ratio
			// really changes.
			s.gearbox_0 = 3.0f;
			s.gearbox_1 = 2.2f;
			s.gearbox_2 = 1.6f;
			s.gearbox_3 = 1.0f;
			s.gearbox_4 = 0.6f;
			s.gearbox_5 = 0.2f;
			s.gearbox_6 = 0.5f;
			// Lowers the player's rear_end_ratio from 4.5 to 4.44.
			s.rear_end_ratio = 4.44f;
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			var ai = (Richmond.AI)o;
			ai.power_fade_interval = 10.0f * PowerHelper.GetPowerFadeMultiplier(2.0f);
			// Same as Cup except the multiplier input is 0.98 instead of 0.97.
			ai.start_power_factor = 0.84f * PowerHelper.GetPowerMultiplier(0.98f);
			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			var phys = (Richmond.Physics)o;
			return phys;
		}

		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			return st;
		}
		#endregion
	}
}
