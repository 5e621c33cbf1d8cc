/*
 * Supplies fixed track data for Dover_Downs through ID2DConvertedTrackData: player and AI garage
 * setups, an AI tuning record, a physics record, a tweaker per league and a SkillTable per
 * difficulty. Each getter calls a private static Make method that builds a new object from
 * constants. No two calls therefore share an instance, and a tweaker's edits do not carry into
 * later calls. The AI and physics records are handed out as object, and the Dover_Downs tweakers
 * cast them back to the nested types here before editing them.
 */
using DORNEMEX;

namespace D2DConvertedDataWarehouse
{
	class Dover_Downs : ID2DConvertedTrackData
	{
		public Dover_Downs()
		{
		}

		/// <summary>
		/// Returned as object by GetPhysicsTrackInfo. Tweakers must cast to this exact nested type,
		/// because Eldora.Physics is a separate class even though it starts with the same fields.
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
		}

		/// <summary>
		/// Returned as object by GetAITrackInfo, and the Dover_Downs tweakers edit that same
		/// instance.
		/// </summary>
		public class AI
		{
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
		}

		private static AI MakeAI()
		{
			AI a = new AI();
			a.tirewear_25_lap = 72.0000f;
			a.crash_aftershock = 11.0000f;
			a.tirewear_25_speed = 0.9500f;
			a.crash_force = 7000.0000f;
			a.track_reentry_factor = 1.4500f;
			a.dnf_factor = 1.0000f;
			a.exitlane_caution = 0.2000f;
			a.yellow_factor = 1.0000f;
			a.fastlane_caution = 2.0000f;
			a.yellow_speed = 80.0000f;
			a.fuel_per_lap = 1.1000f;
			a.ym_close1 = 100.0000f;
			a.harakiri_pit_area = 0.7000f;
			a.ym_init_lon = 250.0000f;
			a.hog_max = 30.0000f;
			a.hog_min = 15.0000f;
			a.max_lookahead = 0.7000f;
			a.merge_dt = 3.0000f;
			a.merge_t = 7.0000f;
			a.min_lookahead = 0.3000f;
			a.no_shoulder = true;
			a.pes_force_ontrack_dist = 436.0000f;
			a.pit_offset1 = 2.0000f;
			a.pit_speed = 35.0000f;
			a.pitentry_smoothing = 5.0000f;
			a.ym_magic = 1000.0000f;
			a.pitlane_cnt1 = 2.0000f;
			a.bump_aftershock = 1.0000f;
			a.sandbag = 10.0000f;
			a.bump_force = 1250.0000f;
			// The base of 1.0 is multiplied by PowerHelper's multiplier for 1.04, recomputed on
			// each MakeAI call. Each Dover_Downs tweaker assigns this field outright with its own
			// base and a 0.97 argument, which discards this value.
			a.start_power_factor = 1.0000f * PowerHelper.GetPowerMultiplier(1.0400f);
			// The tweakers replace this with a literal base (7, 10 or 12) times the fade
			// multiplier for 1.4, so GetPowerFadeBase plays no part in a tweaked value.
			a.power_fade_interval = PowerHelper.GetPowerFadeBase() * PowerHelper.GetPowerFadeMultiplier(1.0000f);
			a.curvature_skill_f = 1.0000f;
			return a;
		}

