/*
 * Xfinity-league adjustments for Dover_Downs. The player setup gets rear_end_ratio 3.75 instead of
 * 3.89, and the gear values written here equal the base ones. The AI record gets a fade base of 12
 * and a start factor of 0.96, and the physics record gets sim_lite_fuel_factor 1.128889 in place
 * of 1.27. The AI setup and the skill table pass through unchanged.
 */
namespace D2DConvertedDataWarehouse
{
    public class Dover_DownsXfinityTweaker : ID2DTrackDataTweaker
    {
        public Dover_DownsXfinityTweaker()
        {
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {

            s.gearbox_0 = 2.4f;
            s.gearbox_1 = 1.9f;
            s.gearbox_2 = 1.4f;
            s.gearbox_3 = 1f;
            s.gearbox_4 = 0.6f;
            s.gearbox_5 = 0.2f;
            s.gearbox_6 = 0.5f;
            s.rear_end_ratio = 3.75f;

            return s;
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }

        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            Dover_Downs.AI a = (Dover_Downs.AI)o;



            a.power_fade_interval = 12f * PowerHelper.GetPowerFadeMultiplier(1.4f);
            a.start_power_factor = 0.96f * PowerHelper.GetPowerMultiplier(0.97f);

            return a;
        }

        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            Dover_Downs.Physics p = (Dover_Downs.Physics)o;
            p.sim_lite_fuel_factor = 1.128889f;
            return p;
        }

        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
}
