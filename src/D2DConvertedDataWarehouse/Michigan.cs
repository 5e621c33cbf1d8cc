
/*
 * Supplies one track's converted data: a player garage setup, an AI garage setup, an AI tuning
 * record, a physics record and per-skill bounds. Each interface call builds its result fresh
 * through a private static factory. A caller fetches a record and passes it to the tweaker that
 * GetTweaker returns for its league. The AI and physics tweaks write fields on the object passed
 * in and return that same object. Because every fetch allocates a new instance, a tweak applied to
 * one fetched record never reaches the next fetch. League or skill values without a case yield
 * null.
 */
namespace D2DConvertedDataWarehouse
{
    class Michigan : ID2DConvertedTrackData
    {
        /// <summary>
        /// Holds no state, so all data comes from the static factories below and any instance
        /// behaves like any other.
        /// </summary>
        public Michigan(){}
        /// <summary>
        /// Builds the base AI record before any league tweak. Two fields are products of a base
        /// number and a PowerHelper result: power_fade_interval is 12 × GetPowerFadeMultiplier(1)
        /// and start_power_factor is 0.94 × GetPowerMultiplier(1.04). The Cup, Xfinity and Truck
        /// tweakers all overwrite both fields with their own base and argument pair, so these two
        /// base values survive only when no tweaker is applied.
        /// </summary>
        private static AI MakeAI()
        {
            return new AI()
            {
                crash_aftershock = 11f,
                dnf_factor = 1f,
                exitlane_caution = 100f,
                force_lane1_entry = 30f,
                fuel_per_lap = 1.991989f,
                harakiri_pit_area = 0.5f,
                max_lookahead = 1f,
                merge_dt = 0.5f,
                merge_t = 3f,
                min_lookahead = 0.5f,
                pit_offset1 = 1f,
                pit_speed = 55f,
                pitlane_cnt1 = 2f,
                power_fade_interval = 12f*PowerHelper.GetPowerFadeMultiplier(1f),
                sandbag = 10f,
                start_power_factor = 0.94f*PowerHelper.GetPowerMultiplier(1.04f),
                tirewear_25_lap = 52f,
                tirewear_25_speed = 0.95f,
                track_reentry_factor = 1.3f,
                yellow_factor = 1f,
                ym_init_lon = 550f,
                ym_magic = 2900f,
            };
        }
        /// <summary>
        /// Builds the base setup for AI cars. Blocks such as front = { ... } are nested object
        /// initializers, which assign members of the existing front, rear and wheel members instead
        /// of creating new ones. Left and right wheels differ, for example tire_pressure 26.25 on
        /// lf against 31.5 on rf. Against the player setup it uses rear swaybar 0.178506 instead of
        /// 0 and wheel_lock 0.610865 instead of 0.285714. No tweaker in this file changes the AI
        /// setup.
        /// </summary>
        private static NHostData.GarageSetup MakeAISetup()
        {
            return new NHostData.GarageSetup()
            {
                front =
                {
                    swaybar = 0.316406f,
                    toe = 0.5125f,
                    height = 0f,
                    spoiler = 0.4f,
                },
                rear =
                {
                    swaybar = 0.178506f,
                    toe = 0.5f,
                    height = 0f,
                    spoiler = 1f,
                },
                wheel_lf =
                {
                    spring = 0.8f,
                    bump = 0.128205f,
                    rebound = 0.512821f,
                    camber = 0.64f,
                    tire_pressure = 26.25f,
                },
                wheel_rf =
                {
                    spring = 0.975f,
                    bump = 0.192308f,
                    rebound = 0.576923f,
                    camber = 0.33f,
                    tire_pressure = 31.5f,
                },
                wheel_lr =
                {
                    spring = 0.825f,
                    bump = 0.089744f,
                    rebound = 0.282051f,
                    camber = 0.633333f,
                    tire_pressure = 27.25f,
                },
                wheel_rr =
                {
                    spring = 0.975f,
                    bump = 0.141026f,
                    rebound = 0.282051f,
                    camber = 0.3f,
                    tire_pressure = 31.25f,
                },
                wheel_lock = 0.610865f,
                brake_bias = 0.7f,
                gearbox_0 = 3f,
                gearbox_1 = 2f,
                gearbox_2 = 1.4f,
                gearbox_3 = 1f,
                gearbox_4 = 0.6f,
                gearbox_5 = 0.2f,
                gearbox_6 = 0.5f,
                rear_end_ratio = 3.25f,
                wedge = 0.48f,
                left_weight = 0.542f,
                nose_weight = 0.512f,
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
        /// Builds the base physics record with is_oval true and unified_track_type 3, where the
        /// MidOhio record uses false and 1. Only the Truck tweaker changes it, lowering
        /// sim_lite_fuel_factor from 1.22 to 1.15222.
        /// </summary>
        private static Physics MakePhysics()
        {
            return new Physics()
            {
                spotter_time_to_beat = 40.2f,
                unified_track_type = 3,
                arcade_grip = 0.5f,
                arcade_lite_fuel_factor = 1.23f,
                arcade_lite_grip = 1.25f,
                compound_l = 0.83f,
                compound_r = 0.98f,
                fspoiler = 0.4f,
                grip_factor = 1f,
                is_oval = true,
                restrictor_plate = false,
                rspoiler = 0.4f,
                sim_lite_fuel_factor = 1.22f,
                sim_lite_grip = 1.15f,
                wear_factor = 1f,
            };
        }
        /// <summary>
        /// Builds the base player setup. Gearing, rear_end_ratio, left_weight and fuel_level match
        /// the AI setup, while springs, dampers, spoilers and trackbar_r (3 here, 0 for AI) differ.
        /// Xfinity's tweaker changes rear_end_ratio here from 3.25 to 3.1, and Truck's lowers
        /// front.spoiler from 0.35 to 0.15.
        /// </summary>
        private static NHostData.GarageSetup MakePlayerSetup()
        {
            return new NHostData.GarageSetup()
            {
                front =
                {
                    swaybar = 0.316f,
                    toe = 0.5125f,
                    height = 0f,
                    spoiler = 0.35f,
                },
                rear =
                {
                    swaybar = 0f,
                    toe = 0.5f,
                    height = 0f,
                    spoiler = 1f,
                },
                wheel_lf =
                {
                    spring = 0.75f,
                    bump = 0.583f,
                    rebound = 0.417f,
                    camber = 0.575f,
                    tire_pressure = 25.75f,
                },
                wheel_rf =
                {
                    spring = 0.725f,
                    bump = 0.583f,
                    rebound = 0.417f,
                    camber = 0.375f,
                    tire_pressure = 31.25f,
                },
                wheel_lr =
                {
                    spring = 0.5f,
                    bump = 0.583f,
                    rebound = 0.292f,
                    camber = 0.633333f,
                    tire_pressure = 27f,
                },
                wheel_rr =
                {
                    spring = 0.55f,
                    bump = 0.583f,
                    rebound = 0.292f,
                    camber = 0.3f,
                    tire_pressure = 30.75f,
                },
                wheel_lock = 0.285714f,
                brake_bias = 0.66f,
                gearbox_0 = 3f,
                gearbox_1 = 2f,
                gearbox_2 = 1.4f,
                gearbox_3 = 1f,
                gearbox_4 = 0.6f,
                gearbox_5 = 0.2f,
                gearbox_6 = 0.5f,
                rear_end_ratio = 3.25f,
                wedge = 0.5f,
                left_weight = 0.542f,
                nose_weight = 0.503f,
                fuel_level = 22f,
                trim = 0.075f,
                trackbar_l = 0f,
                trackbar_r = 3f,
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
        /// The record is returned as object, so a tweaker casts it back to Michigan.AI. Handing it
        /// a record from another track makes that cast throw InvalidCastException.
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
        /// Creates a new tweaker on each call. Any league other than CUP, XFINITY or TRUCK returns
        /// null, so a caller must handle a missing tweaker.
        /// </summary>
        ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
        {
            switch (lt)
            {
            case DORNEMEX.LeagueType.CUP:
                return new MichiganCupTweaker();
            case DORNEMEX.LeagueType.XFINITY:
                return new MichiganXfinityTweaker();
            case DORNEMEX.LeagueType.TRUCK:
                return new MichiganTruckTweaker();
            default:
                return null;
            }
        }
        /// <summary>
        /// Returns the two bounds given to SkillTable.MakeMinMax for each level, or null for any
        /// other Skill value. Adjacent bands overlap: Easy tops out at 0.9 while Medium starts at
        /// 0.8815, and Medium tops out at 0.955 while Hard starts at 0.951.
        /// </summary>
        SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
        {
            switch (s)
            {
            case Skill.Easy:
                return SkillTable.MakeMinMax(0.802f, 0.9f);
            case Skill.Medium:
                return SkillTable.MakeMinMax(0.8815f, 0.955f);
            case Skill.Hard:
                return SkillTable.MakeMinMax(0.951f, 1f);
            default:
                return null;
            }
        }

        /// <summary>
        /// Field bag for AI tuning values, and MakeAI assigns all 22 of its fields, so none stays
        /// at its default. Its field set differs from MidOhio.AI, so the two types are not
        /// interchangeable.
        /// </summary>
        public class AI
        {
            public float ym_magic;
            public float exitlane_caution;
            public float force_lane1_entry;
            public float fuel_per_lap;
            public float harakiri_pit_area;
            public float max_lookahead;
            public float merge_dt;
            public float merge_t;
            public float min_lookahead;
            public float pit_offset1;
            public float pit_speed;
            public float pitlane_cnt1;
            public float power_fade_interval;
            public float sandbag;
            public float start_power_factor;
            public float tirewear_25_lap;
            public float tirewear_25_speed;
            public float track_reentry_factor;
            public float yellow_factor;
            public float crash_aftershock;
            public float ym_init_lon;
            public float dnf_factor;
        }
    
        /// <summary>
        /// Field bag for physics values, and MakePhysics assigns all 15 fields. Unlike
        /// MidOhio.Physics it has arcade_lite_fuel_factor, and it has no per-wheel grip or camber
        /// fields.
        /// </summary>
        public class Physics
        {
            public float spotter_time_to_beat;
            public int unified_track_type;
            public float arcade_lite_grip;
            public float compound_l;
            public float compound_r;
            public float fspoiler;
            public float grip_factor;
            public bool is_oval;
            public bool restrictor_plate;
            public float rspoiler;
            public float sim_lite_fuel_factor;
            public float sim_lite_grip;
            public float wear_factor;
            public float arcade_grip;
            public float arcade_lite_fuel_factor;
        }
    }
    /// <summary>
    /// Leaves both setups, the physics record and the skill table as they are. In the AI record it
    /// swaps the two power values: power_fade_interval goes from 12 × GetPowerFadeMultiplier(1) to
    /// 14 × GetPowerFadeMultiplier(2), and start_power_factor goes from 0.94 ×
    /// GetPowerMultiplier(1.04) to 0.91 × GetPowerMultiplier(0.97).
    /// </summary>
    public class MichiganCupTweaker : ID2DTrackDataTweaker
    {
        public MichiganCupTweaker(){}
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
            // The cast throws InvalidCastException unless o is a Michigan.AI. The writes then land
            // on that same object, so the caller's record is changed as well as returned.
            var ai = (Michigan.AI)o;
            ai.power_fade_interval = 14f * PowerHelper.GetPowerFadeMultiplier(2f);
            ai.start_power_factor = 0.91f * PowerHelper.GetPowerMultiplier(0.97f);
            return ai;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            // Nothing is changed, but the cast still makes a record from another track throw here.
            var p = (Michigan.Physics)o;
            return p;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
    /// <summary>
    /// Truck variant: it lowers the player's front spoiler, raises AI fuel use, changes both power
    /// values and lowers the sim-lite fuel factor. The AI setup and skill table pass through
    /// unchanged.
    /// </summary>
    public class MichiganTruckTweaker : ID2DTrackDataTweaker
    {
        public MichiganTruckTweaker(){}
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {
            // Only front.spoiler changes, from MakePlayerSetup's 0.35 to 0.15, and the setup is
            // returned with that change.
            s.front.spoiler = 0.15f;
            return s;
        }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }
        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            var ai = (Michigan.AI)o;
            // fuel_per_lap rises from 1.991989 to 2.343516. sandbag is set to 10, the same value
            // MakeAI gives, so it has no effect unless that base value changes.
            ai.fuel_per_lap = 2.343516f;
            ai.sandbag = 10f;
            // Same base 12 and 0.94 as MakeAI, but with helper arguments 2.6 and 0.95 instead of 1
            // and 1.04.
            ai.power_fade_interval = 12f * PowerHelper.GetPowerFadeMultiplier(2.6f);
            ai.start_power_factor = 0.94f * PowerHelper.GetPowerMultiplier(0.95f);
            return ai;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            var p = (Michigan.Physics)o;
            // Lowers sim_lite_fuel_factor from 1.22 to 1.15222, and no other physics field
            // changes.
            p.sim_lite_fuel_factor = 1.15222f;
            return p;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
    /// <summary>
    /// Xfinity variant that changes the player gearing end and both AI power values. The AI setup,
    /// the physics record and the skill table stay as built.
    /// </summary>
    public class MichiganXfinityTweaker : ID2DTrackDataTweaker
    {
        public MichiganXfinityTweaker(){}
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {
            // Gear values 3, 2, 1.4, 1, 0.6, 0.2 and 0.5 equal MakePlayerSetup's, so the only
            // effective change is rear_end_ratio going from 3.25 to 3.1.
            s.gearbox_0 = 3f;
            s.gearbox_1 = 2f;
            s.gearbox_2 = 1.4f;
            s.gearbox_3 = 1f;
            s.gearbox_4 = 0.6f;
            s.gearbox_5 = 0.2f;
            s.gearbox_6 = 0.5f;
            s.rear_end_ratio = 3.1f;
            return s;
        }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }
        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            var ai = (Michigan.AI)o;
            // Base 12 is kept with a fade argument of 2.4, and the start power becomes 0.88 ×
            // GetPowerMultiplier(0.99) in place of 0.94 × GetPowerMultiplier(1.04).
            ai.power_fade_interval = 12f * PowerHelper.GetPowerFadeMultiplier(2.4f);
            ai.start_power_factor = 0.88f * PowerHelper.GetPowerMultiplier(0.99f);
            return ai;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            var p = (Michigan.Physics)o;
            return p;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
}
