/*
 * Supplies fixed tuning data for one oval through ID2DConvertedTrackData: player and AI garage
 * setups, an AI parameter object, a physics parameter object, per-skill ranges and one tweaker per
 * league. Each getter calls a static Make method that builds a new object on every call, so
 * nothing is shared between calls. The AI and physics data go out typed as object, and each league
 * tweaker casts them back to New_Hampshire.AI or New_Hampshire.Physics before editing or passing
 * them on. All three tweakers replace the same two AI power values, and Truck and Xfinity also
 * change a setup or physics value.
 */
using NHostData;

namespace D2DConvertedDataWarehouse
{
    /// <summary>
    /// No access modifier makes this top-level class internal, and its members are explicit
    /// interface implementations, so its data can only be reached through an ID2DConvertedTrackData
    /// reference.
    /// </summary>
    class New_Hampshire : ID2DConvertedTrackData
    {
        /// <summary>
        /// Sets every one of the 26 AI fields. power_fade_interval and start_power_factor multiply
        /// a constant by a PowerHelper result, so they are computed on each call rather than fixed.
        /// </summary>
        static AI MakeAI()
        {
            return new AI
            {
                bump_aftershock = 2f,
                bump_force = 3000f,
                crash_aftershock = 11f,
                crash_force = 7000f,
                curvature_skill_f = 1f,
                dnf_factor = 1f,
                exitlane_caution = 0.23f,
                fastlane_caution = 2f,
                fuel_per_lap = 1.15f,
                merge_dt = 3f,
                merge_t = 7f,
                no_shoulder = true,
                pes_force_ontrack_dist = 200f,
                pit_offset1 = 1.5f,
                pit_speed = 45f,
                pitentry_smoothing = 5f,
                pitlane_cnt1 = 2f,
                power_fade_interval = 1f * PowerHelper.GetPowerFadeMultiplier(1f),
                sandbag = 10f,
                start_power_factor = 0.96f * PowerHelper.GetPowerMultiplier(1.04f),
                tirewear_25_lap = 105f,
                tirewear_25_speed = 0.95f,
                track_reentry_factor = 1.4f,
                yellow_factor = 1f,
                yellow_speed = 75f,
                ym_magic = 1450f,
            };
        }

