/*
 * Supplies fixed tuning data for a second oval through the same ID2DConvertedTrackData contract:
 * hard-coded player and AI garage setups, an AI parameter object, a physics parameter object,
 * per-skill ranges and one tweaker per league. Each getter rebuilds its object on every call. The
 * nested AI and Physics types have a different field set from New_Hampshire's types of the same
 * names, so a tweaker here can only cast data built by this class. All three league tweakers cast
 * and return their inputs unchanged, so every league gets the base values below.
 */
using NHostData;

namespace D2DConvertedDataWarehouse
{
    /// <summary>
    /// Internal by default, with explicit interface members only, so callers reach it through an
    /// ID2DConvertedTrackData reference.
    /// </summary>
    class North_Carolina : ID2DConvertedTrackData
    {
        /// <summary>
        /// Sets all 22 AI fields. smooth_endpits_cnt1 is the only int and takes 5 rather than a
        /// float. Fields such as bump_force, crash_force and no_shoulder are absent here, while
        /// harakiri_pit_area and both lookahead values exist only in this type.
        /// </summary>
        static AI MakeAI()
        {
            // Two values are computed from PowerHelper at call time: power_fade_interval as 0.01
            // times GetPowerFadeMultiplier(1f), and start_power_factor as 0.99 times
            // GetPowerMultiplier(1.04f).
            return new AI
            {
                crash_aftershock = 8f,
                dnf_factor = 1f,
                exitlane_caution = 100f,
                fastlane_caution = 2f,
                fuel_per_lap = 1.02137f,
                harakiri_pit_area = 0.5f,
                max_lookahead = 1f,
                merge_dt = 3f,
                merge_t = 7f,
                min_lookahead = 0.5f,
                pit_speed = 45f,
                pitlane_cnt1 = 2f,
                power_fade_interval = 0.01f * PowerHelper.GetPowerFadeMultiplier(1f),
                sandbag = 10f,
                smooth_endpits_cnt1 = 5,
                start_power_factor = 0.99f * PowerHelper.GetPowerMultiplier(1.04f),
                tirewear_25_lap = 75f,
                tirewear_25_speed = 0.95f,
                track_reentry_factor = 1.3f,
                yellow_factor = 1f,
                yellow_speed = 75f,
                ym_magic = 10f,
            };
        }

        /// <summary>
        /// Builds the AI setup field by field. Compared with MakePlayerSetup, it uses a higher
        /// brake_bias (0.8 vs 0.6), a taller rear_end_ratio (3.7 vs 3.55), a lower first gear (2.7
        /// vs 3) and zero trim.
        /// </summary>
        static GarageSetup MakeAISetup()
        {
            // Members not assigned below keep whatever the GarageSetup constructor gives them.
            GarageSetup B; B = new GarageSetup();

            B.front.swaybar = 0.316406f;
            B.front.toe = 0.525f;
            B.front.height = 0f;
            B.front.spoiler = 0.45f;
            B.rear.swaybar = 0.091506f;
            B.rear.toe = 0.5f;
            B.rear.height = 0f;
            B.rear.spoiler = 1f;
            B.wheel_lf.spring = 0.75f;
            B.wheel_lf.bump = 0.282051f;
            B.wheel_lf.rebound = 0.294872f;
            B.wheel_lf.camber = 0.6f;		
            B.wheel_lf.tire_pressure = 26.75f;
            B.wheel_rf.spring = 0.925f;
            B.wheel_rf.bump = 0.24359f;
            B.wheel_rf.rebound = 0.5f;		
            B.wheel_rf.camber = 0.34f;
            B.wheel_rf.tire_pressure = 32f;
            B.wheel_lr.spring = 0.45f;  
            B.wheel_lr.bump = 0.166667f;
            B.wheel_lr.rebound = 0.192308f;
            B.wheel_lr.camber = 0.666667f;
            B.wheel_lr.tire_pressure = 28.5f;
            B.wheel_rr.spring = 0.5f;		 
            B.wheel_rr.bump = 0.205128f;
            B.wheel_rr.rebound = 0.230769f;
            B.wheel_rr.camber = 0.333333f;
            B.wheel_rr.tire_pressure = 33f;
            B.wheel_lock = 0.610865f;
            B.brake_bias = 0.8f;
            B.gearbox_0 = 2.7f;
            B.gearbox_1 = 2f;
            B.gearbox_2 = 1.4f;
            B.gearbox_3 = 1.05f;
            B.gearbox_4 = 1f;
            B.gearbox_5 = 0.75f;
            B.gearbox_6 = 0.5f;
            B.rear_end_ratio = 3.7f;
            B.wedge = 0.47f;
            B.left_weight = 0.542f;
            B.nose_weight = 0.48f;
            B.fuel_level = 22f;
            B.trim = 0f;
            B.trackbar_l = 0f;
            B.trackbar_r = 0f;
            B.tilt = 0f;
            B.reserved0 = 0f;
            B.reserved1 = 0f;
            B.qualify_time = 0f;

            return B;
        }
        /// <summary>
        /// Sets all 19 fields this Physics type has. unified_track_type is 3 here, and wear_factor
        /// is 1.2 while grip_factor stays 1.
        /// </summary>
        static Physics MakePhysics()
        {
            return new Physics
            {
                spotter_time_to_beat = 24.7f,
                unified_track_type = 3,
                arcade_brake_oversteer = 0.99f,
                arcade_grip = 0.5f,
                arcade_lite_fuel_factor = 1.2f,
                arcade_off_sludge = 8f,
                arcade_off_throttle = 0.95f,
                arcade_on_throttle = 0.4f,
                arcade_power = 1f,
                arcade_sludge = 2f,
                compound_l = 0.76f,
                compound_r = 0.95f,
                fspoiler = 0.4f,
                grip_factor = 1f,
                is_oval = true,
                restrictor_plate = false,
                rspoiler = 0.4f,
                wear_factor = 1.2f,
                sim_lite_fuel_factor = 1f,
            };
        }

