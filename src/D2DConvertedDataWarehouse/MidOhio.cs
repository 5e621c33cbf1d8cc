
/*
 * Supplies one track's converted data: player and AI garage setups, an AI tuning record, a physics
 * record and per-skill bounds. Each interface call builds its result through a private static
 * factory, so every fetch is a fresh instance. Callers take the tweaker for their league from
 * GetTweaker and pass the fetched records through it. Here the Cup and Truck tweakers return
 * everything unchanged, and only the Xfinity tweaker edits anything, namely the AI record. Records
 * travel as object and the tweakers cast them back to this class's nested types. League or skill
 * values without a case yield null.
 */
namespace D2DConvertedDataWarehouse
{
    class MidOhio : ID2DConvertedTrackData
    {
        /// <summary>
        /// Holds no state, since all data comes from the static factories below.
        /// </summary>
        public MidOhio(){}
        /// <summary>
        /// Builds the base AI record, with many fields that Michigan's lacks, such as pit_side,
        /// single_file_restart, dont_blend_pits_early and the ym_restart pair. power_fade_interval
        /// exists in AI but is not assigned here. start_power_factor is 1 ×
        /// GetPowerMultiplier(1.04); Cup and Truck keep this value and Xfinity replaces it. The
        /// paired ranges are ordered low to high, with min_lookahead 0.1 below max_lookahead 0.8
        /// and pass_hys_min 0.1 below pass_hys_max 0.5.
        /// </summary>
        private static AI MakeAI()
        {
            return new AI()
            {
                bump_aftershock = 0.5f,
                checks = 2f,
                crash_aftershock = 1f,
                dnf_factor = 1f,
                fuel_per_lap = 2.186195f,
                harakiri_pit_area = 0.4f,
                max_lookahead = 0.8f,
                merge_dt = 0.1f,
                merge_t = 9f,
                min_lookahead = 0.1f,
                min_yellow_speed = 5f,
                moveout_factor = 1f,
                moveout_timer_f = 0.5f,
                no_shoulder = true,
                pass_hys_min = 0.1f,
                pass_hys_max = 0.5f,
                pit_offset1 = 2f,
                pit_side = 1f,
                pit_side_2 = -1f,
                pit_speed = 40f,
                pit_turnin = 3.5f,
                pitlane_penalty2 = 19f,
                pitlane_cnt1 = 2f,
                push_lat_sens = 0.75f,
                single_file_restart = true,
                tirewear_25_lap = 58f,
                tirewear_25_speed = 0.93f,
                track_reentry_factor = 1.2f,
                yellow_factor = 1f,
                yellow_moveout_f = 0.2f,
                yellow_speed = 50f,
                ym_close1 = 50f,
                ym_close2 = 2970f,
                ym_default_dt_f = 4f,
                ym_init_lon = 300f,
                ym_magic = 2800f,
                ym_min_delta_f = 2f,
                ym_open1 = 80f,
                ym_open2 = 3000f,
                ym_speed_f = 0.7f,
                ym_start_offset = 8f,
                zone_margin_factor = 0.8f,
                start_power_factor = 1f*PowerHelper.GetPowerMultiplier(1.04f),
                dont_blend_pits_early = true,
                ym_restart_intercar = 10.1346f,
                ym_restart_offset = 6.9342f,
            };
        }
        /// <summary>
        /// Builds the base AI setup, which all three tweakers return unchanged. Springs and dampers
        /// match left to right on each axle. Left and right differ only in front camber (0.335 lf,
        /// 0.35 rf) and tire pressures (27.5 against 27 at the front, 26.25 against 26 at the
        /// rear). This contrasts with Michigan's AI setup, where every wheel corner differs.
        /// </summary>
        private static NHostData.GarageSetup MakeAISetup()
        {
            return new NHostData.GarageSetup()
            {
                front =
                {
                    swaybar = 0.316406f,
                    toe = 0.525f,
                    height = 0f,
                    spoiler = 0.45f,
                },
                rear =
                {
                    swaybar = 0f,
                    toe = 0.6f,
                    height = 0f,
                    spoiler = 1f,
                },
                wheel_lf =
                {
                    spring = 0.9375f,
                    bump = 0.371795f,
                    rebound = 0.320513f,
                    camber = 0.335f,
                    tire_pressure = 27.5f,
                },
                wheel_rf =
                {
                    spring = 0.9375f,
                    bump = 0.371795f,
                    rebound = 0.320513f,
                    camber = 0.35f,
                    tire_pressure = 27f,
                },
                wheel_lr =
                {
                    spring = 0.475f,
                    bump = 0.205128f,
                    rebound = 0.205128f,
                    camber = 0.466667f,
                    tire_pressure = 26.25f,
                },
                wheel_rr =
                {
                    spring = 0.475f,
                    bump = 0.205128f,
                    rebound = 0.205128f,
                    camber = 0.466667f,
                    tire_pressure = 26f,
                },
                wheel_lock = 0.610865f,
                brake_bias = 0.85f,
                gearbox_0 = 2.4f,
                gearbox_1 = 1.7f,
                gearbox_2 = 1.3f,
                gearbox_3 = 1f,
                gearbox_4 = 0.6f,
                gearbox_5 = 0.2f,
                gearbox_6 = 0.5f,
                rear_end_ratio = 3.7f,
                wedge = 0.5f,
                left_weight = 0.499998f,
                nose_weight = 0.495f,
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
        /// Builds the base physics record, which every tweaker passes through unchanged. It sets
        /// is_oval false and unified_track_type 1, against Michigan's true and 3. It adds per-wheel
        /// grip (0.9 front, 0.918 rear), rear stiffness, camber, arcade and qualify_laps fields,
        /// and uses equal compound_l and compound_r of 0.82. It has no arcade_lite_fuel_factor.
        /// </summary>
        private static Physics MakePhysics()
        {
            return new Physics()
            {
                spotter_time_to_beat = 85f,
                unified_track_type = 1,
                arcade_drag = 40f,
                arcade_grip = 0.3f,
                arcade_lite_grip = 1.25f,
                arcade_off_sludge = 10f,
                arcade_on_throttle = 0.5f,
                arcade_power = 0.95f,
                arcade_sludge = 5f,
                compound_l = 0.82f,
                compound_r = 0.82f,
                fspoiler = 0.8f,
                grip_factor = 1f,
                grip_lf = 0.9f,
                grip_lr = 0.918f,
                grip_rf = 0.9f,
                grip_rr = 0.918f,
                is_oval = false,
                lcamber = -1.8f,
                qualify_laps = 2,
                rcamber = -1.8f,
                restrictor_plate = false,
                rspoiler = 0.8f,
                sim_lite_fuel_factor = 1.25f,
                sim_lite_grip = 1.15f,
                stiff_lr = 0.98f,
                stiff_rr = 0.98f,
                wear_factor = 0.9f,
            };
        }
        /// <summary>
        /// Builds the base player setup, which every tweaker returns unchanged. It is fully
        /// symmetric left to right: camber 0.35 and tire pressure 27 on both fronts, and 26 on both
        /// rears. Its first four gears are 2.35, 1.9, 1.45 and 1.1, where the AI setup uses 2.4,
        /// 1.7, 1.3 and 1. Both setups share rear_end_ratio 3.7.
        /// </summary>
        private static NHostData.GarageSetup MakePlayerSetup()
        {
            return new NHostData.GarageSetup()
            {
                front =
                {
                    swaybar = 0.7724762f,
                    toe = 0.525f,
                    height = 0f,
                    spoiler = 0.3f,
                },
                rear =
                {
                    swaybar = 0.0625f,
                    toe = 0.6f,
                    height = 0f,
                    spoiler = 1f,
                },
                wheel_lf =
                {
                    spring = 0.9375f,
                    bump = 0.5833333f,
                    rebound = 0.41666666f,
                    camber = 0.35f,
                    tire_pressure = 27f,
                },
                wheel_rf =
                {
                    spring = 0.9375f,
                    bump = 0.5833333f,
                    rebound = 0.41666666f,
                    camber = 0.35f,
                    tire_pressure = 27f,
                },
                wheel_lr =
                {
                    spring = 0.475f,
                    bump = 0.41666666f,
                    rebound = 0.5833333f,
                    camber = 0.466667f,
                    tire_pressure = 26f,
                },
                wheel_rr =
                {
                    spring = 0.475f,
                    bump = 0.41666666f,
                    rebound = 0.5833333f,
                    camber = 0.466667f,
                    tire_pressure = 26f,
                },
                wheel_lock = 0.28571f,
                brake_bias = 0.85f,
                gearbox_0 = 2.35f,
                gearbox_1 = 1.9f,
                gearbox_2 = 1.45f,
                gearbox_3 = 1.1f,
                gearbox_4 = 0.6f,
                gearbox_5 = 0.2f,
                gearbox_6 = 0.5f,
                rear_end_ratio = 3.7f,
                wedge = 0.5f,
                left_weight = 0.499998f,
                nose_weight = 0.53f,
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
        NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup()
        {
            return MakePlayerSetup();
        }
        NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup()
        {
            return MakeAISetup();
        }
        /// <summary>
        /// The record is returned as object, and this track's tweakers cast it to MidOhio.AI.
        /// Giving a MidOhio record to a Michigan tweaker, or the reverse, throws
        /// InvalidCastException.
        /// </summary>
        object ID2DConvertedTrackData.GetAITrackInfo()
        {
            return MakeAI();
        }
        /// <summary>
        /// Returned as object and cast by the tweakers to MidOhio.Physics, so the same type pairing
        /// applies as for the AI record.
        /// </summary>
        object ID2DConvertedTrackData.GetPhysicsTrackInfo()
        {
            return MakePhysics();
        }
        /// <summary>
        /// Creates a new tweaker on each call. Leagues other than CUP, XFINITY and TRUCK get null.
        /// </summary>
        ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
        {
            switch (lt)
            {
            case DORNEMEX.LeagueType.CUP:
                return new MidOhioCupTweaker();
            case DORNEMEX.LeagueType.XFINITY:
                return new MidOhioXfinityTweaker();
            case DORNEMEX.LeagueType.TRUCK:
                return new MidOhioTruckTweaker();
            default:
                return null;
            }
        }
        /// <summary>
        /// Easy's upper bound of 0.9 equals Hard's lower bound, and Medium (0.8275 to 0.95)
        /// overlaps both. Other Skill values return null. The Easy band reaches lower than
        /// Michigan's, starting at 0.655 against 0.802.
        /// </summary>
        SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
        {
            switch (s)
            {
            case Skill.Easy:
                return SkillTable.MakeMinMax(0.655f, 0.9f);
            case Skill.Medium:
                return SkillTable.MakeMinMax(0.8275f, 0.95f);
            case Skill.Hard:
                return SkillTable.MakeMinMax(0.9f, 1f);
            default:
                return null;
            }
        }

        /// <summary>
        /// Field bag for this track's AI values, with 47 fields. Its field set differs from
        /// Michigan.AI, so the two types are not interchangeable.
        /// </summary>
        public class AI
        {
            public float ym_restart_intercar;
            public float ym_restart_offset;
            public float tirewear_25_speed;
            public float crash_aftershock;
            public float track_reentry_factor;
            public float dnf_factor;
            public float fuel_per_lap;
            public float yellow_factor;
            public float harakiri_pit_area;
            public float yellow_moveout_f;
            public float max_lookahead;
            public float yellow_speed;
            public float merge_dt;
            public float ym_close1;
            public float merge_t;
            public float ym_close2;
            public float min_lookahead;
            public float min_yellow_speed;
            public float moveout_factor;
            public float moveout_timer_f;
            public bool no_shoulder;
            public float pass_hys_min;
            public float pass_hys_max;
            public float pit_offset1;
            public float pit_side;
            public float pit_side_2;
            public float pit_speed;
            public float pit_turnin;
            public float pitlane_penalty2;
            public float pitlane_cnt1;
            public float push_lat_sens;
            public float ym_default_dt_f;
            public float ym_init_lon;
            public float ym_magic;
            public float ym_min_delta_f;
            public float ym_open1;
            public float ym_open2;
            public float ym_speed_f;
            public float ym_start_offset;
            public float zone_margin_factor;
            public bool single_file_restart;
            public float bump_aftershock;
            public float tirewear_25_lap;
            public float checks;
            /// <summary>
            /// MakeAI never assigns this field, so it keeps float's default of 0 under the Cup and
            /// Truck tweakers. Only MidOhioXfinityTweaker gives it a value.
            /// </summary>
            public float power_fade_interval;
            public float start_power_factor;
            public bool dont_blend_pits_early;
        }
    
        /// <summary>
        /// MakePhysics assigns all 28 fields, and no tweaker in this file writes to any of them.
        /// </summary>
        public class Physics
        {
            public float spotter_time_to_beat;
            public int unified_track_type;
            public float stiff_rr;
            public float arcade_drag;
            public float arcade_off_sludge;
            public float arcade_on_throttle;
            public float wear_factor;
            public float arcade_power;
            public float arcade_sludge;
            public float compound_l;
            public float compound_r;
            public float fspoiler;
            public float grip_factor;
            public float grip_lf;
            public float grip_lr;
            public float grip_rf;
            public float grip_rr;
            public bool is_oval;
            public float lcamber;
            public int qualify_laps;
            public float rcamber;
            public bool restrictor_plate;
            public float rspoiler;
            public float sim_lite_fuel_factor;
            public float sim_lite_grip;
            public float arcade_grip;
            public float stiff_lr;
            public float arcade_lite_grip;
        }
    }
    /// <summary>
    /// Every method returns its input. The AI and physics casts still throw InvalidCastException
    /// for records that did not come from MidOhio. Cup AI records therefore keep start_power_factor
    /// 1 × GetPowerMultiplier(1.04) and power_fade_interval 0.
    /// </summary>
    public class MidOhioCupTweaker : ID2DTrackDataTweaker
    {
        public MidOhioCupTweaker(){}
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
            // Nothing is changed; the cast only checks the record's type.
            var ai = (MidOhio.AI)o;
            return ai;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            var p = (MidOhio.Physics)o;
            return p;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
    /// <summary>
    /// Behaves like the Cup tweaker: all inputs come back unchanged, after the same type-checking
    /// casts.
    /// </summary>
    public class MidOhioTruckTweaker : ID2DTrackDataTweaker
    {
        public MidOhioTruckTweaker(){}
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
            var ai = (MidOhio.AI)o;
            return ai;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            var p = (MidOhio.Physics)o;
            return p;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
    /// <summary>
    /// Changes only the AI record and leaves both setups, the physics record and the skill table as
    /// built.
    /// </summary>
    public class MidOhioXfinityTweaker : ID2DTrackDataTweaker
    {
        public MidOhioXfinityTweaker(){}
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
            // Throws InvalidCastException unless o is a MidOhio.AI. Both writes below land on that
            // same object.
            var ai = (MidOhio.AI)o;
            // This is the first assignment of power_fade_interval, to 10 ×
            // GetPowerFadeMultiplier(2), where MakeAI left 0. The next line replaces
            // start_power_factor's 1 × GetPowerMultiplier(1.04) with 0.91 ×
            // GetPowerMultiplier(0.97).
            ai.power_fade_interval = 10f * PowerHelper.GetPowerFadeMultiplier(2f);
            ai.start_power_factor = 0.91f * PowerHelper.GetPowerMultiplier(0.97f);
            return ai;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            var p = (MidOhio.Physics)o;
            return p;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
}