        /// <summary>
        /// Builds the AI car's setup one statement at a time. Compared with MakePlayerSetup, the AI
        /// gets wheel_lock 0.610865 instead of 0.285714 and trim 0 instead of 0.2, while
        /// brake_bias, rear_end_ratio and fuel_level are the same.
        /// </summary>
        static GarageSetup MakeAISetup()
        {
            // Any GarageSetup member not assigned below keeps whatever value the constructor gives
            // it.
            GarageSetup B; B = new GarageSetup();
            B.front.swaybar = 0.316406f;
            B.front.toe = 0.525f;
            B.front.height = 0f;
            B.front.spoiler = 0.5f;
            B.rear.swaybar = 0.1296f;
            B.rear.toe = 0.6f;
            B.rear.height = 0f;
            B.rear.spoiler = 1f;
            B.wheel_lf.spring = 0.55f;
            B.wheel_lf.bump = 0.461538f;
            B.wheel_lf.rebound = 0.51282f;
            B.wheel_lf.camber = 0.675f;
            B.wheel_lf.tire_pressure = 27f;
            B.wheel_rf.spring = 0.7f;
            B.wheel_rf.bump = 0.564103f;
            B.wheel_rf.rebound = 0.589744f;
            B.wheel_rf.camber = 0.3f;
            B.wheel_rf.tire_pressure = 30f;
            B.wheel_lr.spring = 0.35f;
            B.wheel_lr.bump = 0.141026f;
            B.wheel_lr.rebound = 0.141026f;
            B.wheel_lr.camber = 0.233333f;
            B.wheel_lr.tire_pressure = 27.25f;
            B.wheel_rr.spring = 0.375f;
            B.wheel_rr.bump = 0.166667f;
            B.wheel_rr.rebound = 0.166667f;
            B.wheel_rr.camber = 0.166667f;
            B.wheel_rr.tire_pressure = 29.5f;
            B.wheel_lock = 0.610865f;
            B.brake_bias = 0.75f;
            B.gearbox_0 = 3.5f;
            B.gearbox_1 = 2.7f;
            B.gearbox_2 = 1.65f;
            B.gearbox_3 = 1f;
            B.gearbox_4 = 1f;
            B.gearbox_5 = 0.75f;
            B.gearbox_6 = 0.5f;
            B.rear_end_ratio = 4.22f;
            B.wedge = 0.463f;
            B.left_weight = 0.542f;
            B.nose_weight = 0.502f;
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
        /// Sets all 21 physics fields. is_oval and restrictor_plate are the only bools, and
        /// unified_track_type is the only int (2 here).
        /// </summary>
        static Physics MakePhysics()
        {
             return new Physics
            {
                spotter_time_to_beat = 30.2f,
                unified_track_type = 2,
                arcade_brake_oversteer = 0.9f,
                arcade_grip = 0.15f,
                arcade_lite_fuel_factor = 1.5f,
                arcade_off_sludge = 10f,
                arcade_off_throttle = 0.95f,
                arcade_on_throttle = 0.5f,
                arcade_power = 1f,
                arcade_sludge = 2f,
                compound_l = 0.8f,
                compound_r = 1.1f,
                fspoiler = 0.4f,
                grip_factor = 1f,
                is_oval = true,
                restrictor_plate = false,
                rspoiler = 0.4f,
                tire_stagger = 1f,
                wear_factor = 1f,
                sim_lite_fuel_factor = 1.27f,		
                sim_lite_lateral_grip = 1.2f,
            };
        }

        /// <summary>
        /// The nested braces for front, rear and the four wheels assign into members that already
        /// exist on the new GarageSetup rather than creating new ones. If those members are
        /// reference types left null by the constructor, this initializer throws
        /// NullReferenceException.
        /// </summary>
        static GarageSetup MakePlayerSetup()
        {
			return new GarageSetup
            {
				front = 
				{
					swaybar = 1.0f,
					toe = 0.525f,
					height = 0.0f,
					spoiler = 0.5f
				},
				rear = 
				{
					swaybar = 0.0f,
					toe = 0.6f,
					height = 0.0f,
					spoiler = 1f
				},
				wheel_lf = 
				{
					spring = 0.75f,
					bump = 0.6f,
					rebound = 0.6f,
					camber = 0.63f,
					tire_pressure = 20f                    
				},
				wheel_rf = 
				{
					spring = 0.4f,
					bump = 0.6f,
					rebound = 0.6f,
					camber = 0.33f,
					tire_pressure = 25f
				},
				wheel_lr = 
				{
					spring = 0.4f,
					bump = 0.6f,
					rebound = 0.3f,
					camber = 0.5f,
					tire_pressure = 20f
				},
				wheel_rr = 
				{
					spring = 0.7f,
					bump = 0.6f,
					rebound = 0.3f,
					camber = 0.3333f,
					tire_pressure = 25f
				},
				wheel_lock = 0.285714f,
				brake_bias = 0.75f,
				gearbox_0 = 3.5f,
				gearbox_1 = 2.7f,
				gearbox_2 = 1.75f,
				gearbox_3 = 1f,
				gearbox_4 = 1f,
				gearbox_5 =  0.75f,
				gearbox_6 =  0.5f,
				rear_end_ratio = 4.22f,
				wedge = 0.5f,
				left_weight = 0.542f,
				nose_weight = 0.501f,
				fuel_level = 22f,
                trim = 0.2f,
				trackbar_l = 0f,
				trackbar_r = 5f,
				tilt = 0f,
				reserved0 = 0f,
				reserved1 = 0f,
				qualify_time = 0f
            };
        }

        /// <summary>
        /// Each getter forwards to a static builder, so every call returns a newly built object.
        /// Edits a tweaker makes to one AI or Physics result therefore never reach the next call.
        /// </summary>
        NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup() { return MakePlayerSetup(); }
        NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup() { return MakeAISetup(); }
        object ID2DConvertedTrackData.GetAITrackInfo() { return MakeAI(); }
        object ID2DConvertedTrackData.GetPhysicsTrackInfo() { return MakePhysics(); }
        /// <summary>
        /// Picks the tweaker by league. Any LeagueType other than CUP, XFINITY or TRUCK falls out
        /// of the switch and gets null, so a caller must check for null before calling Tweak
        /// methods.
        /// </summary>
        ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
        {
            switch (lt)
            {
                case DORNEMEX.LeagueType.CUP:        return new D2DConvertedDataWarehouse.New_HampshireCupTweaker();
                case DORNEMEX.LeagueType.XFINITY:    return new D2DConvertedDataWarehouse.New_HampshireXfinityTweaker();
                case DORNEMEX.LeagueType.TRUCK:      return new D2DConvertedDataWarehouse.New_HampshireTruckTweaker();
            }
            return null;
        }
        /// <summary>
        /// Ranges rise with difficulty and overlap. Easy tops out at 0.920 while Medium starts at
        /// 0.8915, an overlap of 0.0285, and Medium's 0.965 top is 0.014 above Hard's 0.951 start.
        /// Any other Skill value returns null.
        /// </summary>
        SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
        {
            switch(s)
            {
                case Skill.Easy: return SkillTable.MakeMinMax(0.675f, 0.920f);
                case Skill.Medium: return SkillTable.MakeMinMax(0.8915f, 0.965f);
                case Skill.Hard: return SkillTable.MakeMinMax(0.951f, 1f);
            }
            return null;
        }

           /// <summary>
           /// Public because the tweaker classes outside New_Hampshire cast the object from
           /// GetAITrackInfo back to this type. Its fields are plain public floats plus the
           /// no_shoulder bool, with no range checks.
           /// </summary>
           public class AI
        {
            public float crash_aftershock;
            public float yellow_factor;
            public float crash_force;
            public float yellow_speed;
            public float dnf_factor;
            public float ym_magic;
            public float exitlane_caution;
            public float fastlane_caution;
            public float fuel_per_lap;
            public float merge_dt;
            public float merge_t;
            public bool no_shoulder;
            public float pes_force_ontrack_dist;
            public float pit_offset1;
            public float pit_speed;
            public float pitentry_smoothing;
            public float pitlane_cnt1;
            public float power_fade_interval;
            public float sandbag;
            public float start_power_factor;
            public float tirewear_25_lap;
            public float tirewear_25_speed;
            public float bump_aftershock;
            public float track_reentry_factor;
            public float bump_force;
            public float curvature_skill_f;
        }
        
        /// <summary>
        /// Public for the same cast in TweakPhysics. Its field set differs from
        /// North_Carolina.Physics, for example tire_stagger and sim_lite_lateral_grip exist only
        /// here.
        /// </summary>
        public class Physics
        {
            public float spotter_time_to_beat;
            public int unified_track_type;
            public float sim_lite_lateral_grip;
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
            public float tire_stagger;
            public float wear_factor;	
			public float arcade_brake_oversteer;
			public float arcade_grip;
        }
    }

