/*
 * Supplies fixed data for a second oval track, with the same structure as Iowa: garage setups for
 * the player and the AI, an AI parameter object, a physics parameter object and skill bands for
 * each difficulty. Each getter builds a new object, which the league tweaker from GetTweaker may
 * then change. The AI and Physics types belong to this class and have fields of their own, so the
 * Kansas_City tweakers cast to them and cannot take another track's objects.
 */
namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// All members are explicit interface implementations, reachable only through
	/// ID2DConvertedTrackData.
	/// </summary>
	class Kansas_City : ID2DConvertedTrackData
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
		/// Returns a new Kansas_City.AI typed as object. Each Kansas_City tweaker casts it back,
		/// and another track's AI object would throw InvalidCastException there.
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
		/// Creates a new tweaker for Cup, Xfinity or Truck on each call. Any other league type
		/// returns null, which callers must handle.
		/// </summary>
		ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker (DORNEMEX.LeagueType lt)
		{
			switch (lt)
			{
				 case DORNEMEX.LeagueType.CUP:
				 return new Kansas_CityCupTweaker();
				
				 case DORNEMEX.LeagueType.XFINITY:
				 return new Kansas_CityXfinityTweaker();
				
				 case DORNEMEX.LeagueType.TRUCK:
				 return new Kansas_CityTruckTweaker();
				
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Easy spans 0.7925–0.915 and Medium 0.8865–0.96, so they overlap between 0.8865 and
		/// 0.915. Medium and Hard overlap between 0.951 and 0.96. Unknown Skill values return null.
		/// </summary>
		SkillTable ID2DConvertedTrackData.GetSkillTable (Skill s)
		{
			switch (s)
			{
				 case Skill.Easy:
				 return SkillTable.MakeMinMax(0.7925f, 0.915f);
				
				case Skill.Medium:
				 return SkillTable.MakeMinMax(0.8865f, 0.96f);
				
				case Skill.Hard:
				 return SkillTable.MakeMinMax(0.951f, 1f);
				
				default:
					return null;
			}
		}
		/// <summary>
		/// Unlike Iowa.AI, this type has exitlane_caution, fastlane_speedtaper_t, submit_thresh and
		/// an int traction_control, and lacks fields such as crash_force and bump_force.
		/// </summary>
		public class AI
		{
			public float ym_init_lon;
			public float exitlane_caution;
			public float ym_magic;
			public float fastlane_caution;
			public float fastlane_speedtaper_t;
			public float fuel_per_lap;
			public float merge_dt;
			public float merge_t;
			public float pit_offset1;
			public float pit_speed;
			public float pitlane_cnt1;
			public float power_fade_interval;
			public float sandbag;
			public float start_power_factor;
			public float submit_thresh;
			public float tirewear_25_lap;
			public float tirewear_25_speed;
			public float track_reentry_factor;
			public int traction_control;
			public float yellow_factor;
			public float crash_aftershock;
			public float yellow_speed;
			public float dnf_factor;
		}
		
		/// <summary>
		/// Assigns all 23 AI fields alphabetically from literals. A field added to the class
		/// without a line here stays at its default.
		/// </summary>
		private static AI MakeAI ()
		{
var ai = new AI();
			 ai.crash_aftershock= 11 ;
			 ai.dnf_factor= 1 ;
			 ai.exitlane_caution= 0.36f ;
			 ai.fastlane_caution= 0.7f ;
			 ai.fastlane_speedtaper_t= 5 ;
			 // The Truck tweaker raises this to 1.725177; the Cup and Xfinity tweakers keep it.
			 ai.fuel_per_lap= 1.349472f ;
			 ai.merge_dt= 3 ;
			 ai.merge_t= 7 ;
			 ai.pit_offset1= 1.48f ;
			 ai.pit_speed= 45 ;
			 ai.pitlane_cnt1= 2 ;
			 // The base scale here is 8, not Iowa's 10. The Cup tweaker switches to 10 with
			 // argument 2, and Truck and Xfinity keep 8 with argument 2.
			 ai.power_fade_interval= 8*PowerHelper.GetPowerFadeMultiplier(1) ;
			 ai.sandbag= 10 ;
			 // The base is 0.96 × multiplier(1.04). Cup uses 0.93 × multiplier(0.97), Truck 0.92 ×
			 // multiplier(0.96) and Xfinity 0.92 × multiplier(0.97).
			 ai.start_power_factor= 0.96f*PowerHelper.GetPowerMultiplier(1.04f) ;
			 ai.submit_thresh= 67 ;
			 ai.tirewear_25_lap= 64 ;
			 ai.tirewear_25_speed= 0.935f ;
			 ai.track_reentry_factor= 1.3f ;
			 ai.traction_control= 0 ;
			 ai.yellow_factor= 1 ;
			 ai.yellow_speed= 75 ;
			 ai.ym_init_lon= 700 ;
			 ai.ym_magic= 1900 ;
			return ai ;
		}
		
		/// <summary>
		/// This track's physics type has arcade_lite_grip and arcade_oversteer_bias but not Iowa's
		/// arcade_brake_oversteer.
		/// </summary>
		public class Physics
		{
			public float spotter_time_to_beat;
			public int unified_track_type;
			public float arcade_lite_grip;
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
			public float sim_lite_fuel_factor;
			public float sim_lite_grip;
			public float tire_stagger;
			public float wear_factor;
			public float arcade_grip;
			public float arcade_lite_fuel_factor;
		}
		
		/// <summary>
		/// Sets all 22 Physics fields. Truck and Xfinity later replace sim_lite_fuel_factor 1.25
		/// with 1.143617 and 1.08871.
		/// </summary>
		private static Physics MakePhysics ()
		{
var physics = new Physics();
			 physics.spotter_time_to_beat= 50 ;
			 physics.unified_track_type= 3 ;
			 physics.arcade_grip= 0.2f ;
			 physics.arcade_lite_fuel_factor= 1.11f ;
			 physics.arcade_lite_grip= 1.25f ;
			 physics.arcade_off_sludge= 2 ;
			 physics.arcade_off_throttle= 0.88f ;
			 physics.arcade_on_throttle= 0.2f ;
			 physics.arcade_oversteer_bias= -0.3f ;
			 physics.arcade_power= 1.1f ;
			 physics.arcade_sludge= 3 ;
			 physics.compound_l= 0.8f ;
			 physics.compound_r= 1.1f ;
			 physics.fspoiler= 0.7f ;
			 physics.grip_factor= 1 ;
			 physics.is_oval= true ;
			 physics.restrictor_plate= false ;
			 physics.rspoiler= 0.7f ;
			 physics.sim_lite_fuel_factor= 1.25f ;
			 physics.sim_lite_grip= 1.15f ;
			 physics.tire_stagger= 0.75f ;
			 physics.wear_factor= 1 ;
			return physics ;
		}
		
		/// <summary>
		/// Builds the player's default setup. The Cup tweaker lowers front.spoiler from 0.45 to
		/// 0.35. Truck sets front.spoiler to 0.2, front.swaybar from 0.316 to 0.435 and
		/// rear_end_ratio to 3.4. Xfinity sets only rear_end_ratio to 3.4, because its gearbox
		/// values match the ones here.
		/// </summary>
		static NHostData.GarageSetup MakePlayerSetup()
		{
var _playerSetup = new NHostData.GarageSetup();
			 _playerSetup.front.swaybar= 0.316f ;
			 _playerSetup.front.toe= 0.5f ;
			 _playerSetup.front.height= 0 ;
			 _playerSetup.front.spoiler= 0.45f ;
			 _playerSetup.rear.swaybar= 0 ;
			 _playerSetup.rear.toe= 0.5f ;
			 _playerSetup.rear.height= 0 ;
			 _playerSetup.rear.spoiler= 1 ;
			 _playerSetup.wheel_lf.spring= 0.625f ;
			 _playerSetup.wheel_lf.bump= 0.583f ;
			 _playerSetup.wheel_lf.rebound= 0.417f ;
			 _playerSetup.wheel_lf.camber= 0.575f ;
			 _playerSetup.wheel_lf.tire_pressure= 25 ;
			 _playerSetup.wheel_rf.spring= 0.6f ;
			 _playerSetup.wheel_rf.bump= 0.583f ;
			 _playerSetup.wheel_rf.rebound= 0.417f ;
			 _playerSetup.wheel_rf.camber= 0.375f ;
			 _playerSetup.wheel_rf.tire_pressure= 32 ;
			 _playerSetup.wheel_lr.spring= 0.625f ;
			 _playerSetup.wheel_lr.bump= 0.583f ;
			 _playerSetup.wheel_lr.rebound= 0.417f ;
			 _playerSetup.wheel_lr.camber= 0.633333f ;
			 _playerSetup.wheel_lr.tire_pressure= 27.5f ;
			 _playerSetup.wheel_rr.spring= 0.7f ;
			 _playerSetup.wheel_rr.bump= 0.583f ;
			 _playerSetup.wheel_rr.rebound= 0.417f ;
			 _playerSetup.wheel_rr.camber= 0.3f ;
			 _playerSetup.wheel_rr.tire_pressure= 30 ;
			 _playerSetup.wheel_lock= 0.285714f ;
			 _playerSetup.brake_bias= 0.68f ;
			 _playerSetup.gearbox_0= 3 ;
			 _playerSetup.gearbox_1= 2 ;
			 _playerSetup.gearbox_2= 1.4f ;
			 _playerSetup.gearbox_3= 1 ;
			 _playerSetup.gearbox_4= 0.6f ;
			 _playerSetup.gearbox_5= 0.2f ;
			 _playerSetup.gearbox_6= 0.5f ;
			 _playerSetup.rear_end_ratio= 3.45f ;
			 _playerSetup.wedge= 0.5f ;
			 _playerSetup.left_weight= 0.542f ;
			 _playerSetup.nose_weight= 0.507f ;
			 _playerSetup.fuel_level= 22 ;
			 _playerSetup.trim= 0.125f ;
			 _playerSetup.trackbar_l= 0 ;
			 _playerSetup.trackbar_r= 3 ;
			 _playerSetup.tilt= 0 ;
			 _playerSetup.reserved0= 0 ;
			 _playerSetup.reserved1= 0 ;
			 _playerSetup.qualify_time= 0 ;
			return _playerSetup ;
		}
		
		/// <summary>
		/// Builds the AI setup, which every Kansas_City tweaker returns unchanged. It shares the
		/// player's gearbox, rear_end_ratio 3.45 and trim 0.125, but uses brake_bias 0.82 instead
		/// of 0.68 and trackbar_r 0 instead of 3.
		/// </summary>
		static NHostData.GarageSetup MakeAISetup()
		{
var _aiSetup = new NHostData.GarageSetup();
			 _aiSetup.front.swaybar= 0.586182f ;
			 _aiSetup.front.toe= 0.5125f ;
			 _aiSetup.front.height= 0 ;
			 _aiSetup.front.spoiler= 0.45f ;
			 _aiSetup.rear.swaybar= 0.091506f ;
			 _aiSetup.rear.toe= 0.5f ;
			 _aiSetup.rear.height= 0 ;
			 _aiSetup.rear.spoiler= 1 ;
			 _aiSetup.wheel_lf.spring= 0.575f ;
			 _aiSetup.wheel_lf.bump= 0.320513f ;
			 _aiSetup.wheel_lf.rebound= 0.346154f ;
			 _aiSetup.wheel_lf.camber= 0.65f ;
			 _aiSetup.wheel_lf.tire_pressure= 25.25f ;
			 _aiSetup.wheel_rf.spring= 0.9f ;
			 _aiSetup.wheel_rf.bump= 0.410256f ;
			 _aiSetup.wheel_rf.rebound= 0.448718f ;
			 _aiSetup.wheel_rf.camber= 0.34f ;
			 _aiSetup.wheel_rf.tire_pressure= 30.25f ;
			 _aiSetup.wheel_lr.spring= 0.525f ;
			 _aiSetup.wheel_lr.bump= 0.179487f ;
			 _aiSetup.wheel_lr.rebound= 0.205128f ;
			 _aiSetup.wheel_lr.camber= 0.633333f ;
			 _aiSetup.wheel_lr.tire_pressure= 26.25f ;
			 _aiSetup.wheel_rr.spring= 0.7f ;
			 _aiSetup.wheel_rr.bump= 0.179487f ;
			 _aiSetup.wheel_rr.rebound= 0.217949f ;
			 _aiSetup.wheel_rr.camber= 0.3f ;
			 _aiSetup.wheel_rr.tire_pressure= 29.75f ;
			 _aiSetup.wheel_lock= 0.610865f ;
			 _aiSetup.brake_bias= 0.82f ;
			 _aiSetup.gearbox_0= 3 ;
			 _aiSetup.gearbox_1= 2 ;
			 _aiSetup.gearbox_2= 1.4f ;
			 _aiSetup.gearbox_3= 1 ;
			 _aiSetup.gearbox_4= 0.6f ;
			 _aiSetup.gearbox_5= 0.2f ;
			 _aiSetup.gearbox_6= 0.5f ;
			 _aiSetup.rear_end_ratio= 3.45f ;
			 _aiSetup.wedge= 0.475f ;
			 _aiSetup.left_weight= 0.542f ;
			 _aiSetup.nose_weight= 0.507f ;
			 _aiSetup.fuel_level= 22 ;
			 _aiSetup.trim= 0.125f ;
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
