/*
 * Cup-league adjustments for Dover_Downs. TweakPlayerSetup lowers front.spoiler from the base 0.4
 * to 0.35, and TweakAI replaces both PowerHelper-derived power fields. The other Tweak methods
 * return their input unchanged.
 */
namespace D2DConvertedDataWarehouse
{
    public class Dover_DownsCupTweaker : ID2DTrackDataTweaker
    {
        public Dover_DownsCupTweaker()
        {
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {
            s.front.spoiler = 0.35f;

            return s;
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }

        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            // The cast throws InvalidCastException for anything but a Dover_Downs.AI. A null input
            // passes the cast and then fails on the first assignment.
            Dover_Downs.AI a = (Dover_Downs.AI)o;



            a.power_fade_interval = 7f * PowerHelper.GetPowerFadeMultiplier(1.4f);
            a.start_power_factor = 0.96f * PowerHelper.GetPowerMultiplier(0.97f);

            return a;
        }

        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            Dover_Downs.Physics p = (Dover_Downs.Physics)o;
            return p;
        }

        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
}
