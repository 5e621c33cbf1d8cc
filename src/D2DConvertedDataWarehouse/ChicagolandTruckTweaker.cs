/*
 * Applies Chicagoland's Truck-league changes to each object passed in. The player setup gets
 * front.spoiler 0.20 (base 0.35), front.swaybar 0.5074 (base 0.316), the unchanged gear values and
 * rear_end_ratio 3.40 (base 3.45). The AI record gets fresh power values and fuel_per_lap 1.7637
 * (base 1.349472). The physics record gets sim_lite_fuel_factor 1.086957. The AI setup and skill
 * table are returned as received.
 */
using UnityEngine;

namespace D2DConvertedDataWarehouse
{
  public class ChicagolandTruckTweaker : ID2DTrackDataTweaker
  {
    NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
    {
      s.front.spoiler = 0.200000f;
      s.front.swaybar = 0.5074f;
      s.gearbox_0 = 3.000000f;
      s.gearbox_1 = 2.000000f;
      s.gearbox_2 = 1.400000f;
      s.gearbox_3 = 1.000000f;
      s.gearbox_4 = 0.600000f;
      s.gearbox_5 = 0.200000f;
      s.gearbox_6 = 0.500000f;
      s.rear_end_ratio = 3.400000f;
      return s;
    }
    
    NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
    {
      return s;
    }

    object ID2DTrackDataTweaker.TweakAI(object o)
    {
      Chicagoland.AI a = (Chicagoland.AI)o;
      a.power_fade_interval = 12.000000f*PowerHelper.GetPowerFadeMultiplier(2.0f);
      a.start_power_factor = 0.940000f*PowerHelper.GetPowerMultiplier(0.97f);
      a.fuel_per_lap = 1.763700f;
      return a;
    }

    object ID2DTrackDataTweaker.TweakPhysics(object o)
    {
      Chicagoland.Physics p = (Chicagoland.Physics)o;
      p.sim_lite_fuel_factor = 1.086957f;
      return p;
    }

    SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
    {
      return st;
    }
  }
}
