/*
 * Truck tweaker for Iowa. It adjusts the player setup, AI fuel and power values and one physics
 * fuel factor, and passes the AI setup and skill table through. Each method returns its argument
 * so the caller receives the edited values.
 */
namespace D2DConvertedDataWarehouse
{
	public class IowaTruckTweaker : ID2DTrackDataTweaker
	{
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup (NHostData.GarageSetup s)
		{
			// The net change to the player setup is front.spoiler from 0.4 to 0.2 and
			// rear_end_ratio from 4.5 to 4. The gearbox lines repeat Iowa's base values.
			s.front.spoiler= 0.2f ;
			s.gearbox_0= 3 ;
			s.gearbox_1= 2.2f ;
			s.gearbox_2= 1.6f ;
			s.gearbox_3= 1 ;
			s.gearbox_4= 0.6f ;
			s.gearbox_5= 0.2f ;
			s.gearbox_6= 0.5f ;
			s.rear_end_ratio= 4 ;
			return s;
		}
		
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup (NHostData.GarageSetup s)
		{
			return s;
		}
		
		object ID2DTrackDataTweaker.TweakAI (object o)
		{
			var ai = (Iowa.AI)o;
			// This raises the base 0.795128 to 1.143677. Null input throws NullReferenceException
			// here, because the cast lets null through.
			ai.fuel_per_lap= 1.143677f ;
			ai.power_fade_interval= 10*PowerHelper.GetPowerFadeMultiplier(2) ;
			ai.start_power_factor= 0.9f*PowerHelper.GetPowerMultiplier(0.96f) ;
			return ai;
		}
		
		object ID2DTrackDataTweaker.TweakPhysics (object o)
		{
			var physics = (Iowa.Physics)o;
			physics.sim_lite_fuel_factor= 1.09f ;
			return physics;
		}
		
		SkillTable ID2DTrackDataTweaker.TweakSkillTable (Skill s, SkillTable st)
		{
			return st;
		}
	}
}
