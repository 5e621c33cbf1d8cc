/*
 * Applies Charlotte's Cup-league changes. Only TweakAI alters anything: it replaces
 * power_fade_interval with 12 times GetPowerFadeMultiplier(2.0f) and start_power_factor with 0.96
 * times GetPowerMultiplier(0.96f) on the record passed in. The setups, the physics record and the
 * skill table come back exactly as received.
 */
using UnityEngine;

namespace D2DConvertedDataWarehouse
{
  public class CharlotteCupTweaker : ID2DTrackDataTweaker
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
      // The cast throws InvalidCastException unless the object is a Charlotte.AI, for instance if
      // it came from another track.
      Charlotte.AI a = (Charlotte.AI)o;
      a.power_fade_interval = 12.000000f*PowerHelper.GetPowerFadeMultiplier(2.0f);
      a.start_power_factor = 0.96f*PowerHelper.GetPowerMultiplier(0.96f);
      return a;
    }

    object ID2DTrackDataTweaker.TweakPhysics(object o)
    {
      Charlotte.Physics p = (Charlotte.Physics)o;
      return p;
    }

    SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
    {
      return st;
    }
  }
}
