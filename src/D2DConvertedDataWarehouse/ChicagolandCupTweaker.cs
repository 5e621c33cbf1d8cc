/*
 * Applies Chicagoland's Cup-league changes. TweakAI replaces power_fade_interval with 14 times
 * GetPowerFadeMultiplier(2.0f) and start_power_factor with 0.92 times GetPowerMultiplier(0.97f).
 * The setups, the physics record and the skill table pass through unchanged.
 */
using UnityEngine;

namespace D2DConvertedDataWarehouse
{
  public class ChicagolandCupTweaker : ID2DTrackDataTweaker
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
      // The cast throws InvalidCastException unless the object is a Chicagoland.AI.
      Chicagoland.AI a = (Chicagoland.AI)o;
      a.power_fade_interval = 14.000000f*PowerHelper.GetPowerFadeMultiplier(2.0f);
      a.start_power_factor = 0.920000f*PowerHelper.GetPowerMultiplier(0.97f);
      return a;
    }

    object ID2DTrackDataTweaker.TweakPhysics(object o)
    {
      Chicagoland.Physics p = (Chicagoland.Physics)o;
      return p;
    }

    SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
    {
      return st;
    }
  }
}
