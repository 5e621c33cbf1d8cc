/*
 * Truck tweaker for Kansas_City. It changes the player's spoiler, front swaybar and final drive,
 * the AI fuel and power values, and the physics fuel factor. Every method returns its argument so
 * the caller gets the edited values.
 */
namespace D2DConvertedDataWarehouse
{
	public class Kansas_CityTruckTweaker : ID2DTrackDataTweaker
	{
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup (NHostData.GarageSetup s)
		{
			// The gearbox values equal the base ones, so the real changes are spoiler 0.45 to 0.2,
			// swaybar 0.316 to 0.435 and rear_end_ratio 3.45 to 3.4.
			s.front.spoiler= 0.2f ;
			s.front.swaybar= 0.435f ;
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
			// This raises the base 1.349472. A null object passes the cast and then throws
			// NullReferenceException on this line.
			ai.fuel_per_lap= 1.725177f ;
			ai.power_fade_interval= 8*PowerHelper.GetPowerFadeMultiplier(2) ;
			ai.start_power_factor= 0.92f*PowerHelper.GetPowerMultiplier(0.96f) ;
			return ai;
		}
		
		object ID2DTrackDataTweaker.TweakPhysics (object o)
		{
			var physics = (Kansas_City.Physics)o;
			physics.sim_lite_fuel_factor= 1.143617f ;
			return physics;
		}
		
		SkillTable ID2DTrackDataTweaker.TweakSkillTable (Skill s, SkillTable st)
		{
			return st;
		}
	}
}
