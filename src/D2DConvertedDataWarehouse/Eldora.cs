/*
 * Supplies fixed track data for Eldora through ID2DConvertedTrackData in the same way as
 * Dover_Downs. Each getter calls a private static Make method that returns a new, constant-filled
 * object, and GetTweaker and GetSkillTable switch on league and difficulty. Its nested AI and
 * Physics types carry extra fields beyond Dover_Downs' (seven in AI, two in Physics) and are
 * separate classes, so tweakers must cast to the Eldora versions. The player and AI garage setups
 * come from two methods that assign identical values, yet each call still returns a distinct
 * instance.
 */
using DORNEMEX;

namespace D2DConvertedDataWarehouse
{
	class Eldora : ID2DConvertedTrackData
	{
		public Eldora()
		{
		}

		/// <summary>
		/// Adds arcade_total_yaw_force and arcade_lite_grip after the fields Dover_Downs.Physics
		/// has. GetPhysicsTrackInfo returns it as object, and every Eldora tweaker casts it back to
		/// this type and returns it unchanged.
		/// </summary>
		public class Physics
		{
			public float spotter_time_to_beat;
			public int unified_track_type; // native int returned here
			public float arcade_drag;
			public float arcade_grip;
			public float arcade_lite_fuel_factor;
			public float arcade_off_sludge;
			public float arcade_off_throttle;
			public float arcade_on_throttle;
			public float arcade_oversteer_bias;
			public float arcade_power;
			public float arcade_sludge;
			public float compound_l;
			public float compound_r;
			public float fspoiler;
			public float grip_factor;
			public bool is_oval;
			public bool restrictor_plate;
			public float rspoiler;
			public float sim_lite_lateral_grip;
			public float sim_lite_grip;
			public float sim_lite_fuel_factor;
			public float tire_stagger;
			public float wear_factor;
			public float arcade_total_yaw_force;
			public float arcade_lite_grip;
		}

		/// <summary>
		/// Returned as object by GetAITrackInfo. Compared with Dover_Downs.AI, it adds pit_over and
		/// can_pit at the front and five fields after curvature_skill_f.
		/// </summary>
		public class AI
		{
			public float pit_over;
			public bool can_pit;
			public float tirewear_25_lap;
			public float crash_aftershock;
			public float tirewear_25_speed;
			public float crash_force;
			public float track_reentry_factor;
			public float dnf_factor;
			public float exitlane_caution;
			public float yellow_factor;
			public float fastlane_caution;
			public float yellow_speed;
			public float fuel_per_lap;
			public float ym_close1;
			public float harakiri_pit_area;
			public float ym_init_lon;
			public float hog_max;
			public float hog_min;
			public float max_lookahead;
			public float merge_dt;
			public float merge_t;
			public float min_lookahead;
			public bool no_shoulder;
			public float pes_force_ontrack_dist;
			public float pit_offset1;
			public float pit_speed;
			public float pitentry_smoothing;
			public float ym_magic;
			public float pitlane_cnt1;
			public float bump_aftershock;
			public float sandbag;
			public float bump_force;
			public float start_power_factor;
			public float power_fade_interval;
			public float curvature_skill_f;
			public float power_factor_hp_effect;
			public float traction_control;
			public float ym_speed_f;
			public float fastlane_speedtaper_t;
			public float leftwall;
		}

		/// <summary>
		/// Fills a new AI record in which only start_power_factor and power_fade_interval are
		/// computed. Unlike Dover_Downs, the fade uses a literal base of 3 rather than
		/// PowerHelper.GetPowerFadeBase.
		/// </summary>
		private static AI MakeAI()
		{
			AI a = new AI();
			a.pit_over = 1.2f;
			a.can_pit = false;
			a.tirewear_25_lap = 250.0000f;
			a.crash_aftershock = 1.0000f;
			a.tirewear_25_speed = 0.9000f;
			a.crash_force = 7000.0000f;
			a.track_reentry_factor = 1.4500f;
			a.dnf_factor = 1.0000f;
			a.exitlane_caution = 100.0000f;
			a.yellow_factor = 1.0000f;
			a.fastlane_caution = 2.0000f;
			a.yellow_speed = 100.0000f;
			a.fuel_per_lap = 0.12222222f;
			a.ym_close1 = 100.0000f;
			a.harakiri_pit_area = 0.7000f;
			a.ym_init_lon = 250.0000f;
			a.hog_max = 12.0000f;
			a.hog_min = 24.0000f;
			a.max_lookahead = 1.5000f;
			a.merge_dt = 0.1000f;
			a.merge_t = 3.0000f;
			a.min_lookahead = 0.8000f;
			a.no_shoulder = true;
			a.pes_force_ontrack_dist = 436.0000f;
			a.pit_offset1 = 0.0000f;
			a.pit_speed = 30.0000f;
			a.pitentry_smoothing = 1.0000f;
			a.ym_magic = 1000.0000f;
			a.pitlane_cnt1 = 1.0000f;
			a.bump_aftershock = 2.0000f;
			a.sandbag = 10.0000f;
			a.bump_force = 1250.0000f;
			// This is 0.75 times PowerHelper's multiplier for 1.04, against a base of 1.0 at
			// Dover_Downs. None of the three Eldora tweakers changes it.
			a.start_power_factor = 0.7500f * PowerHelper.GetPowerMultiplier(1.0400f);
			// The literal 3.0 serves as the fade base, so GetPowerFadeBase is not consulted for
			// this track.
			a.power_fade_interval = 3.0000f * PowerHelper.GetPowerFadeMultiplier(1.0000f);
			a.curvature_skill_f = 1.0000f;
			a.power_factor_hp_effect = 0.2000f;
			a.traction_control = 0.0000f;
			a.ym_speed_f = 0.8000f;
			a.fastlane_speedtaper_t = 7.0000f;
			a.leftwall = 8.0000f;
			return a;
		}

