/*
 * Xfinity tweaker for Iowa. It edits the player setup and the two AI power values, and returns the
 * AI setup, physics object and skill table unchanged.
 */
namespace D2DConvertedDataWarehouse
{
	public class IowaXfinityTweaker : ID2DTrackDataTweaker
	{
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup (NHostData.GarageSetup s)
		{
			// The gearbox values match Iowa's base, so the net change is rear_end_ratio 4.5 to 4
			// and trim 0.175 to 0.2.
			s.gearbox_0= 3 ;
			s.gearbox_1= 2.2f ;
			s.gearbox_2= 1.6f ;
			s.gearbox_3= 1 ;
			s.gearbox_4= 0.6f ;
			s.gearbox_5= 0.2f ;
			s.gearbox_6= 0.5f ;
			s.rear_end_ratio= 4 ;
			s.trim= 0.2f ;
			return s;
		}
		
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup (NHostData.GarageSetup s)
		{
			return s;
		}
		
		object ID2DTrackDataTweaker.TweakAI (object o)
		{
			var ai = (Iowa.AI)o;
			// Fade uses multiplier argument 1.5 instead of 1, and start power uses 0.93 instead of
			// 1.04, both with the base scale factors 10 and 0.9.
			ai.power_fade_interval= 10*PowerHelper.GetPowerFadeMultiplier(1.5f) ;
			ai.start_power_factor= 0.9f*PowerHelper.GetPowerMultiplier(0.93f) ;
			return ai;
		}
		
		object ID2DTrackDataTweaker.TweakPhysics (object o)
		{
			var physics = (Iowa.Physics)o;
			return physics;
		}
		
		SkillTable ID2DTrackDataTweaker.TweakSkillTable (Skill s, SkillTable st)
		{
			return st;
		}
	}
}
