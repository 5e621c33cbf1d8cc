/*
 * A Cup-league tweaker for Eldora that changes nothing: each Tweak method returns its input as
 * given. TweakAI and TweakPhysics still cast to Eldora types, so a Dover_Downs record throws
 * InvalidCastException, while null passes through.
 */
namespace D2DConvertedDataWarehouse
{
    public class EldoraCupTweaker : ID2DTrackDataTweaker
    {
        public EldoraCupTweaker()
        {
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {
            return s;
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }

        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            Eldora.AI a = (Eldora.AI)o;



            return a;
        }

        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            Eldora.Physics p = (Eldora.Physics)o;
            return p;
        }

        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
}
