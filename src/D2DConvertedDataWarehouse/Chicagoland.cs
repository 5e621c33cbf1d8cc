/*
 * Supplies Chicagoland's fixed track data through the ID2DConvertedTrackData interface: a player
 * garage setup, an AI garage setup, an AI tuning record, a physics record, a min/max table per
 * skill, and a tweaker per league. Each setup, AI and physics getter builds a new object from
 * literal values, so callers can change what they get without affecting later calls. The AI and
 * physics records are this track's own nested types, returned as object, and only the Chicagoland
 * tweakers cast them back.
 */
using UnityEngine;
using D2DConvertedDataWarehouse;

namespace D2DConvertedDataWarehouse
{
  /// <summary>
  /// All members are explicit interface implementations, so they are reachable only through an
  /// ID2DConvertedTrackData reference.
  /// </summary>
  class Chicagoland : ID2DConvertedTrackData
  {
    NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup()
    {
      return MakePlayerSetup();
    }
    
    NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup()
    {
      return MakeAISetup();
    }

    object ID2DConvertedTrackData.GetAITrackInfo()
    {
      return MakeAI();
    }

    object ID2DConvertedTrackData.GetPhysicsTrackInfo()
    {
      return MakePhysics();
    }

    /// <summary>
    /// Each call creates a new tweaker, and any LeagueType other than CUP, XFINITY and TRUCK gets
    /// null.
    /// </summary>
    ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
    {
      switch (lt)
      {
        case DORNEMEX.LeagueType.CUP:
          return new ChicagolandCupTweaker();
        case DORNEMEX.LeagueType.XFINITY:
          return new ChicagolandXfinityTweaker();
        case DORNEMEX.LeagueType.TRUCK:
          return new ChicagolandTruckTweaker();
      }

      return null;
    }

    /// <summary>
    /// Easy starts lower than at Charlotte (0.7775 to 0.9000), and Medium ends at 0.9550. The
    /// ranges still overlap: Easy's 0.9000 is above Medium's 0.89875, and Medium's 0.9550 is above
    /// Hard's 0.9510. Any other Skill value returns null.
    /// </summary>
    SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
    {
      switch (s)
      {
        case Skill.Easy:
          return SkillTable.MakeMinMax(0.7775f, 0.9000f);

        case Skill.Medium:
          return SkillTable.MakeMinMax(0.89875f, 0.9550f);

        case Skill.Hard:
          return SkillTable.MakeMinMax(0.9510f, 1.0000f);
      }

      return null;
    }

    /// <summary>
    /// This record differs in shape from Charlotte.AI: it has an int traction_control plus
    /// submit_thresh and fastlane_speedtaper_t, and it lacks several of Charlotte's fields.
    /// </summary>
    public class AI
    {
      public int traction_control;
      public float crash_aftershock;
      public float yellow_factor;
      public float crash_force;
      public float yellow_speed;
      public float dnf_factor;
      public float ym_init_lon;
      public float exitlane_caution;
      public float ym_magic;
      public float fastlane_caution;
      public float fastlane_speedtaper_t;
      public float fuel_per_lap;
      public float max_lookahead;
      public float merge_dt;
      public float merge_t;
      public float pit_offset1;
      public float pit_speed;
      public float pitlane_cnt1;
      public float power_fade_interval;
      public float sandbag;
      public float start_power_factor;
      public float submit_thresh;
      public float tirewear_25_lap;
      public float tirewear_25_speed;
      public float track_reentry_factor;
      public float bump_aftershock;
      public float bump_force;
    }

