/*
 * Cup tweaker for Iowa that returns every input unchanged, so Cup races use the base Iowa data.
 * The AI and physics casts still reject objects that are not Iowa types.
 */
namespace D2DConvertedDataWarehouse
{
	public class IowaCupTweaker : ID2DTrackDataTweaker
	{
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup (NHostData.GarageSetup s)
		{
			return s;
		}
		
		NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup (NHostData.GarageSetup s)
		{
			return s;
		}
		
		object ID2DTrackDataTweaker.TweakAI (object o)
		{
			var ai = (Iowa.AI)o;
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