    /// <summary>
    /// Cup leaves both garage setups, the physics object and the skill table as passed, and only
    /// rewrites two AI values.
    /// </summary>
    public class New_HampshireCupTweaker : ID2DTrackDataTweaker
    {
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s) { return s; }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s) { return s; }
        object ID2DTrackDataTweaker.TweakAI(object o) 
        {
            // The cast throws InvalidCastException for any other type, and a null o passes the
            // cast but fails on the first assignment. Because AI is a class, the edits land on the
            // caller's object and the same reference is returned.
            New_Hampshire.AI t = (New_Hampshire.AI)o;

            // Replaces MakeAI's 1f * GetPowerFadeMultiplier(1f) with 10 *
            // GetPowerFadeMultiplier(2), so both the factor and the argument change.
            t.power_fade_interval = 10 * PowerHelper.GetPowerFadeMultiplier(2);		
            // Keeps MakeAI's 0.96 factor but passes 0.97 instead of 1.04 to GetPowerMultiplier.
            t.start_power_factor = 0.96f * PowerHelper.GetPowerMultiplier(.97f);			
            return t;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o) 
        {
            // The cast only checks the type, and the object comes back unchanged.
            New_Hampshire.Physics ret = (New_Hampshire.Physics)o; 
            return ret;
        }
        /// <summary>
        /// Returning st unchanged means GetSkillTable's ranges apply as they are for this league.
        /// </summary>
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st) { return st; }
    }

    public class New_HampshireTruckTweaker : ID2DTrackDataTweaker
    {
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s) 
        {
            // On a setup from GetPlayerSetup this lowers trim from 0.2 to 0.15. Every other field
            // passes through.
            s.trim = 0.15f;
            return s; 
        }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s) 
        {
            return s; 
        }
        object ID2DTrackDataTweaker.TweakAI(object o) 
        {
            New_Hampshire.AI t = (New_Hampshire.AI)o;
			// Same two formulas as the Cup tweaker: factor 10 with fade argument 2, and 0.96 with
			// power argument 0.97.
			t.power_fade_interval = 10 * PowerHelper.GetPowerFadeMultiplier(2);		
            t.start_power_factor = 0.96f * PowerHelper.GetPowerMultiplier(.97f);			
            return t;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o) 
        {
            New_Hampshire.Physics t = (New_Hampshire.Physics)o;	
            // Lowers sim_lite_fuel_factor from MakePhysics' 1.27 to 1.164936 for this league. All
            // other physics values pass through.
            t.sim_lite_fuel_factor = 1.164936f;
			return t;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st) { return st; }
    }

    public class New_HampshireXfinityTweaker : ID2DTrackDataTweaker
    {
        /// <summary>
        /// The seven gear ratios written here equal those in MakePlayerSetup, so on a setup from
        /// GetPlayerSetup the only net change is rear_end_ratio going from 4.22 to 4.11. On any
        /// other setup the gears are overwritten too.
        /// </summary>
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {
            s.gearbox_0 = 3.5f;
            s.gearbox_1 = 2.7f;
            s.gearbox_2 = 1.75f;
            s.gearbox_3 = 1f;
            s.gearbox_4 = 1f;
            s.gearbox_5 = 0.75f;
            s.gearbox_6 = 0.5f;

            s.rear_end_ratio = 4.11f;
            return s;
        }
        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }
        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            New_Hampshire.AI t = (New_Hampshire.AI)o;

            // Unlike Cup and Truck, this keeps MakeAI's 1f factor and only changes the fade
            // argument from 1 to 2. start_power_factor matches the other two leagues.
            t.power_fade_interval = 1f * PowerHelper.GetPowerFadeMultiplier(2);
            t.start_power_factor = 0.96f * PowerHelper.GetPowerMultiplier(.97f);
            return t;
        }
        object ID2DTrackDataTweaker.TweakPhysics(object o) 
        {
            New_Hampshire.Physics t = (New_Hampshire.Physics)o;
            return t;
        }
        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st) { return st; }
    }
} 
