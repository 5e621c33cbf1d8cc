/*
 * Applies Charlotte's Truck-league changes to the object passed in and returns it. The player
 * setup receives the gear values MakePlayerSetup already uses, and rear_end_ratio becomes 3.40
 * instead of 3.33. The AI record receives new power_fade_interval and start_power_factor values
 * plus fuel_per_lap 1.632097 (base 1.461296). The physics record receives sim_lite_fuel_factor
 * 1.184694. The AI setup and the skill table pass through unchanged.
 */
using UnityEngine;

namespace D2DConvertedDataWarehouse
{
  public class CharlotteTruckTweaker : ID2DTrackDataTweaker
  {
    NHostData.GarageSetup ID2DTrackDataTweaker.TweakPlayerSetup(NHostData.GarageSetup s)
    {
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
      Charlotte.AI a = (Charlotte.AI)o;
      a.power_fade_interval = 10.000000f*PowerHelper.GetPowerFadeMultiplier(2.0f);
      a.start_power_factor = 0.900000f*PowerHelper.GetPowerMultiplier(0.97f);
      a.fuel_per_lap = 1.632097f;
      return a;
    }

    object ID2DTrackDataTweaker.TweakPhysics(object o)
    {
      Charlotte.Physics p = (Charlotte.Physics)o;
      p.sim_lite_fuel_factor = 1.184694f;
      return p;
    }

    SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
    {
      return st;
    }
  }
}