		/// <summary>
		/// Builds the AI garage setup. It shares the player setup's gears and rear_end_ratio but
		/// differs elsewhere, for example rear.swaybar 0.2401 against 0 and brake_bias 0.81 against
		/// 0.70.
		/// </summary>
		private static NHostData.GarageSetup MakeAISetup()
		{
			NHostData.GarageSetup d = new NHostData.GarageSetup();
			d.front.swaybar = 0.316406f;
			d.front.toe = 0.5250f;
			d.front.height = 0.0000f;
			d.front.spoiler = 0.4000f;
			d.rear.swaybar = 0.2401f;
			d.rear.toe = 0.5000f;
			d.rear.height = 0.0000f;
			d.rear.spoiler = 1.0000f;
			// lf scales both front-wheel springs and lr scales both rear-wheel springs, so each
			// axle's stiffness moves as a pair. With lf 1.3 the left-front spring becomes 0.5 ×
			// 1.3 = 0.65 and the right-front 0.975 × 1.3 = 1.2675. With lr 1.0 the rear springs
			// stay at 0.4 and 0.675.
			float lf = 1.3f;
			float lr = 1.0f;
			d.wheel_lf.spring = 0.5000f * lf;
			d.wheel_lf.bump = 0.410256f;
			d.wheel_lf.rebound = 0.435897f;
			d.wheel_lf.camber = 0.6650f;
			d.wheel_lf.tire_pressure = 25.7500f;
			d.wheel_rf.spring = 0.9750f * lf;
			d.wheel_rf.bump = 0.51282f;
			d.wheel_rf.rebound = 0.538462f;
			d.wheel_rf.camber = 0.3100f;
			d.wheel_rf.tire_pressure = 32.2500f;
			d.wheel_lr.spring = 0.4000f * lr;
			d.wheel_lr.bump = 0.179487f;
			d.wheel_lr.rebound = 0.192308f;
			d.wheel_lr.camber = 0.5000f;
			d.wheel_lr.tire_pressure = 26.5000f;
			d.wheel_rr.spring = 0.6750f * lr;
			d.wheel_rr.bump = 0.205128f;
			d.wheel_rr.rebound = 0.24359f;
			d.wheel_rr.camber = 0.333333f;
			d.wheel_rr.tire_pressure = 32.2500f;
			d.wheel_lock = 0.610865f;
			d.brake_bias = 0.8100f;
			d.gearbox_0 = 2.4000f;
			d.gearbox_1 = 1.9000f;
			d.gearbox_2 = 1.4000f;
			d.gearbox_3 = 1.0000f;
			d.gearbox_4 = 0.6000f;
			d.gearbox_5 = 0.2000f;
			d.gearbox_6 = 0.5000f;
			d.rear_end_ratio = 3.8900f;
			d.wedge = 0.4600f;
			d.left_weight = 0.5420f;
			d.nose_weight = 0.5050f;
			d.fuel_level = 22.0000f;
			d.trim = 0.0000f;
			d.trackbar_l = 0.0000f;
			d.trackbar_r = 0.0000f;
			d.tilt = 0.0000f;
			d.reserved0 = 0.0000f;
			d.reserved1 = 0.0000f;
			d.qualify_time = 0.0000f;
			return d;
		}

		private static Physics MakePhysics()
		{
			Physics p = new Physics();
			p.spotter_time_to_beat = 24.2f;
			p.unified_track_type = 2;
			p.arcade_drag = 2.0000f;
			p.arcade_grip = 0.5000f;
			p.arcade_lite_fuel_factor = 1.1700f;
			p.arcade_off_sludge = 4.0000f;
			p.arcade_off_throttle = 0.8000f;
			p.arcade_on_throttle = 0.0000f;
			p.arcade_oversteer_bias = 0.0000f;
			p.arcade_power = 0.9200f;
			p.arcade_sludge = 1.0000f;
			p.compound_l = 0.8500f;
			p.compound_r = 1.0500f;
			p.fspoiler = 0.3000f;
			p.grip_factor = 1.0000f;
			p.is_oval = true;
			p.restrictor_plate = false;
			p.rspoiler = 0.3000f;
			p.sim_lite_lateral_grip = 1.4000f;
			p.sim_lite_grip = 1.0000f;
			p.sim_lite_fuel_factor = 1.2700f;
			p.tire_stagger = 0.3500f;
			p.wear_factor = 1.0000f;
			return p;
		}

