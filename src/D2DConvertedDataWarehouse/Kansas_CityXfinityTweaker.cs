/*
 * Xfinity tweaker for Kansas_City. It sets the player's rear_end_ratio, recomputes the two AI
 * power values and lowers sim_lite_fuel_factor, and passes the AI setup and skill table through.
 */
namespace D2DConvertedDataWarehouse
{
	public class Kansas_CityXfinityTweaker : ID2DTrackDataTweaker
	{
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup (NHostData.GarageSetup s)
		{
			// The gearbox lines repeat the base values, leaving rear_end_ratio 3.45 to 3.4 as the
			// only net setup change.
			s.gearbox_0= 3 ;
			s.gearbox_1= 2 ;
			s.gearbox_2= 1.4f ;
			s.gearbox_3= 1 ;
			s.gearbox_4= 0.6f ;
			s.gearbox_5= 0.2f ;
			s.gearbox_6= 0.5f ;
			s.rear_end_ratio= 3.4f ;
			return s;
		}
		
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup (NHostData.GarageSetup s)
		{
			return s;
		}
		
		object ID2DTrackDataTweaker.TweakAI (object o)
		{
			var ai = (Kansas_City.AI)o;
			// Same as the Truck tweaker except the start-power argument is 0.97 instead of 0.96.
			ai.power_fade_interval= 8*PowerHelper.GetPowerFadeMultiplier(2) ;
			ai.start_power_factor= 0.92f*PowerHelper.GetPowerMultiplier(0.97f) ;
			return ai;
		}
		
		object ID2DTrackDataTweaker.TweakPhysics (object o)
		{
			var physics = (Kansas_City.Physics)o;
			// The base is 1.25, and the Truck tweaker uses 1.143617.
			physics.sim_lite_fuel_factor= 1.08871f ;
			return physics;
		}
		
		SkillTable ID2DTrackDataTweaker.TweakSkillTable (Skill s, SkillTable st)
		{
			return st;
		}
	}
}