    /// <summary>
    /// Every value is a literal except power_fade_interval and start_power_factor. Those two use
    /// the same PowerHelper formulas as Charlotte's MakeAI and so depend on what PowerHelper
    /// returns when this runs.
    /// </summary>
    private static AI MakeAI()
    {
      AI ai = new AI();
    ai.bump_aftershock = 2.000000f;
    ai.bump_force = 1100.000000f;
    ai.crash_aftershock = 11.000000f;
    ai.crash_force = 10000.000000f;
    ai.dnf_factor = 1.000000f;
    ai.exitlane_caution = 0.360000f;
    ai.fastlane_caution = 0.700000f;
    ai.fastlane_speedtaper_t = 5.000000f;
    // Only the Truck tweaker overrides this, with 1.7637.
    ai.fuel_per_lap = 1.349472f;
    ai.max_lookahead = 1.000000f;
    ai.merge_dt = 3.000000f;
    ai.merge_t = 7.000000f;
    ai.pit_offset1 = 1.480000f;
    ai.pit_speed = 45.000000f;
    ai.pitlane_cnt1 = 2.000000f;
    // Every league tweaker replaces this field: Cup with 14 times GetPowerFadeMultiplier(2.0f),
    // Truck with 12 times it, and Xfinity with 10 times it.
    ai.power_fade_interval = 10.000000f*PowerHelper.GetPowerFadeMultiplier(1.0f);
    ai.sandbag = 10.000000f;
    // Also replaced by every tweaker: Cup uses 0.92 and Truck uses 0.94 with
    // GetPowerMultiplier(0.97f), and Xfinity uses 0.90 with GetPowerMultiplier(0.99f).
    ai.start_power_factor = 0.960000f*PowerHelper.GetPowerMultiplier(1.04f);
    ai.submit_thresh = 67.000000f;
    ai.tirewear_25_lap = 64.000000f;
    ai.tirewear_25_speed = 0.935000f;
    ai.track_reentry_factor = 1.300000f;
    ai.traction_control = 0;
    ai.yellow_factor = 1.000000f;
    ai.yellow_speed = 75.000000f;
    ai.ym_init_lon = 700.000000f;
    ai.ym_magic = 1900.000000f;
    return ai;
    }
    
    /// <summary>
    /// Unlike the player setup, the AI setup uses rear_end_ratio 3.60 and brake_bias 0.78, and it
    /// gives each wheel separate bump and rebound values. None of the Chicagoland tweakers change
    /// it.
    /// </summary>
    static NHostData.GarageSetup MakeAISetup()
    {
      NHostData.GarageSetup setup = new NHostData.GarageSetup();
    setup.front.swaybar = 0.435806f;
    setup.front.toe = 0.512500f;
    setup.front.height = 0.000000f;
    setup.front.spoiler = 0.500000f;
    setup.rear.swaybar = 0.091506f;
    setup.rear.toe = 0.500000f;
    setup.rear.height = 0.000000f;
    setup.rear.spoiler = 1.000000f;
    setup.wheel_lf.spring = 0.550000f;
    setup.wheel_lf.bump = 0.448718f;
    setup.wheel_lf.rebound = 0.500000f;
    setup.wheel_lf.camber = 0.685000f;
    setup.wheel_lf.tire_pressure = 26.250000f;
    setup.wheel_rf.spring = 0.900000f;
    setup.wheel_rf.bump = 0.525641f;
    setup.wheel_rf.rebound = 0.576923f;
    setup.wheel_rf.camber = 0.320000f;
    setup.wheel_rf.tire_pressure = 29.750000f;
    setup.wheel_lr.spring = 0.350000f;
    setup.wheel_lr.bump = 0.256410f;
    setup.wheel_lr.rebound = 0.307692f;
    setup.wheel_lr.camber = 0.633333f;
    setup.wheel_lr.tire_pressure = 26.750000f;
    setup.wheel_rr.spring = 0.800000f;
    setup.wheel_rr.bump = 0.243590f;
    setup.wheel_rr.rebound = 0.282051f;
    setup.wheel_rr.camber = 0.300000f;
    setup.wheel_rr.tire_pressure = 29.750000f;
    setup.wheel_lock = 0.610865f;
    setup.brake_bias = 0.780000f;
    setup.gearbox_0 = 3.000000f;
    setup.gearbox_1 = 2.000000f;
    setup.gearbox_2 = 1.400000f;
    setup.gearbox_3 = 1.000000f;
    setup.gearbox_4 = 0.600000f;
    setup.gearbox_5 = 0.200000f;
    setup.gearbox_6 = 0.500000f;
    setup.rear_end_ratio = 3.600000f;
    setup.wedge = 0.465000f;
    setup.left_weight = 0.542000f;
    setup.nose_weight = 0.510000f;
    setup.fuel_level = 22.000000f;
    setup.trim = 0.000000f;
    setup.trackbar_l = 0.000000f;
    setup.trackbar_r = 0.000000f;
    setup.tilt = 0.000000f;
    setup.reserved0 = 0.000000f;
    setup.reserved1 = 0.000000f;
    setup.qualify_time = 0.000000f;
      return setup;
    }

    /// <summary>
    /// This record keeps one compound value per side (compound_l, compound_r) instead of
    /// Charlotte's four per-wheel fields.
    /// </summary>
    public class Physics
    {
      public float spotter_time_to_beat;
      public int unified_track_type;
      public float arcade_lite_grip;
      public float arcade_power;
      public float compound_l;
      public float compound_r;
      public float fspoiler;
      public float grip_factor;
      public bool is_oval;
      public bool restrictor_plate;
      public float rspoiler;
      public float sim_lite_fuel_factor;
      public float sim_lite_grip;
      public float tire_stagger;
      public float wear_factor;
      public float arcade_grip;
      public float arcade_lite_fuel_factor;
    }
    
