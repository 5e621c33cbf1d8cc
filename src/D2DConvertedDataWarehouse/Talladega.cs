/*
 * Supplies the fixed track data behind the ID2DConvertedTrackData interface: two garage setups, an
 * AI parameter object, a physics parameter object, skill tables, and a tweaker chosen by league.
 * The static factories build new objects on every call; the AI and physics objects are handed out
 * as object, and the tweakers cast them back to the nested Talladega.AI and Talladega.Physics
 * types. Unlike the Sears_Point tweakers, all three tweakers here rewrite both AI power fields and
 * replace the skill table with their own. The Truck and Xfinity tweakers also overwrite four
 * player setup values and the physics sim_lite_fuel_factor.
 */
namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// Stateless; the interface methods only forward to static factories or switch on their
	/// argument.
	/// </summary>
	class Talladega : ID2DConvertedTrackData
	{ 
		public Talladega()
		{
		}

		/// <summary>
		/// Sets every AI field; power_fade_interval (36 times GetPowerFadeMultiplier(2.0)) and
		/// start_power_factor (0.9 times GetPowerMultiplier(1.0)) are overwritten by each of the
		/// three tweakers.
		/// </summary>
		static AI MakeAI()
		{
			return new AI
			{
				crash_aftershock = 11f,
				dnf_factor = 1f,
				exitlane_caution = 10f,
				fuel_per_lap = 2f,
				harakiri_pit_area = 0.2f,
				max_curvature = 0.01f,
				merge_dt = 1f,
				merge_t = 3f,
				min_lookahead = 0.1f,
				moveout_timer_f = 4f,
				pass_hys_max = 40f,
				pass_hys_min = 20f,
				pit_offset1 = 2f,
				pit_speed = 55f,
				pit_turnin = 6f,
				pitlane_cnt1 = 2f,
				postpits_dontmind_t = 25f,
				power_fade_interval = 36.0f * PowerHelper.GetPowerFadeMultiplier(2.0f),
				qualify_bias = 1f,
				sandbag = 10f,
				start_power_factor = 0.9f * PowerHelper.GetPowerMultiplier(1.0f),
				tirewear_25_lap = 96f,
				tirewear_25_speed = 0.997f,
				yellow_factor = 1f,
				yellow_speed = 120f,
				ym_close1 = 3900f,
				ym_init_lon = 300f,
				ym_magic = 3900f,
				ym_open1 = 200f,
				curvature_skill_f = 1f,
				curvature_min_skill_f = 1f,
			};
		}

		/// <summary>
		/// Uses the same nested initializer form as MakePlayerSetup, writing into the front, rear
		/// and wheel members that GarageSetup already holds.
		/// </summary>
		static NHostData.GarageSetup MakeAISetup()
		{
			return new NHostData.GarageSetup() {
				front = {
					swaybar = 0.316406f,
					toe = 0.5f,
					height = 0f,
					spoiler = 0.75f,
				},
				rear = {
					swaybar = 0.316406f,
					toe = 0.5f,
					height = 0f,
					spoiler = 0.166667f,
				},
				wheel_lf = {
					spring = 0.875f,
					bump = 0.371795f,
					rebound = 0.461538f,
					camber = 0.675f,
					tire_pressure = 29f,
				},
				wheel_rf = {
					spring = 1f,
					bump = 0.435897f,
					rebound = 0.653846f,
					camber = 0.325f,
					tire_pressure = 32.5f,
				},
				wheel_lr = {
					spring = 0.625f,
					bump = 0.115385f,
					rebound = 0.346154f,
					camber = 1f,
					tire_pressure = 28.75f,
				},
				wheel_rr = {
					spring = 0.875f,
					bump = 0.179487f,
					rebound = 0.410256f,
					camber = 0f,
					tire_pressure = 31.75f,
				},
				wheel_lock = 0.610865f,
				brake_bias = 0.8f,
				gearbox_0 = 3.5f,
				gearbox_1 = 2f,
				gearbox_2 = 1.4f,
				gearbox_3 = 1f,
				gearbox_4 = 0.6f,
				gearbox_5 = 0.2f,
				gearbox_6 = 0.5f,
				rear_end_ratio = 3.25f,
				wedge = 0.473f,
				left_weight = 0.542f,
				nose_weight = 0.525f,
				fuel_level = 22f,
				trim = 0f,
				trackbar_l = 0f,
				trackbar_r = 0f,
				tilt = 0f,
				reserved0 = 0f,
				reserved1 = 0f,
				qualify_time = 0f,
			};
		}

		/// <summary>
		/// Fills every Physics field; only sim_lite_fuel_factor (1.6919 here) is later replaced,
		/// and only by the Truck and Xfinity tweakers.
		/// </summary>
		static Physics MakePhysics()
		{
			return new Physics
			{
				spotter_time_to_beat = 49.5f,
				unified_track_type = 0,
				first_qualify_lapcross_is_ignored = true,
				arcade_brake_oversteer = 0f,
				arcade_drag = 10f,
				arcade_grip = 0f,
				arcade_off_sludge = 0f,
				arcade_off_throttle = 0f,
				arcade_on_throttle = 0f,
				arcade_power = 1f,
				arcade_sludge = 0f,
				fspoiler = 0.18f,
				grip_factor = 1f,
				is_oval = true,
				qualify_laps = 2,
				restrictor_plate = true,
				rspoiler = 0.19f,
				sim_lite_fuel_factor = 1.6919f,
				sim_lite_power_factor = 1.11f,
				wear_factor = 1f,
			};
		}

		/// <summary>
		/// Four values set here are reset by the Truck and Xfinity tweakers: front toe 0.525
		/// becomes 0.5, front spoiler 0.3 becomes 0.35, rear spoiler 1.2 becomes 1, and rear height
		/// 0.125 becomes 0.
		/// </summary>
		static NHostData.GarageSetup MakePlayerSetup()
		{
			return new NHostData.GarageSetup() {
				front = {
					swaybar = 0.316406f,
					toe = 0.525f,
					height = 0f,
					spoiler = 0.3f,
				},
				rear = {
					swaybar = 0f,
					toe = 0.5f,
					height = 0.125f,
					spoiler = 1.2f,
				},
				wheel_lf = {
					spring = 0.875f,
					bump = 0.5f,
					rebound = 0.416f,
					camber = 0.675f,
					tire_pressure = 27f,
				},
				wheel_rf = {
					spring = 0.625f,
					bump = 0.5f,
					rebound = 0.416f,
					camber = 0.325f,
					tire_pressure = 33f,
				},
				wheel_lr = {
					spring = 0.4f,
					bump = 0.416f,
					rebound = 0.5f,
					camber = 1f,
					tire_pressure = 27f,
				},
				wheel_rr = {
					spring = 0.7f,
					bump = 0.416f,
					rebound = 0.5f,
					camber = 0f,
					tire_pressure = 33f,
				},
				wheel_lock = 0.228571f,
				brake_bias = 0.7f,
				gearbox_0 = 3.5f,
				gearbox_1 = 2f,
				gearbox_2 = 1.4f,
				gearbox_3 = 1f,
				gearbox_4 = 0.6f,
				gearbox_5 = 0.2f,
				gearbox_6 = 0.5f,
				rear_end_ratio = 3.25f,
				wedge = 0.5f,
				left_weight = 0.542f,
				nose_weight = 0.51f,
				fuel_level = 22f,
				trim = 0.1f,
				trackbar_l = 0f,
				trackbar_r = 0f,
				tilt = 0f,
				reserved0 = 0f,
				reserved1 = 0f,
				qualify_time = 0f,
			};
		}

		/// <summary>
		/// Returns a new setup each time, so the changes made by TweakPlayerSetup do not reach
		/// later calls.
		/// </summary>
		NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup()
		{
			return MakePlayerSetup();
		}

		NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup()
		{
			return MakeAISetup();
		}

		/// <summary>
		/// Always a new Talladega.AI typed as object, which matches the cast in every Talladega
		/// tweaker.
		/// </summary>
		object ID2DConvertedTrackData.GetAITrackInfo()
		{
			return MakeAI();
		}

		object ID2DConvertedTrackData.GetPhysicsTrackInfo()
		{
			return MakePhysics();
		}

		/// <summary>
		/// Unknown league types yield null; each known type gets a new tweaker instance.
		/// </summary>
		ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
		{
			switch (lt)
			{
				case DORNEMEX.LeagueType.CUP:
					return new TalladegaCupTweaker();
				case DORNEMEX.LeagueType.XFINITY:
					return new TalladegaXfinityTweaker();
				case DORNEMEX.LeagueType.TRUCK:
					return new TalladegaTruckTweaker();
				default:
					return null;
			}
		}

		/// <summary>
		/// Medium and Hard chain SetDraftSkillF with 1.01 and 1.02, while Easy does not; other
		/// Skill values yield null.
		/// </summary>
		SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
		{
			switch (s)
			{
				case Skill.Easy:
					return SkillTable.MakeMinMax(0.881f, 0.93f);
				case Skill.Medium:
					return SkillTable.MakeMinMax(0.92325f, 0.96f).SetDraftSkillF(1.01f);
				case Skill.Hard:
					return SkillTable.MakeMinMax(0.98765f, 0.995f).SetDraftSkillF(1.02f);
				default:
					return null;
			}
		}

		/// <summary>
		/// Public fields only, with a different set from Sears_Point.AI, so each track's tweakers
		/// accept only their own track's AI type.
		/// </summary>
		public class AI
		{
			public float tirewear_25_speed;
			public float exitlane_caution;
			public float fuel_per_lap;
			public float yellow_factor;
			public float harakiri_pit_area;
			public float yellow_speed;
			public float max_curvature;
			public float ym_close1;
			public float merge_dt;
			public float ym_init_lon;
			public float merge_t;
			public float ym_magic;
			public float min_lookahead;
			public float ym_open1;
			public float moveout_timer_f;
			public float pass_hys_max;
			public float pass_hys_min;
			public float pit_offset1;
			public float pit_speed;
			public float pit_turnin;
			public float pitlane_cnt1;
			public float postpits_dontmind_t;
			/// <summary>
			/// Set in MakeAI but always replaced in TweakAI by 40 times
			/// GetPowerFadeMultiplier(1.4), whatever the league.
			/// </summary>
			public float power_fade_interval;
			public float qualify_bias;
			public float sandbag;
			public float start_power_factor;
			public float crash_aftershock;
			public float tirewear_25_lap;
			public float dnf_factor;
			public float curvature_skill_f;
			public float curvature_min_skill_f;
		}

		/// <summary>
		/// A plain field holder; first_qualify_lapcross_is_ignored, sim_lite_power_factor and the
		/// arcade drag and brake fields exist here but not in Sears_Point.Physics.
		/// </summary>
		public class Physics
		{
			public float spotter_time_to_beat;
			public int unified_track_type;
			public bool first_qualify_lapcross_is_ignored;
			public float arcade_grip;
			public float arcade_off_sludge;
			public float arcade_off_throttle;
			public float arcade_on_throttle;
			public float arcade_power;
			public float arcade_sludge;
			public float fspoiler;
			public float grip_factor;
			public bool is_oval;
			public int qualify_laps;
			public bool restrictor_plate;
			public float rspoiler;
			public float sim_lite_fuel_factor;
			public float sim_lite_power_factor;
			public float wear_factor;
			public float arcade_brake_oversteer;
			public float arcade_drag;
		}
	}

	/// <summary>
	/// Leaves both setups and the physics unchanged, but rewrites the AI power fields and replaces
	/// the skill table.
	/// </summary>
	public class TalladegaCupTweaker : ID2DTrackDataTweaker
	{
		public TalladegaCupTweaker()
		{
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		/// <summary>
		/// Changes the object in place and returns the same instance; any object other than a
		/// Talladega.AI makes the cast throw.
		/// </summary>
		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			var ai = (Talladega.AI)o;

			ai.power_fade_interval = 40f * PowerHelper.GetPowerFadeMultiplier(1.4f);
			// Cup uses 0.88 as the factor in front of GetPowerMultiplier(0.98), against 0.9 for
			// Truck and 0.895 for Xfinity.
			ai.start_power_factor = 0.88f * PowerHelper.GetPowerMultiplier(0.98f);

			return ai;
		}

		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			var phys = (Talladega.Physics)o;

			return phys;
		}

		/// <summary>
		/// Ignores st and builds a new table; each number is the base GetSkillTable value times
		/// 1.008, for example 0.881 × 1.008 = 0.888048 and 0.995 × 1.008 = 1.00296, while the draft
		/// factors 1.01 and 1.02 stay as in the base.
		/// </summary>
		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			switch (s)
			{
				case Skill.Easy:
					return SkillTable.MakeMinMax(0.888048f, 0.93744004f);
				case Skill.Medium:
					return SkillTable.MakeMinMax(0.93063605f, 0.967680f).SetDraftSkillF(1.01f);
				case Skill.Hard:
					return SkillTable.MakeMinMax(0.99555117f, 1.002960f).SetDraftSkillF(1.02f);
				default:
					// An unknown Skill yields null even when st is not null.
					return null;
			}
		}
	}

	/// <summary>
	/// Changes the player setup, the AI power fields, one physics value and the skill table, while
	/// leaving the AI setup untouched.
	/// </summary>
	public class TalladegaTruckTweaker : ID2DTrackDataTweaker
	{
		public TalladegaTruckTweaker()
		{
		}

		/// <summary>
		/// Writes into s and returns it; callers must use the return value, since for a struct
		/// GarageSetup the writes only reach the copy passed in.
		/// </summary>
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			s.front.toe = 0.5f;
			s.front.spoiler = 0.35f;
			s.rear.spoiler = 1f;
			s.rear.height = 0f;
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			var ai = (Talladega.AI)o;

			ai.power_fade_interval = 40f * PowerHelper.GetPowerFadeMultiplier(1.4f);
			// Same fade interval as the other leagues; the factor in front of the power multiplier
			// is 0.9.
			ai.start_power_factor = 0.9f * PowerHelper.GetPowerMultiplier(0.98f);

			return ai;
		}

		/// <summary>
		/// Lowers sim_lite_fuel_factor from 1.6919 to 1.080472 and returns the same object.
		/// </summary>
		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			var phys = (Talladega.Physics)o;

			phys.sim_lite_fuel_factor = 1.080472f;
			return phys;
		}

		/// <summary>
		/// Ignores st; each number is the base value times about 0.99804, for example 0.881 ×
		/// 0.99804 ≈ 0.87927.
		/// </summary>
		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			switch (s)
			{
				case Skill.Easy:
					return SkillTable.MakeMinMax(0.879272344f, 0.928176284f);
				case Skill.Medium:
					return SkillTable.MakeMinMax(0.921439469f, 0.958117366f).SetDraftSkillF(1.01f);
				case Skill.Hard:
					return SkillTable.MakeMinMax(0.985713184f, 0.993048847f).SetDraftSkillF(1.02f);
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Matches the Truck tweaker in what it changes, with its own start power factor, fuel factor
	/// and skill numbers.
	/// </summary>
	public class TalladegaXfinityTweaker : ID2DTrackDataTweaker
	{
		public TalladegaXfinityTweaker()
		{
		}

		/// <summary>
		/// Makes the same four player setup changes as TalladegaTruckTweaker.TweakPlayerSetup.
		/// </summary>
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
		{
			s.front.toe = 0.5f;
			s.front.spoiler = 0.35f;
			s.rear.spoiler = 1f;
			s.rear.height = 0f;
			return s;
		}

		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
		{
			return s;
		}

		object ID2DTrackDataTweaker.TweakAI(object o)
		{
			var ai = (Talladega.AI)o;

			ai.power_fade_interval = 40f * PowerHelper.GetPowerFadeMultiplier(1.4f);
			// The factor 0.895 lies between Cup's 0.88 and Truck's 0.9.
			ai.start_power_factor = 0.895f * PowerHelper.GetPowerMultiplier(0.98f);

			return ai;
		}

		/// <summary>
		/// Sets sim_lite_fuel_factor to 1.15544403, between the base 1.6919 and the Truck value
		/// 1.080472.
		/// </summary>
		object ID2DTrackDataTweaker.TweakPhysics(object o)
		{
			var phys = (Talladega.Physics)o;

			phys.sim_lite_fuel_factor = 1.15544403f;
			return phys;
		}

		/// <summary>
		/// Ignores st; each number is the base value times about 0.99411, for example 0.93 ×
		/// 0.99411 ≈ 0.92452; unknown skills yield null.
		/// </summary>
		SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
		{
			switch (s)
			{
				case Skill.Easy:
					return SkillTable.MakeMinMax(0.875808240f, 0.924519539f);
				case Skill.Medium:
					return SkillTable.MakeMinMax(0.917809260f, 0.954342663f).SetDraftSkillF(1.01f);
				case Skill.Hard:
					return SkillTable.MakeMinMax(0.981829762f, 0.989136457f).SetDraftSkillF(1.02f);
				default:
					return null;
			}
		}
	}
}