		/// <summary>
		/// Assigns exactly the values MakePlayerSetup assigns, field for field, so AI and player
		/// start from the same setup. Editing only one of the two methods makes them diverge.
		/// </summary>
		private static NHostData.GarageSetup MakeAISetup()
		{
			NHostData.GarageSetup d = new NHostData.GarageSetup();
			d.front.swaybar = 0.5861819f;
			d.front.toe = 0.5250f;
			d.front.height = 0.0000f;
			d.front.spoiler = 0.0000f;
			d.rear.swaybar = 0.0000f;
			d.rear.toe = 0.5000f;
			d.rear.height = 0.0000f;
			d.rear.spoiler = 1.0000f;
			// The front springs (0.0625 and 0.125) are far softer than the rear ones (0.625 each).
			// No lf/lr scaling is applied, unlike Dover_Downs' AI setup.
			d.wheel_lf.spring = 0.0625f;
			d.wheel_lf.bump = 0.20833333f;
			d.wheel_lf.rebound = 0.29166666f;
			d.wheel_lf.camber = 0.5750f;
			d.wheel_lf.tire_pressure = 26.0000f;
			d.wheel_rf.spring = 0.1250f;
			d.wheel_rf.bump = 0.20833333f;
			d.wheel_rf.rebound = 0.29166666f;
			d.wheel_rf.camber = 0.3750f;
			d.wheel_rf.tire_pressure = 28.0000f;
			d.wheel_lr.spring = 0.6250f;
			d.wheel_lr.bump = 0.20833333f;
			d.wheel_lr.rebound = 0.29166666f;
			d.wheel_lr.camber = 0.5000f;
			d.wheel_lr.tire_pressure = 27.0000f;
			d.wheel_rr.spring = 0.6250f;
			d.wheel_rr.bump = 0.20833333f;
			d.wheel_rr.rebound = 0.29166666f;
			d.wheel_rr.camber = 0.333333f;
			d.wheel_rr.tire_pressure = 28.0000f;
			d.wheel_lock = 0.2700f;
			d.brake_bias = 0.5500f;
			d.gearbox_0 = 2.4000f;
			d.gearbox_1 = 1.9000f;
			d.gearbox_2 = 1.4000f;
			d.gearbox_3 = 1.0000f;
			d.gearbox_4 = 0.6000f;
			d.gearbox_5 = 0.2000f;
			d.gearbox_6 = 0.5000f;
			d.rear_end_ratio = 6.2000f;
			d.wedge = 0.5000f;
			d.left_weight = 0.5420f;
			d.nose_weight = 0.5020f;
			d.fuel_level = 22.0000f;
			d.trim = 0.1000f;
			d.trackbar_l = 0.0000f;
			d.trackbar_r = 5.0000f;
			d.tilt = 0.0000f;
			d.reserved0 = 0.0000f;
			d.reserved1 = 0.0000f;
			d.qualify_time = 0.0000f;
			return d;
		}

