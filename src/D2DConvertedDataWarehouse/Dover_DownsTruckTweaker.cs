/*
 * Truck-league adjustments for Dover_Downs. TweakPlayerSetup sets front.spoiler to 0.15 and
 * rear_end_ratio to 3.82. The seven gear values it writes equal those of Dover_Downs' player
 * setup, so they leave that setup's gears as they were. TweakAI and TweakPhysics edit the instance
 * passed in, replacing the base fuel and power values outright rather than scaling them.
 */
namespace D2DConvertedDataWarehouse
{
    public class Dover_DownsTruckTweaker : ID2DTrackDataTweaker
    {
        public Dover_DownsTruckTweaker()
        {
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
        {

            s.front.spoiler = 0.15f;
            s.gearbox_0 = 2.4f;
            s.gearbox_1 = 1.9f;
            s.gearbox_2 = 1.4f;
            s.gearbox_3 = 1f;
            s.gearbox_4 = 0.6f;
            s.gearbox_5 = 0.2f;
            s.gearbox_6 = 0.5f;
            s.rear_end_ratio = 3.82f;
            return s;
        }

        NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
        {
            return s;
        }

        object ID2DTrackDataTweaker.TweakAI(object o)
        {
            Dover_Downs.AI a = (Dover_Downs.AI)o;
            a.fuel_per_lap = 1.211594f;

            a.power_fade_interval = 10f * PowerHelper.GetPowerFadeMultiplier(1.4f);
            a.start_power_factor = 0.94f * PowerHelper.GetPowerMultiplier(0.97f);

            return a;
        }

        object ID2DTrackDataTweaker.TweakPhysics(object o)
        {
            Dover_Downs.Physics p = (Dover_Downs.Physics)o;
            p.sim_lite_fuel_factor = 1.195294f;
            return p;
        }

        SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
        {
            return st;
        }
    }
}