		/// <summary>
		/// Builds the player's base setup, with no spring scaling. The league tweakers overwrite a
		/// few of these fields: front.spoiler 0.4 becomes 0.35 for Cup and 0.15 for Truck, and
		/// rear_end_ratio 3.89 becomes 3.82 for Truck and 3.75 for Xfinity.
		/// </summary>
		private static NHostData.GarageSetup MakePlayerSetup()
		{
			NHostData.GarageSetup p = new NHostData.GarageSetup();
			p.front.swaybar = 0.43580627f;
			p.front.toe = 0.5250f;
			p.front.height = 0.0000f;
			p.front.spoiler = 0.4000f;
			p.rear.swaybar = 0.0000f;
			p.rear.toe = 0.5000f;
			p.rear.height = 0.0000f;
			p.rear.spoiler = 1.0000f;
			p.wheel_lf.spring = 0.7500f;
			p.wheel_lf.bump = 0.5833333f;
			p.wheel_lf.rebound = 0.41666666f;
			p.wheel_lf.camber = 0.6250f;
			p.wheel_lf.tire_pressure = 25.0000f;
			p.wheel_rf.spring = 0.5625f;
			p.wheel_rf.bump = 0.5833333f;
			p.wheel_rf.rebound = 0.41666666f;
			p.wheel_rf.camber = 0.3750f;
			p.wheel_rf.tire_pressure = 32.0000f;
			p.wheel_lr.spring = 0.4000f;
			p.wheel_lr.bump = 0.5833333f;
			p.wheel_lr.rebound = 0.29166666f;
			p.wheel_lr.camber = 0.5000f;
			p.wheel_lr.tire_pressure = 25.0000f;
			p.wheel_rr.spring = 0.7000f;
			p.wheel_rr.bump = 0.5833333f;
			p.wheel_rr.rebound = 0.29166666f;
			p.wheel_rr.camber = 0.333333f;
			p.wheel_rr.tire_pressure = 32.0000f;
			p.wheel_lock = 0.2500f;
			p.brake_bias = 0.7000f;
			p.gearbox_0 = 2.4000f;
			p.gearbox_1 = 1.9000f;
			p.gearbox_2 = 1.4000f;
			p.gearbox_3 = 1.0000f;
			p.gearbox_4 = 0.6000f;
			p.gearbox_5 = 0.2000f;
			p.gearbox_6 = 0.5000f;
			p.rear_end_ratio = 3.8900f;
			p.wedge = 0.5000f;
			p.left_weight = 0.5420f;
			p.nose_weight = 0.5200f;
			p.fuel_level = 22.0000f;
			p.trim = 0.1000f;
			p.trackbar_l = 0.0000f;
			p.trackbar_r = 0.0000f;
			p.tilt = 0.0000f;
			p.reserved0 = 0.0000f;
			p.reserved1 = 0.0000f;
			p.qualify_time = 0.0000f;
			return p;
		}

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
        /// Returns a new tweaker on every call. Any LeagueType other than CUP, XFINITY or TRUCK
        /// yields null, so the result must be checked before use.
        /// </summary>
        ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(LeagueType lt)
		{
            switch (lt)
            {
                case LeagueType.CUP:
                    return new Dover_DownsCupTweaker();
                case LeagueType.XFINITY:
                    return new Dover_DownsXfinityTweaker();
                case LeagueType.TRUCK:
                    return new Dover_DownsTruckTweaker();
                default:
                    return null;
            }
		}

        /// <summary>
        /// Passes an ascending pair to SkillTable.MakeMinMax for each difficulty and returns null
        /// for any other Skill value. Easy and Medium overlap between 0.8815 and 0.890. Hard starts
        /// at 0.96325, above Medium's 0.955 top, which leaves a gap between the two.
        /// </summary>
        SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
		{
			switch (s)
			{
				case Skill.Easy:
					return SkillTable.MakeMinMax(0.792f, 0.890f);
				case Skill.Medium:
					return SkillTable.MakeMinMax(0.8815f, 0.955f);
				case Skill.Hard:
					return SkillTable.MakeMinMax(0.9632500f, 1f);
			}
			return null;
		}
	}
}
