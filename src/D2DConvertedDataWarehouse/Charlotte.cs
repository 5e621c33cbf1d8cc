/*
 * Supplies Charlotte's fixed track data through the ID2DConvertedTrackData interface: a player
 * garage setup, an AI garage setup, an AI tuning record, a physics record, a min/max table per
 * skill, and a tweaker per league. Each setup, AI and physics getter calls a private static
 * factory that builds a new object from literal values. Every call therefore returns a separate
 * instance that a caller can change without affecting the next call. The AI and physics records
 * are handed out as object, and the league tweakers cast them back to Charlotte.AI and
 * Charlotte.Physics.
 */
using UnityEngine;
using D2DConvertedDataWarehouse;

namespace D2DConvertedDataWarehouse
{
  /// <summary>
  /// Every interface member is implemented explicitly, so these members can only be reached through
  /// an ID2DConvertedTrackData reference, not through a Charlotte-typed variable.
  /// </summary>
  class Charlotte : ID2DConvertedTrackData
  {
    NHostData.GarageSetup ID2DConvertedTrackData.GetPlayerSetup()
    {
      return MakePlayerSetup();
    }
    
    NHostData.GarageSetup ID2DConvertedTrackData.GetAISetup()
    {
      return MakeAISetup();
    }

    /// <summary>
    /// Returned as object, so a reader has to cast it to Charlotte.AI to reach the fields, as the
    /// Charlotte tweakers do.
    /// </summary>
    object ID2DConvertedTrackData.GetAITrackInfo()
    {
      return MakeAI();
    }

    /// <summary>
    /// Returned as object for the same reason. The Charlotte tweakers cast it to Charlotte.Physics.
    /// </summary>
    object ID2DConvertedTrackData.GetPhysicsTrackInfo()
    {
      return MakePhysics();
    }

    /// <summary>
    /// Each call creates a new tweaker for the league.
    /// </summary>
    ID2DTrackDataTweaker ID2DConvertedTrackData.GetTweaker(DORNEMEX.LeagueType lt)
    {
      switch (lt)
      {
        case DORNEMEX.LeagueType.CUP:
          return new CharlotteCupTweaker();
        case DORNEMEX.LeagueType.XFINITY:
          return new CharlotteXfinityTweaker();
        case DORNEMEX.LeagueType.TRUCK:
          return new CharlotteTruckTweaker();
      }

      // Reached by any LeagueType value other than CUP, XFINITY and TRUCK, so the caller gets no
      // tweaker for those leagues.
      return null;
    }

    /// <summary>
    /// Adjacent ranges overlap: Easy tops out at 0.9250 while Medium starts at 0.89875, and
    /// Medium's 0.9600 is above Hard's 0.9510.
    /// </summary>
    SkillTable ID2DConvertedTrackData.GetSkillTable(Skill s)
    {
      switch (s)
      {
        case Skill.Easy:
          return SkillTable.MakeMinMax(0.8025f, 0.9250f);

        case Skill.Medium:
          return SkillTable.MakeMinMax(0.89875f, 0.9600f);

        case Skill.Hard:
          return SkillTable.MakeMinMax(0.9510f, 1.0000f);
      }

      // Reached by any Skill value other than Easy, Medium and Hard.
      return null;
    }

    /// <summary>
    /// The field set is specific to this track: force_lane1_entry and ym_open1 exist here but not
    /// in Chicagoland.AI, so the two tracks' AI records are different types and cannot be swapped.
    /// </summary>
    public class AI
    {
      public float tirewear_25_lap;
      public float crash_aftershock;
      public float tirewear_25_speed;
      public float crash_force;
      public float track_reentry_factor;
      public float dnf_factor;
      public float exitlane_caution;
      public float yellow_factor;
      public float fastlane_caution;
      public float yellow_speed;
      public float force_lane1_entry;
      public float ym_init_lon;
      public float fuel_per_lap;
      public float ym_magic;
      public float leftman_never_forces;
      public float linebias_spread;
      public float max_lookahead;
      public float merge_dt;
      public float merge_t;
      public float min_lookahead;
      public float pass_hys_min;
      public float pass_hys_max;
      public float pit_offset1;
      public float pit_speed;
      public float pitentry_smoothing;
      public float pitlane_cnt1;
      public float power_fade_interval;
      public float ym_open1;
      public float ym_speed_f;
      public float sandbag;
      public float bump_aftershock;
      public float start_power_factor;
      public float bump_force;
    }

