/*
 * Cup tweaker for Kansas_City. It lowers the player's front spoiler and recomputes the two AI
 * power values, and returns the AI setup, physics object and skill table as received.
 */
namespace D2DConvertedDataWarehouse
{
	public class Kansas_CityCupTweaker : ID2DTrackDataTweaker
	{
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup (NHostData.GarageSetup s)
		{
			s.front.spoiler= 0.35f ;
			return s;
		}
		
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup (NHostData.GarageSetup s)
		{
			return s;
		}
		
		object ID2DTrackDataTweaker.TweakAI (object o)
		{
			var ai = (Kansas_City.AI)o;
			// The scale rises from the base 8 to 10 and the fade argument from 1 to 2.
			ai.power_fade_interval= 10*PowerHelper.GetPowerFadeMultiplier(2) ;
			ai.start_power_factor= 0.93f*PowerHelper.GetPowerMultiplier(0.97f) ;
			return ai;
		}
		
		object ID2DTrackDataTweaker.TweakPhysics (object o)
		{
			var physics = (Kansas_City.Physics)o;
			return physics;
		}
		
		SkillTable ID2DTrackDataTweaker.TweakSkillTable (Skill s, SkillTable st)
		{
			return st;
		}
	}
}
