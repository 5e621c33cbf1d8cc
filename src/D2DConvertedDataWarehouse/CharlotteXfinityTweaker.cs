/*
 * Applies Charlotte's Xfinity-league changes. TweakAI replaces power_fade_interval and
 * start_power_factor using the same formulas as the Truck tweaker, and TweakPhysics sets
 * sim_lite_fuel_factor to 1.175806 instead of 1.35. Both setups and the skill table come back as
 * received, and the casts throw InvalidCastException for records from another track.
 */
using UnityEngine;

namespace D2DConvertedDataWarehouse
{
  public class CharlotteXfinityTweaker : ID2DTrackDataTweaker
  {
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
      Charlotte.AI a = (Charlotte.AI)o;
      a.power_fade_interval = 10.000000f*PowerHelper.GetPowerFadeMultiplier(2.0f);
      a.start_power_factor = 0.900000f*PowerHelper.GetPowerMultiplier(0.97f);
      return a;
    }

    object ID2DTrackDataTweaker.TweakPhysics(object o)
    {
      Charlotte.Physics p = (Charlotte.Physics)o;
      p.sim_lite_fuel_factor = 1.175806f;
      return p;
    }

    SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
    {
      return st;
    }
  }
}