    /// <summary>
    /// Every value is a literal except two that scale a base by a PowerHelper result, so those two
    /// depend on what PowerHelper returns at the moment of the call.
    /// </summary>
    private static AI MakeAI()
    {
      AI ai = new AI();
    ai.bump_aftershock = 1.000000f;
    ai.bump_force = 1100.000000f;
    ai.crash_aftershock = 10.000000f;
    ai.crash_force = 7000.000000f;
    ai.dnf_factor = 1.000000f;
    ai.exitlane_caution = 0.400000f;
    ai.fastlane_caution = 2.000000f;
    ai.force_lane1_entry = -30.000000f;
    // Only the Truck tweaker overrides this, setting it to 1.632097.
    ai.fuel_per_lap = 1.461296f;
    ai.leftman_never_forces = 1.000000f;
    ai.linebias_spread = 0.800000f;
    ai.max_lookahead = 0.700000f;
    ai.merge_dt = 0.100000f;
    ai.merge_t = 5.000000f;
    ai.min_lookahead = 0.500000f;
    ai.pass_hys_min = 1.000000f;
    ai.pass_hys_max = 4.000000f;
    ai.pit_offset1 = 1.100000f;
    ai.pit_speed = 45.000000f;
    ai.pitentry_smoothing = 2.000000f;
    ai.pitlane_cnt1 = 2.000000f;
    // Each of the three league tweakers assigns this field again with its own base and argument,
    // replacing this value when its TweakAI runs on the record.
    ai.power_fade_interval = 10.000000f*PowerHelper.GetPowerFadeMultiplier(1.0f);
    ai.sandbag = 10.000000f;
    // Also reassigned by every league tweaker: Cup uses 0.96 times GetPowerMultiplier(0.96f),
    // while Xfinity and Truck use 0.90 times GetPowerMultiplier(0.97f).
    ai.start_power_factor = 0.960000f*PowerHelper.GetPowerMultiplier(1.04f);
    ai.tirewear_25_lap = 66.000000f;
    ai.tirewear_25_speed = 0.950000f;
    ai.track_reentry_factor = 1.300000f;
    ai.yellow_factor = 1.000000f;
    ai.yellow_speed = 80.000000f;
    ai.ym_init_lon = 600.000000f;
    ai.ym_magic = 2000.000000f;
    ai.ym_open1 = 500.000000f;
    ai.ym_speed_f = 0.600000f;
    return ai;
    }
    
