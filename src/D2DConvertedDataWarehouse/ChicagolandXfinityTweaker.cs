/*
 * Applies Chicagoland's Xfinity-league changes. TweakPlayerSetup rewrites the seven gear values
 * with the numbers the base setup already holds and lowers rear_end_ratio from 3.45 to 3.33.
 * TweakAI uses the base 10 and 0.90 but passes 2.0f and 0.99f to PowerHelper. TweakPhysics sets
 * sim_lite_fuel_factor to 1.125 instead of 1.25, and the AI setup and skill table pass through
 * unchanged.
 */
using UnityEngine;

namespace D2DConvertedDataWarehouse
{
  public class ChicagolandXfinityTweaker : ID2DTrackDataTweaker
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
      s.rear_end_ratio = 3.3300f;
      return s;
    }
    
    NHostData.GarageSetup ID2DTrackDataTweaker.TweakAISetup(NHostData.GarageSetup s)
    {
      return s;
    }

    object ID2DTrackDataTweaker.TweakAI(object o)
    {
      Chicagoland.AI a = (Chicagoland.AI)o;
      a.power_fade_interval = 10.000000f*PowerHelper.GetPowerFadeMultiplier(2.0f);
      a.start_power_factor = 0.900000f*PowerHelper.GetPowerMultiplier(0.99f);
      return a;
    }

    object ID2DTrackDataTweaker.TweakPhysics(object o)
    {
      Chicagoland.Physics p = (Chicagoland.Physics)o;
      p.sim_lite_fuel_factor = 1.125000f;
      return p;
    }

    SkillTable ID2DTrackDataTweaker.TweakSkillTable(Skill s, SkillTable st)
    {
      return st;
    }
  }
}