        /// <summary>
        /// Builds the player setup with the same statement-per-field pattern as MakeAISetup.
        /// Because a new instance is created per call, a tweaker that edits the returned setup does
        /// not change later results.
        /// </summary>
        static GarageSetup MakePlayerSetup()
        {
            GarageSetup B; B = new GarageSetup();

            B.front.swaybar = 0.316406f;
            B.front.toe = 0.5125f;
            B.front.height = 0f;
            B.front.spoiler = 0.45f;
            B.rear.swaybar = 0.091506f;
            B.rear.toe = 0.5f;
            B.rear.height = 0f;
            B.rear.spoiler = 1f;
            B.wheel_lf.spring = 0.725f;
            B.wheel_lf.bump = 0.320513f;
            B.wheel_lf.rebound = 0.448718f;
            B.wheel_lf.camber = 0.63f;
            B.wheel_lf.tire_pressure = 25.25f;
            B.wheel_rf.spring = 1f;
            B.wheel_rf.bump = 0.397436f;
            B.wheel_rf.rebound = 0.525641f;
            B.wheel_rf.camber = 0.33f;
            B.wheel_rf.tire_pressure = 32f;
            B.wheel_lr.spring = 0.675f;
            B.wheel_lr.bump = 0.166667f;
            B.wheel_lr.rebound = 0.294872f;
            B.wheel_lr.camber = 0.666667f;
            B.wheel_lr.tire_pressure = 26.75f;
            B.wheel_rr.spring = 0.75f;
            B.wheel_rr.bump = 0.179487f;
            B.wheel_rr.rebound = 0.24359f;
            B.wheel_rr.camber = 0.333333f;
            B.wheel_rr.tire_pressure = 31.25f;
            B.wheel_lock = 0.285714f;
            B.brake_bias = 0.6f;
            B.gearbox_0 = 3f;
            B.gearbox_1 = 2f;
            B.gearbox_2 = 1.4f;
            B.gearbox_3 = 1f;
            B.gearbox_4 = 0.6f;
            B.gearbox_5 = 0.2f;
            B.gearbox_6 = 0.5f;
            B.rear_end_ratio = 3.55f;
            B.wedge = 0.482f;
            B.left_weight = 0.542f;
            B.nose_weight = 0.505f;
            B.fuel_level = 22f;
            // The player gets 0.075 trim, while the AI setup uses 0.
            B.trim = 0.075f;
            B.trackbar_l = 0f;
            B.trackbar_r = 0f;
            B.tilt = 0f;
            B.reserved0 = 0f;
            B.reserved1 = 0f;
            B.qualify_time = 0f;

            return B;
        }