    /// <summary>
    /// The AI setup shares the gear ratios and rear_end_ratio 3.33 with MakePlayerSetup. It differs
    /// in most suspension, tire and balance values, for example wheel_lock 0.610865 against
    /// 0.285714 and brake_bias 0.75 against 0.60. All three Charlotte tweakers return the AI setup
    /// untouched.
    /// </summary>
    static NHostData.GarageSetup MakeAISetup()
    {
      NHostData.GarageSetup setup = new NHostData.GarageSetup();
    setup.front.swaybar = 0.435806f;
    setup.front.toe = 0.500000f;
    setup.front.height = 0.000000f;
    setup.front.spoiler = 0.450000f;
    setup.rear.swaybar = 0.178506f;
    setup.rear.toe = 0.500000f;
    setup.rear.height = 0.000000f;
    setup.rear.spoiler = 1.000000f;
    setup.wheel_lf.spring = 0.725000f;
    setup.wheel_lf.bump = 0.269231f;
    setup.wheel_lf.rebound = 0.410256f;
    setup.wheel_lf.camber = 0.655000f;
    setup.wheel_lf.tire_pressure = 26.000000f;
    setup.wheel_rf.spring = 0.950000f;
    setup.wheel_rf.bump = 0.333333f;
    setup.wheel_rf.rebound = 0.474359f;
    setup.wheel_rf.camber = 0.335000f;
    setup.wheel_rf.tire_pressure = 31.750000f;
    setup.wheel_lr.spring = 0.550000f;
    setup.wheel_lr.bump = 0.230769f;
    setup.wheel_lr.rebound = 0.358974f;
    setup.wheel_lr.camber = 0.366667f;
    setup.wheel_lr.tire_pressure = 27.250000f;
    setup.wheel_rr.spring = 0.850000f;
    setup.wheel_rr.bump = 0.230769f;
    setup.wheel_rr.rebound = 0.358974f;
    setup.wheel_rr.camber = 0.300000f;
    setup.wheel_rr.tire_pressure = 31.750000f;
    setup.wheel_lock = 0.610865f;
    setup.brake_bias = 0.750000f;
    setup.gearbox_0 = 3.000000f;
    setup.gearbox_1 = 2.000000f;
    setup.gearbox_2 = 1.400000f;
    setup.gearbox_3 = 1.000000f;
    setup.gearbox_4 = 0.600000f;
    setup.gearbox_5 = 0.200000f;
    setup.gearbox_6 = 0.500000f;
    setup.rear_end_ratio = 3.330000f;
    setup.wedge = 0.456000f;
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
    /// Unlike Chicagoland.Physics, this record has a compound field for each of the four wheels
    /// rather than one per side.
    /// </summary>
    public class Physics
    {
      public float spotter_time_to_beat;
      public int unified_track_type;
      public float arcade_lite_grip;
      public float arcade_power;
      public float compound_lf;
      public float compound_lr;
      public float compound_rf;
      public float compound_rr;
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
    /// Left-side compounds are 0.88 and right-side compounds are 1.08. The Xfinity and Truck
    /// tweakers replace sim_lite_fuel_factor (1.35 here) with 1.175806 and 1.184694. The Cup
    /// tweaker returns the record unchanged.
    /// </summary>
    private static Physics MakePhysics()
    {
      Physics phys = new Physics();
    phys.spotter_time_to_beat = 30.300000f;
    phys.unified_track_type = 3;
    phys.arcade_grip = 0.500000f;
    phys.arcade_lite_fuel_factor = 1.170000f;
    phys.arcade_lite_grip = 1.150000f;
    phys.arcade_power = 0.900000f;
    phys.compound_lf = 0.880000f;
    phys.compound_lr = 0.880000f;
    phys.compound_rf = 1.080000f;
    phys.compound_rr = 1.080000f;
    phys.fspoiler = 0.400000f;
    phys.grip_factor = 1.000000f;
    phys.is_oval = true;
    phys.restrictor_plate = false;
    phys.rspoiler = 0.400000f;
    phys.sim_lite_fuel_factor = 1.350000f;
    phys.sim_lite_grip = 1.150000f;
    phys.tire_stagger = 0.250000f;
    phys.wear_factor = 1.000000f;
      return phys;
    }
 
    /// <summary>
    /// All four wheels share bump 0.625 and rebound 0.41666666, whereas the AI setup gives each
    /// wheel its own values.
    /// </summary>
    private static NHostData.GarageSetup MakePlayerSetup()
    {
      NHostData.GarageSetup setup = new NHostData.GarageSetup();
    setup.front.swaybar = 0.586000f;
    setup.front.toe = 0.500000f;
    setup.front.height = 0.000000f;
    setup.front.spoiler = 0.300000f;
    setup.rear.swaybar = 0.000000f;
    setup.rear.toe = 0.500000f;
    setup.rear.height = 0.000000f;
    setup.rear.spoiler = 1.000000f;
    setup.wheel_lf.spring = 0.750000f;
    setup.wheel_lf.bump = 0.625000f;
    setup.wheel_lf.rebound = 0.41666666f;
    setup.wheel_lf.camber = 0.625000f;
    setup.wheel_lf.tire_pressure = 28.500000f;
    setup.wheel_rf.spring = 0.600000f;
    setup.wheel_rf.bump = 0.625000f;
    setup.wheel_rf.rebound = 0.41666666f;
    setup.wheel_rf.camber = 0.375000f;
    setup.wheel_rf.tire_pressure = 33.000000f;
    setup.wheel_lr.spring = 0.500000f;
    setup.wheel_lr.bump = 0.625000f;
    setup.wheel_lr.rebound = 0.41666666f;
    setup.wheel_lr.camber = 0.366667f;
    setup.wheel_lr.tire_pressure = 28.500000f;
    setup.wheel_rr.spring = 0.650000f;
    setup.wheel_rr.bump = 0.625000f;
    setup.wheel_rr.rebound = 0.41666666f;
    setup.wheel_rr.camber = 0.300000f;
    setup.wheel_rr.tire_pressure = 33.000000f;
    setup.wheel_lock = 0.285714f;
    setup.brake_bias = 0.600000f;
    // The Truck tweaker writes these same seven gear values again and only raises rear_end_ratio
    // from 3.33 to 3.40. Cup and Xfinity leave this setup as built.
    setup.gearbox_0 = 3.000000f;
    setup.gearbox_1 = 2.000000f;
    setup.gearbox_2 = 1.400000f;
    setup.gearbox_3 = 1.000000f;
    setup.gearbox_4 = 0.600000f;
    setup.gearbox_5 = 0.200000f;
    setup.gearbox_6 = 0.500000f;
    setup.rear_end_ratio = 3.330000f;
    setup.wedge = 0.500000f;
    setup.left_weight = 0.542000f;
    setup.nose_weight = 0.505000f;
    setup.fuel_level = 22.000000f;
    // The AI setup keeps trim and both track bars at 0, while the player setup sets trim to 0.075
    // and trackbar_r to 2.
    setup.trim = 0.075000f;
    setup.trackbar_l = 0.000000f;
    setup.trackbar_r = 2.000000f;
    setup.tilt = 0.000000f;
    setup.reserved0 = 0.000000f;
    setup.reserved1 = 0.000000f;
    setup.qualify_time = 0.000000f;
      return setup;
    }
  }
}