    /// <summary>
    /// All values are literals: left compound 0.8 and right compound 1.1. The Xfinity and Truck
    /// tweakers replace sim_lite_fuel_factor (1.25 here) with 1.125 and 1.086957.
    /// </summary>
    private static Physics MakePhysics()
    {
      Physics phys = new Physics();
    phys.spotter_time_to_beat = 33.500000f;
    phys.unified_track_type = 3;
    phys.arcade_grip = 0.380000f;
    phys.arcade_lite_fuel_factor = 1.110000f;
    phys.arcade_lite_grip = 1.250000f;
    phys.arcade_power = 1.100000f;
    phys.compound_l = 0.800000f;
    phys.compound_r = 1.100000f;
    phys.fspoiler = 0.700000f;
    phys.grip_factor = 1.000000f;
    phys.is_oval = true;
    phys.restrictor_plate = false;
    phys.rspoiler = 0.700000f;
    phys.sim_lite_fuel_factor = 1.250000f;
    phys.sim_lite_grip = 1.150000f;
    phys.tire_stagger = 0.750000f;
    phys.wear_factor = 1.000000f;
      return phys;
    }
 
    /// <summary>
    /// The Xfinity tweaker lowers rear_end_ratio from 3.45 to 3.33. The Truck tweaker sets it to
    /// 3.40 and also changes front.spoiler from 0.35 to 0.20 and front.swaybar from 0.316 to
    /// 0.5074.
    /// </summary>
    private static NHostData.GarageSetup MakePlayerSetup()
    {
      NHostData.GarageSetup setup = new NHostData.GarageSetup();
    setup.front.swaybar = 0.316000f;
    setup.front.toe = 0.500000f;
    setup.front.height = 0.000000f;
    setup.front.spoiler = 0.350000f;
    setup.rear.swaybar = 0.000000f;
    setup.rear.toe = 0.500000f;
    setup.rear.height = 0.000000f;
    setup.rear.spoiler = 1.000000f;
    setup.wheel_lf.spring = 0.750000f;
    setup.wheel_lf.bump = 0.583000f;
    setup.wheel_lf.rebound = 0.417000f;
    setup.wheel_lf.camber = 0.575000f;
    setup.wheel_lf.tire_pressure = 25.000000f;
    setup.wheel_rf.spring = 0.725000f;
    setup.wheel_rf.bump = 0.583000f;
    setup.wheel_rf.rebound = 0.417000f;
    setup.wheel_rf.camber = 0.375000f;
    setup.wheel_rf.tire_pressure = 32.000000f;
    setup.wheel_lr.spring = 0.625000f;
    setup.wheel_lr.bump = 0.583000f;
    setup.wheel_lr.rebound = 0.417000f;
    setup.wheel_lr.camber = 0.633333f;
    setup.wheel_lr.tire_pressure = 27.500000f;
    setup.wheel_rr.spring = 0.675000f;
    setup.wheel_rr.bump = 0.583000f;
    setup.wheel_rr.rebound = 0.417000f;
    setup.wheel_rr.camber = 0.300000f;
    setup.wheel_rr.tire_pressure = 30.000000f;
    setup.wheel_lock = 0.285714f;
    setup.brake_bias = 0.670000f;
    setup.gearbox_0 = 3.000000f;
    setup.gearbox_1 = 2.000000f;
    setup.gearbox_2 = 1.400000f;
    setup.gearbox_3 = 1.000000f;
    setup.gearbox_4 = 0.600000f;
    setup.gearbox_5 = 0.200000f;
    setup.gearbox_6 = 0.500000f;
    setup.rear_end_ratio = 3.450000f;
    setup.wedge = 0.500000f;
    setup.left_weight = 0.542000f;
    setup.nose_weight = 0.501000f;
    setup.fuel_level = 22.000000f;
    setup.trim = 0.075000f;
    setup.trackbar_l = 0.000000f;
    // The AI setup leaves both track bars at 0, while the player setup sets trackbar_r to 3.
    setup.trackbar_r = 3.000000f;
    setup.tilt = 0.000000f;
    setup.reserved0 = 0.000000f;
    setup.reserved1 = 0.000000f;
    setup.qualify_time = 0.000000f;
      return setup;
    }
  }
}