        /// <summary>
        /// Each getter forwards to a static builder, so every call yields a fresh object built from
        /// the constants above.
        /// </summary>
        NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup() { return MakePlayerSetup(); }
        NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup() { return MakeAISetup(); }
        object ID2DConvertedTrackData.GetAITrackInfo() { return MakeAI(); }
        object ID2DConvertedTrackData.GetPhysicsTrackInfo() { return MakePhysics(); }
        /// <summary>
        /// Any league other than CUP, XFINITY or TRUCK yields null, which a caller must handle
        /// before using the result.
        /// </summary>
        ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
        {
            switch (lt)
            {
                case DORNEMEX.LeagueType.CUP:        return new D2DConvertedDataWarehouse.North_CarolinaCupTweaker();
                case DORNEMEX.LeagueType.XFINITY:    return new D2DConvertedDataWarehouse.North_CarolinaXfinityTweaker();
                case DORNEMEX.LeagueType.TRUCK:      return new D2DConvertedDataWarehouse.North_CarolinaTruckTweaker();
            }
            return null;
        }
        /// <summary>
        /// Easy spans 0.655 to 0.9, Medium 0.813 to 0.96 and Hard 0.9085 to 0.982. Easy and Medium
        /// overlap by 0.087 and Medium and Hard by 0.0515. Any other Skill value returns null.
        /// </summary>
        SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
        {
            switch(s)
            {
                case Skill.Easy: return SkillTable.MakeMinMax(0.655f, 0.9f);
                case Skill.Medium: return SkillTable.MakeMinMax(0.813f, 0.96f);
                case Skill.Hard: return SkillTable.MakeMinMax(0.9085f, 0.982f);
            }
            return null;
        }

        /// <summary>
        /// Public so the tweaker classes can cast GetAITrackInfo's object back to it. The fields
        /// have no range checks.
        /// </summary>
        public class AI
        {
            public float ym_magic;
            public float exitlane_caution;
            public float fastlane_caution;
            public float fuel_per_lap;
            public float harakiri_pit_area;
            public float max_lookahead;
            public float merge_dt;
            public float merge_t;
            public float min_lookahead;
            public float pit_speed;
            public float pitlane_cnt1;
            public float power_fade_interval;
            public float sandbag;
            public int smooth_endpits_cnt1;
            public float start_power_factor;
            public float tirewear_25_lap;
            public float tirewear_25_speed;
            public float track_reentry_factor;
            public float yellow_factor;
            public float crash_aftershock;
            public float yellow_speed;
            public float dnf_factor;
        }

        /// <summary>
        /// Public for the TweakPhysics casts. It has no tire_stagger or sim_lite_lateral_grip,
        /// unlike New_Hampshire.Physics.
        /// </summary>
        public class Physics
        {
            public float spotter_time_to_beat;
            public int unified_track_type;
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
            public float wear_factor;
            public float arcade_brake_oversteer;
            public float arcade_grip;
            public float sim_lite_fuel_factor;
        }
    }

    /// <summary>
    /// Every method passes its input back unchanged. The casts only check the type, throwing
    /// InvalidCastException for another track's objects, and a null input comes back as null.
    /// </summary>
    public class North_CarolinaCupTweaker : ID2DTrackDataTweaker
    {
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s) { return s; }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s) { return s; }
        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            North_Carolina.AI t = (North_Carolina.AI)o;
            return t;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            North_Carolina.Physics t = (North_Carolina.Physics)o;
            return t;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st) { return st; }
    }

    /// <summary>
    /// Identical pass-through to the Cup tweaker, so trucks here use the base setups, AI, physics
    /// and skill ranges as built.
    /// </summary>
    public class North_CarolinaTruckTweaker : ID2DTrackDataTweaker
    {
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s) { return s; }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s) { return s; }
        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            North_Carolina.AI t = (North_Carolina.AI)o;
            return t;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            North_Carolina.Physics t = (North_Carolina.Physics)o;
            return t;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st) { return st; }
    }

    /// <summary>
    /// Also a pure pass-through, so no league here differs from the base data.
    /// </summary>
    public class North_CarolinaXfinityTweaker : ID2DTrackDataTweaker
    {
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s) { return s; }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s) { return s; }
        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            North_Carolina.AI t = (North_Carolina.AI)o;
            return t;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            North_Carolina.Physics t = (North_Carolina.Physics)o;
            return t;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st) { return st; }
    }
}