		/// <summary>
		/// Builds the physics record. spotter_time_to_beat 24.2 and unified_track_type 2 match
		/// Dover_Downs, while the grip and wear values differ; for example, wear_factor is 0.1 here
		/// against 1.0 there.
		/// </summary>
		private static Physics MakePhysics()
		{
			Physics p = new Physics();
			p.spotter_time_to_beat = 24.2f;
			p.unified_track_type = 2;
			p.arcade_drag = 2.0000f;
			p.arcade_grip = 0.4000f;
			p.arcade_lite_fuel_factor = 1.0700f;
			p.arcade_off_sludge = 0.5000f;
			p.arcade_off_throttle = 0.8000f;
			p.arcade_on_throttle = 0.0000f;
			p.arcade_oversteer_bias = 0.0000f;
			p.arcade_power = 1.0000f;
			p.arcade_sludge = 0.0500f;
			p.compound_l = 0.9300f;
			p.compound_r = 1.1500f;
			p.fspoiler = 0.4000f;
			p.grip_factor = 0.9000f;
			p.is_oval = true;
			p.restrictor_plate = false;
			p.rspoiler = 0.4000f;
			p.sim_lite_lateral_grip = 1.4000f;
			p.sim_lite_grip = 1.1500f;
			p.sim_lite_fuel_factor = 1.2700f;
			p.tire_stagger = 0.5000f;
			p.wear_factor = 0.1000f;
			p.arcade_total_yaw_force = 0.1400f;
			p.arcade_lite_grip = 1.1500f;
			return p;
		}

		/// <summary>
		/// Builds the base player setup. All three Eldora tweakers return it untouched, so no
		/// league tweaker alters these values.
		/// </summary>
		private static NHostData.GarageSetup MakePlayerSetup()
		{
			NHostData.GarageSetup p = new NHostData.GarageSetup();
			p.front.swaybar = 0.5861819f;
			p.front.toe = 0.5250f;
			p.front.height = 0.0000f;
			p.front.spoiler = 0.0000f;
			p.rear.swaybar = 0.0000f;
			p.rear.toe = 0.5000f;
			p.rear.height = 0.0000f;
			p.rear.spoiler = 1.0000f;
			p.wheel_lf.spring = 0.0625f;
			p.wheel_lf.bump = 0.20833333f;
			p.wheel_lf.rebound = 0.29166666f;
			p.wheel_lf.camber = 0.5750f;
			p.wheel_lf.tire_pressure = 26.0000f;
			p.wheel_rf.spring = 0.1250f;
			p.wheel_rf.bump = 0.20833333f;
			p.wheel_rf.rebound = 0.29166666f;
			p.wheel_rf.camber = 0.3750f;
			p.wheel_rf.tire_pressure = 28.0000f;
			p.wheel_lr.spring = 0.6250f;
			p.wheel_lr.bump = 0.20833333f;
			p.wheel_lr.rebound = 0.29166666f;
			p.wheel_lr.camber = 0.5000f;
			p.wheel_lr.tire_pressure = 27.0000f;
			p.wheel_rr.spring = 0.6250f;
			p.wheel_rr.bump = 0.20833333f;
			p.wheel_rr.rebound = 0.29166666f;
			p.wheel_rr.camber = 0.333333f;
			p.wheel_rr.tire_pressure = 28.0000f;
			p.wheel_lock = 0.2700f;
			p.brake_bias = 0.5500f;
			p.gearbox_0 = 2.4000f;
			p.gearbox_1 = 1.9000f;
			p.gearbox_2 = 1.4000f;
			p.gearbox_3 = 1.0000f;
			p.gearbox_4 = 0.6000f;
			p.gearbox_5 = 0.2000f;
			p.gearbox_6 = 0.5000f;
			p.rear_end_ratio = 6.2000f;
			p.wedge = 0.5000f;
			p.left_weight = 0.5420f;
			p.nose_weight = 0.5020f;
			p.fuel_level = 22.0000f;
			p.trim = 0.1000f;
			p.trackbar_l = 0.0000f;
			p.trackbar_r = 5.0000f;
			p.tilt = 0.0000f;
			p.reserved0 = 0.0000f;
			p.reserved1 = 0.0000f;
			p.qualify_time = 0.0000f;
			return p;
		}

		/// <summary>
		/// Each getter builds a new object on every call, so edits made to one result never carry
		/// over to a later call.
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
        /// Returns a new pass-through tweaker for CUP, XFINITY or TRUCK, and null for any other
        /// league.
        /// </summary>
        ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(LeagueType lt)
		{
            switch (lt)
            {
                case LeagueType.CUP:
                    return new EldoraCupTweaker();
                case LeagueType.XFINITY:
                    return new EldoraXfinityTweaker();
                case LeagueType.TRUCK:
                    return new EldoraTruckTweaker();
                default:
                    return null;
            }
		}

        /// <summary>
        /// Eldora's ranges are wider and lower than Dover_Downs'. Easy (0.75–0.86) and Medium
        /// (0.80–0.93) overlap by 0.06, and Medium and Hard (0.87–0.99) also overlap by 0.06. A
        /// Skill outside the three cases gets null.
        /// </summary>
        SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
		{
			switch (s)
			{
				case Skill.Easy:
					return SkillTable.MakeMinMax(0.7500f, 0.8600f);
				case Skill.Medium:
					return SkillTable.MakeMinMax(0.80f, 0.930f);
				case Skill.Hard:
					return SkillTable.MakeMinMax(0.87f, 0.99f);
			}
			return null;
		}
	}
}
