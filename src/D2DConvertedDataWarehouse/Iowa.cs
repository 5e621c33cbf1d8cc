/*
 * Supplies fixed data for one oval track: a player garage setup, an AI garage setup, an AI
 * parameter object, a physics parameter object, and a min–max skill band for each difficulty. Each
 * getter builds a new object from literal values. A caller can therefore pass it to the league
 * tweaker chosen by GetTweaker, which may overwrite fields without affecting later results. The AI
 * and Physics objects leave the class typed as object, and the Iowa tweakers cast them back to
 * Iowa.AI and Iowa.Physics, so they only pair with this track's tweakers.
 */
namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// Every member is an explicit interface implementation, so it can only be reached through an
	/// ID2DConvertedTrackData reference, not through a variable typed Iowa.
	/// </summary>
	class Iowa : ID2DConvertedTrackData
	{
		NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup ()
		{
			return MakePlayerSetup();
		}
		
		NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup ()
		{
			return MakeAISetup();
		}
		
		/// <summary>
		/// Returns a new Iowa.AI typed as object. Each Iowa tweaker's TweakAI casts it back and
		/// throws InvalidCastException for any other type.
		/// </summary>
		object ID2DConvertedTrackData.GetAITrackInfo ()
		{
			return MakeAI();
		}
		object ID2DConvertedTrackData.GetPhysicsTrackInfo ()
		{
			return MakePhysics();
		}
		
		
		
		/// <summary>
		/// Maps each of the three league types to a new instance of its own Iowa tweaker. Any other
		/// LeagueType value yields null, so callers must check before calling Tweak methods on the
		/// result.
		/// </summary>
		ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker (DORNEMEX.LeagueType lt)
		{
			switch (lt)
			{
				 case DORNEMEX.LeagueType.CUP:
				 return new IowaCupTweaker();
				
				 case DORNEMEX.LeagueType.XFINITY:
				 return new IowaXfinityTweaker();
				
				 case DORNEMEX.LeagueType.TRUCK:
				 return new IowaTruckTweaker();
				
				default:
					return null;
			}
		}
		
		/// <summary>
		/// The bands overlap: Easy ends at 0.900 while Medium starts at 0.8815, and Medium ends at
		/// 0.955 while Hard starts at 0.951. Hard ends at exactly 1. A Skill value outside these
		/// three cases returns null.
		/// </summary>
		SkillTable ID2DConvertedTrackData.GetSkillTable (Skill s)
		{
			switch (s)
			{
				 case Skill.Easy:
				 return SkillTable.MakeMinMax(0.802f, 0.900f);
				
				case Skill.Medium:
				 return SkillTable.MakeMinMax(0.8815f, 0.955f);
				
				case Skill.Hard:
				 return SkillTable.MakeMinMax(0.951f, 1f);
				
				default:
					return null;
			}
		}
		/// <summary>
		/// Holds the AI tuning values for this track. Its set of fields differs from
		/// Kansas_City.AI, so AI objects from different tracks cannot be swapped.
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
		/// Sets every AI field from a literal, in alphabetical order. A field added to AI without a
		/// line here keeps its default of 0 or false.
		/// </summary>
		private static AI MakeAI ()
		{
var ai = new AI();
			 ai.arc_max_excess= 10 ;
			 ai.bump_force= 1100 ;
			 ai.crash_aftershock= 10 ;
			 ai.crash_force= 7000 ;
			 ai.curvature_skill_f= 1 ;
			 ai.dnf_factor= 1 ;
			 ai.fastlane_caution= 1.5f ;
			 ai.force_lane1_entry= 10 ;
			 ai.force_lane1_exit= -15 ;
			 // The Truck tweaker replaces this value with 1.143677; the Cup and Xfinity tweakers
			 // keep it.
			 ai.fuel_per_lap= 0.795128f ;
			 ai.harakiri_pit_area= 0.7f ;
			 ai.max_curvature= 0.011f ;
			 ai.merge_dt= 3 ;
			 ai.merge_t= 7 ;
			 ai.no_shoulder= true ;
			 ai.pit_offset1= 2.5f ;
			 ai.pit_speed= 40 ;
			 ai.pitlane_cnt1= 2 ;
			 // A base of 10 scaled by PowerHelper's fade multiplier for argument 1. The Truck and
			 // Xfinity tweakers recompute it with arguments 2 and 1.5.
			 ai.power_fade_interval= 10*PowerHelper.GetPowerFadeMultiplier(1) ;
			 ai.sandbag= 10 ;
			 ai.smooth_endpits_cnt1= 5 ;
			 // 0.9 times the power multiplier for 1.04. The Truck and Xfinity tweakers keep the
			 // 0.9 but pass 0.96 and 0.93, and the Cup tweaker leaves it unchanged.
			 ai.start_power_factor= 0.9f*PowerHelper.GetPowerMultiplier(1.04f) ;
			 ai.tirewear_25_lap= 104 ;
			 ai.tirewear_25_speed= 0.945f ;
			 ai.track_reentry_factor= 1.3f ;
			 ai.yellow_factor= 1 ;
			 ai.yellow_speed= 75 ;
			 ai.ym_init_lon= 300 ;
			 ai.ym_magic= 980 ;
			return ai ;
		}
		
		/// <summary>
		/// Holds the physics values for this track. The only field an Iowa tweaker changes is
		/// sim_lite_fuel_factor, which the Truck tweaker sets to 1.09.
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
		/// Sets every Physics field from literals and returns a new instance on each call.
		/// </summary>
		private static Physics MakePhysics ()
		{
var physics = new Physics();
			 physics.spotter_time_to_beat= 23.5f ;
			 physics.unified_track_type= 2 ;
			 physics.arcade_brake_oversteer= 0.99f ;
			 physics.arcade_grip= 0.4f ;
			 physics.arcade_lite_fuel_factor= 1.3f ;
			 physics.arcade_off_sludge= 10 ;
			 physics.arcade_off_throttle= 0.95f ;
			 physics.arcade_on_throttle= 0.5f ;
			 physics.arcade_power= 0.85f ;
			 physics.arcade_sludge= 2 ;
			 physics.compound_l= 0.76f ;
			 physics.compound_r= 0.9f ;
			 physics.fspoiler= 0.4f ;
			 physics.grip_factor= 1 ;
			 physics.is_oval= true ;
			 physics.restrictor_plate= false ;
			 physics.rspoiler= 0.4f ;
			 physics.sim_lite_fuel_factor= 1.24f ;
			 physics.sim_lite_grip= 1.15f ;
			 physics.tire_stagger= 3 ;
			 physics.wear_factor= 1 ;
			return physics ;
		}
		
		/// <summary>
		/// Builds the player's default setup, which league tweakers partly overwrite. Truck sets
		/// front.spoiler to 0.2 and rear_end_ratio to 4. Xfinity sets rear_end_ratio to 4 and trim
		/// to 0.2. Both also rewrite gearbox_0 through gearbox_6 with the values assigned here.
		/// </summary>
		static NHostData.GarageSetup MakePlayerSetup()
		{
var _playerSetup = new NHostData.GarageSetup();
			 _playerSetup.front.swaybar= 0.6752603f ;
			 _playerSetup.front.toe= 0.525f ;
			 _playerSetup.front.height= 0 ;
			 _playerSetup.front.spoiler= 0.4f ;
			 _playerSetup.rear.swaybar= 0.25f ;
			 _playerSetup.rear.toe= 0.5f ;
			 _playerSetup.rear.height= 0 ;
			 _playerSetup.rear.spoiler= 1 ;
			 _playerSetup.wheel_lf.spring= 0.75f ;
			 _playerSetup.wheel_lf.bump= 0.6f ;
			 _playerSetup.wheel_lf.rebound= 0.417f ;
			 _playerSetup.wheel_lf.camber= 0.75f ;
			 _playerSetup.wheel_lf.tire_pressure= 28 ;
			 _playerSetup.wheel_rf.spring= 0.4f ;
			 _playerSetup.wheel_rf.bump= 0.6f ;
			 _playerSetup.wheel_rf.rebound= 0.417f ;
			 _playerSetup.wheel_rf.camber= 0.25f ;
			 _playerSetup.wheel_rf.tire_pressure= 30 ;
			 _playerSetup.wheel_lr.spring= 0.4f ;
			 _playerSetup.wheel_lr.bump= 0.6f ;
			 _playerSetup.wheel_lr.rebound= 0.3f ;
			 _playerSetup.wheel_lr.camber= 0.5f ;
			 _playerSetup.wheel_lr.tire_pressure= 26 ;
			 _playerSetup.wheel_rr.spring= 0.7f ;
			 _playerSetup.wheel_rr.bump= 0.6f ;
			 _playerSetup.wheel_rr.rebound= 0.3f ;
			 _playerSetup.wheel_rr.camber= 0.333333f ;
			 _playerSetup.wheel_rr.tire_pressure= 28 ;
			 _playerSetup.wheel_lock= 0.25f ;
			 _playerSetup.brake_bias= 0.7f ;
			 _playerSetup.gearbox_0= 3 ;
			 _playerSetup.gearbox_1= 2.2f ;
			 _playerSetup.gearbox_2= 1.6f ;
			 _playerSetup.gearbox_3= 1 ;
			 _playerSetup.gearbox_4= 0.6f ;
			 _playerSetup.gearbox_5= 0.2f ;
			 _playerSetup.gearbox_6= 0.5f ;
			 _playerSetup.rear_end_ratio= 4.5f ;
			 _playerSetup.wedge= 0.5f ;
			 _playerSetup.left_weight= 0.542f ;
			 _playerSetup.nose_weight= 0.52f ;
			 _playerSetup.fuel_level= 22 ;
			 _playerSetup.trim= 0.175f ;
			 _playerSetup.trackbar_l= 0 ;
			 _playerSetup.trackbar_r= 3 ;
			 _playerSetup.tilt= 0 ;
			 _playerSetup.reserved0= 0 ;
			 _playerSetup.reserved1= 0 ;
			 _playerSetup.qualify_time= 0 ;
			return _playerSetup ;
		}
		
		/// <summary>
		/// Builds the AI cars' setup. No Iowa tweaker changes it, so all three leagues use these
		/// values. Compared with the player setup, it has lower swaybar values, different damping
		/// and tire pressures, trim and trackbar_r at 0, and rear_end_ratio 4.2 instead of 4.5.
		/// </summary>
		static NHostData.GarageSetup MakeAISetup()
		{
var _aiSetup = new NHostData.GarageSetup();
			 _aiSetup.front.swaybar= 0.316406f ;
			 _aiSetup.front.toe= 0.525f ;
			 _aiSetup.front.height= 0 ;
			 _aiSetup.front.spoiler= 0.3f ;
			 _aiSetup.rear.swaybar= 0.0625f ;
			 _aiSetup.rear.toe= 0.5f ;
			 _aiSetup.rear.height= 0 ;
			 _aiSetup.rear.spoiler= 1 ;
			 _aiSetup.wheel_lf.spring= 0.75f ;
			 _aiSetup.wheel_lf.bump= 0.217949f ;
			 _aiSetup.wheel_lf.rebound= 0.24359f ;
			 _aiSetup.wheel_lf.camber= 0.615f ;
			 _aiSetup.wheel_lf.tire_pressure= 29 ;
			 _aiSetup.wheel_rf.spring= 0.9f ;
			 _aiSetup.wheel_rf.bump= 0.371795f ;
			 _aiSetup.wheel_rf.rebound= 0.423077f ;
			 _aiSetup.wheel_rf.camber= 0.345f ;
			 _aiSetup.wheel_rf.tire_pressure= 30 ;
			 _aiSetup.wheel_lr.spring= 0.325f ;
			 _aiSetup.wheel_lr.bump= 0.166667f ;
			 _aiSetup.wheel_lr.rebound= 0.192308f ;
			 _aiSetup.wheel_lr.camber= 0.7f ;
			 _aiSetup.wheel_lr.tire_pressure= 27 ;
			 _aiSetup.wheel_rr.spring= 0.4f ;
			 _aiSetup.wheel_rr.bump= 0.166667f ;
			 _aiSetup.wheel_rr.rebound= 0.192308f ;
			 _aiSetup.wheel_rr.camber= 0.3f ;
			 _aiSetup.wheel_rr.tire_pressure= 28 ;
			 _aiSetup.wheel_lock= 0.610865f ;
			 _aiSetup.brake_bias= 0.6f ;
			 _aiSetup.gearbox_0= 3 ;
			 _aiSetup.gearbox_1= 2.2f ;
			 _aiSetup.gearbox_2= 1.6f ;
			 _aiSetup.gearbox_3= 1 ;
			 _aiSetup.gearbox_4= 0.6f ;
			 _aiSetup.gearbox_5= 0.2f ;
			 _aiSetup.gearbox_6= 0.5f ;
			 _aiSetup.rear_end_ratio= 4.2f ;
			 _aiSetup.wedge= 0.465f ;
			 _aiSetup.left_weight= 0.542f ;
			 _aiSetup.nose_weight= 0.503f ;
			 _aiSetup.fuel_level= 22 ;
			 _aiSetup.trim= 0 ;
			 _aiSetup.trackbar_l= 0 ;
			 _aiSetup.trackbar_r= 0 ;
			 _aiSetup.tilt= 0 ;
			 _aiSetup.reserved0= 0 ;
			 _aiSetup.reserved1= 0 ;
			 _aiSetup.qualify_time= 0 ;
			return _aiSetup ;
		}
	}
}
