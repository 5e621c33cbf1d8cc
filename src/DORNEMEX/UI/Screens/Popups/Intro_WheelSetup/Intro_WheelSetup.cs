/*
 * Popup screen that lets the player pick a steering wheel rotation range from a vertical list,
 * starting at the range stored in the player's settings. mach_init builds a list of "N degrees"
 * labels parallel to the numeric ranges, so one index addresses both lists, and registers the
 * Increment, Decrement and GetSteeringRange messages that the handler sends. Increment and
 * Decrement move that shared index, clamp it to the list, rebuild the selector data and animate
 * the move, while GetSteeringRange reads the range at the current index. Each transition plays the
 * base transition first, then the animator's on or off clip.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Screens.Options_ControllerSettingsWheel;

namespace DORNEMEX.UI.Screens.Popups.Intro_WheelSetup
{
    public class Intro_WheelSetup : AMachScreen
    {
        [SerializeField]
        private MachVerticalList_Wrapper m_rotation_selector;
        [SerializeField]
        private Animator m_anim;
        /// <summary>
        /// Numeric rotation ranges and their display labels share the index m_steering_range_idx,
        /// which stays between 0 and Count - 1 after each step.
        /// </summary>
        private List<int> m_steering_ranges;
        private int m_steering_range_idx;
        private List<string> m_rotation_range;

        private const string DEVICE_ROTATION_RANGE_ID = "Device Rotation Range";
        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";
        private const bool IS_SKIPPABLE = false;
        private const bool IS_LOOPING   = false;

        private const float SPACE_AROUND_MESSAGE = 26f;

        protected override void mach_init()
        {
            base.mach_init();

            m_rotation_range = new List<string>();
            m_steering_ranges = new List<int>(Options_ControllerSettingsWheelHandler.GetWheelRotationRangeList());
            for (int i = 0; i < m_steering_ranges.Count; ++i)
            {
                m_rotation_range.Add(string.Format("{0} degrees", m_steering_ranges[i]));
            }

            var settings = GSProxy.playerState.GetSettingsData();
            m_steering_range_idx = Options_ControllerSettingsWheelHandler.FindSteeringRangeIdx(settings.steeringRange);
            // The two flags tell the selector whether the current entry is the first or the last;
            // in a list of four, index 0 gives true and false.
            m_rotation_selector.InitVisuals(m_steering_range_idx <= 0, m_steering_range_idx >= m_steering_ranges.Count - 1, m_anim_system); 
            m_rotation_selector.SetData(MachDataElementUtil.MakeVListSubDataElement(
                    DEVICE_ROTATION_RANGE_ID,
                    MachDataElementUtil.CreateControlNodes(m_rotation_range.ToArray()),
                    m_steering_range_idx.ToString()));
            m_rotation_selector.OnSelected();

            // These names must match the strings the handler passes to DoAction and GetValue.
            m_msg_handler_registry.RegisterAction("Increment", increment);
            m_msg_handler_registry.RegisterAction("Decrement", decrement);
            m_msg_handler_registry.RegisterRequest<int>("GetSteeringRange", get_steering_range);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();
            var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, IS_LOOPING);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
            var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, IS_LOOPING);
            yield return m_anim_system.PlayTransition(transition_off);
        }

        private IEnumerator increment()
        {
            // The index steps up, then is pulled back while past the end, so pressing right on the
            // last entry leaves it there: with four ranges, 3 becomes 4 and is pulled back to 3.
            ++m_steering_range_idx;
            while (m_steering_range_idx >= m_steering_ranges.Count)
            { --m_steering_range_idx; }
            m_rotation_selector.SetData(MachDataElementUtil.MakeVListSubDataElement(
                    DEVICE_ROTATION_RANGE_ID,
                    MachDataElementUtil.CreateControlNodes(m_rotation_range.ToArray()),
                    m_steering_range_idx.ToString()));
            // The flag is true when the new index is the last entry.
            yield return m_rotation_selector.Increment(m_steering_range_idx >= m_steering_ranges.Count - 1);
        }

        private IEnumerator decrement()
        {
            --m_steering_range_idx;
            while (m_steering_range_idx < 0)
            { ++m_steering_range_idx; }
            m_rotation_selector.SetData(MachDataElementUtil.MakeVListSubDataElement(
                    DEVICE_ROTATION_RANGE_ID,
                    MachDataElementUtil.CreateControlNodes(m_rotation_range.ToArray()),
                    m_steering_range_idx.ToString()));
            yield return m_rotation_selector.Decrement(m_steering_range_idx <= 0);
        }

        private int get_steering_range()
        {
            return m_steering_ranges[m_steering_range_idx];
        }
    }
}
