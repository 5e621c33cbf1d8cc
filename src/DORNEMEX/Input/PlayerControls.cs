using System.Collections.Generic;
using DORNEMEX.Globals;
using DORNEMEX.GameState;
using System;
using UnityEngine;
using DORNEMEX.Debug;

namespace DORNEMEX.Input
{
    /// <summary>
    /// Logical player controls object. Anything that an individual computer player would care to know about
    /// input, it can get from an object implementing this object.
    /// </summary>
    public class PlayerControls : IPlayerControls
    {
        // It is possible to force a player controls to be able to see the rest of the game controller states (i.e. pause, menu, etc)
        // By sending game commands to the object. There's no reason to have this interface because other game scripts
        // Would never want to do that anyway

        public class Controls
        {
            /// <summary>
            /// Raw per-device values merged from every associated device for one update.
            /// </summary>
            public VirtualControllerState virtualControls = new VirtualControllerState();
            /// <summary>
            /// Game actions derived from virtualControls by convert_current_controls.
            /// </summary>
            public GameControllerState gameControls = new GameControllerState();

            public Controls () {}

            public void Clear ()
            {
                this.virtualControls.Clear();
                this.gameControls.Clear();
            }

            /// <summary>
            /// Copies the contents, so the target keeps its own state objects and does not alias
            /// the source.
            /// </summary>
            public void Copy (Controls c)
            {
                this.virtualControls.Copy (c.virtualControls);
                this.gameControls.Copy (c.gameControls);
            }
        }//Controls

        /// <summary>
        /// The devices owned by this player. The same device may be owned by more than one
        /// PlayerControls; nothing here prevents it.
        /// </summary>
        private readonly List<IMGIInputDevice> m_devices;
        /// <summary>
        /// Reused scratch state, cleared before each device is read, so one device's leftovers
        /// never merge into the next.
        /// </summary>
        private VirtualControllerState m_dev_state_buffer;
        private bool m_has_wheel;
        private bool m_wheel_hint;

        private IMGIInputDevice m_primary_device;
        private float m_wheel_steering_range;

        /// <summary>
        /// curControls and lastControls swap each UpdateState, so lastControls always holds the
        /// previous fixed-step result. The non-wheel smoothing reads from it.
        /// </summary>
        private Controls curControls;
        private Controls lastControls;
        /// <summary>
        /// Snapshot taken at late update, separate from lastControls. Several fixed steps can run
        /// per frame, and the press edge is measured against what the UI last saw, not the last
        /// fixed step.
        /// </summary>
        private Controls lastUIControls;

        private bool[] m_button_hit;
        /// <summary>
        /// Sentinel meaning "no repeat pending". It is far enough in the past that any timestamp
        /// would pass it, so it is only meaningful while the button is held.
        /// </summary>
        private const float INVALID_REPEAT = -9999f;
        private float[] m_repeat_times;

        public PlayerControls()
        {
            m_devices = new List<IMGIInputDevice> ();
            m_dev_state_buffer = new VirtualControllerState ();
            curControls = new Controls ();
            lastControls = new Controls ();
            lastUIControls = new Controls ();
            m_button_hit = new bool[(int)GameDigitalControlType.NUM_GAME_DIGITAL_CONTROLS];
            m_repeat_times = new float[(int)GameDigitalControlType.NUM_GAME_DIGITAL_CONTROLS];
            // Every control starts with no repeat scheduled.
            for (int i=0; i<m_repeat_times.Length; ++i) m_repeat_times[i] = INVALID_REPEAT;
        }
        private static class Consts
        {
            /// <summary>
            /// Wheel rotation in degrees that gives full steering output. A higher sensitivity
            /// means fewer degrees, so the names run opposite to their values.
            /// </summary>
            public const float MAX_ANGLE = 90f;
            public const float MID_ANGLE = 180f;
            public const float MIN_ANGLE = 360f;

            public const float THROTTLE_K_MIN = 0.02f;
            public const float THROTTLE_K_MID = 0.1f;
            public const float THROTTLE_K_MAX = 0.4f;
            /// <summary>
            /// Pedal outputs below this are snapped to zero, so the eased value reaches rest
            /// instead of creeping towards it forever.
            /// </summary>
            public const float THROTTLE_EPSILON = 0.005f;

            public const float BRAKE_K_MIN = 0.02f;
            public const float BRAKE_K_MID = 0.1f;
            public const float BRAKE_K_MAX = 0.4f;
            public const float BRAKE_EPSILON = 0.005f;

            public const float WHEEL_BRAKE_MIN = 0.4f;
            public const float WHEEL_BRAKE_MID = 0.8f;
            public const float WHEEL_BRAKE_MAX = 1f;

            public const float WHEEL_THROTTLE_MIN = 0.5f;
            public const float WHEEL_THROTTLE_MID = 0.8f;
            public const float WHEEL_THROTTLE_MAX = 1f;

            public const float STEER_K_MIN = 0.025f;
            public const float STEER_K_MID = 0.1f;
            public const float STEER_K_MAX = 0.4f;
        }

        /* STEERING CONTROL ADJUSTMENT
         *
         * This readjusts a non-wheel stick to perform essentially the same as the wheel.
         * Keyboards etc simulate what the analog stick would reach if it had been pegged
         * for a few frames and peg out. This destroys the entire concept of having sensitivity
         * options, although thinking of games where the wheel is on walls, then pegging the
         * analog stick completely actually makes some sense. Xbox wrappers already perform this
         * readjustment, but the other platforms do not. Currently jamming on analog controls
         * is the only "fix" to this by apparently settings menus elsewhere cause the analog
         * stick to stop reaching maximum values anyway.
         *
         * Note that we can have a custom sensitive curve ourselves here.
         */
        static float tweak_steering_for_nonwheel (float val, float old_val)
        {
            var settings = DORNEMEX.GameState.GSProxy.playerState.GetSettingsData();

            // Slider above 0.5 picks a gain between STEER_K_MID and STEER_K_MAX; below it, between
            // STEER_K_MIN and STEER_K_MID.
            float k = 0f;

            if (settings.steeringSensitivity > 0.5f) {
                k = DORNEMEXMath.Map (0.5f, 1f, Consts.STEER_K_MID, Consts.STEER_K_MAX, settings.steeringSensitivity);
            } else {
                k = DORNEMEXMath.Map (0f, 0.5f, Consts.STEER_K_MIN, Consts.STEER_K_MID, settings.steeringSensitivity);
            }

            // Moves a fraction k of the way from last frame's value toward the raw value. For
            // example, old 0, raw 1, k 0.1 gives 0.1, then 0.19 the next step, so keyboards ramp
            // in instead of jumping to full lock.
            return (val-old_val)*k + old_val;
        }

        /* STEERING CONTROL ADJUSTMENT
         *
         * Here we assume the range of steering is the range of the wheel itself. For the sensitivity
         * slider, we interpret it as the X degree rotation to max angle of the wheel. If the experience
         * difference between using the same control for the wheel vs the analog stick is too great, then
         * we can adjust it, such that 0 sensitivity means MAX_ANGLE and 1 sensitivity means MIN_ANGLE.
         */
        static float tweak_steering_for_wheel (float val, float steering_range)
        {
            /* Hopefully if this is the case, then we bottom out.
             */
            float max_degrees_out = 0f;

            var settings = DORNEMEX.GameState.GSProxy.playerState.GetSettingsData();

            /* We map the upper half of the slider to MID-MAX and the lower half to MIN-MID
             * although the lower half is huge IMO (360 degrees is almost OK..)
             */			
            if (settings.wheelSteeringSensitivity >= 0.5f) {
                max_degrees_out = DORNEMEXMath.Map (0.5f, 1f, Consts.MID_ANGLE, Consts.MAX_ANGLE, settings.wheelSteeringSensitivity);
            } else {
                max_degrees_out = DORNEMEXMath.Map (0f, 0.5f, Consts.MIN_ANGLE, Consts.MID_ANGLE, settings.wheelSteeringSensitivity);
            }

            // Scales the raw value by the wheel's own range over the chosen full-lock angle, then
            // clamps to [-1, 1]. For example, a 900 degree wheel with a 180 degree setting gives a
            // factor of 5, so a raw 0.1 gives 0.5 and anything past 0.2 is full lock. If
            // steering_range is 0, as when no wheel was found, the output is always 0.
            return DORNEMEXMath.Bound ((steering_range/max_degrees_out)*val, -1.0f, 1.0f);
        }

        static float tweak_pedal_for_nonwheel (float val, float sensitivity, float min, float mid, float max, float old_val)
        {
            float scale = 0.0f;

            if (sensitivity > 0.5f) {
                scale = DORNEMEXMath.Map (0.5f, 1f, mid, max, sensitivity);
            } else {
                scale = DORNEMEXMath.Map (0f, 0.5f, min, mid, sensitivity);
            }

            // Rising input moves by the sensitivity gain. Falling input moves by a larger
            // fraction, (1+scale)/2, so the pedal releases faster than it presses. For example,
            // scale 0.1 releases at 0.55 of the gap per step.
            float tmp_val = 0f;
            if (val > old_val) {
                tmp_val = (val-old_val)*scale + old_val;
            } else {
                /* The adjusted linear function should intersect with the original y=x line at one point
                 * Then the region after should be distorted as given by the adjusting curve, so at there
                 * we move it back.
                 */
                tmp_val = ((val-old_val)*((1f+scale)/2f)) + old_val;
            }

            // THROTTLE_EPSILON applies to brake as well, since both go through this helper.
            if (tmp_val < Consts.THROTTLE_EPSILON) {
                tmp_val = 0f;
            }
            return tmp_val;
        }

        /* BRAKE CONTROL ADJUSTMENT
         *
         */
        static float tweak_brake_for_nonwheel (float val, float old_val, float sensitivity)
        {
            return tweak_pedal_for_nonwheel (val, sensitivity, Consts.BRAKE_K_MIN, Consts.BRAKE_K_MID, Consts.BRAKE_K_MAX, old_val);
        }

        /* THROTTLE CONTROL ADJUSTMENT
         */
        static float tweak_throttle_for_nonwheel (float val, float old_val, float sensitivity)
        {
            return tweak_pedal_for_nonwheel (val, sensitivity, Consts.THROTTLE_K_MIN, Consts.THROTTLE_K_MID, Consts.THROTTLE_K_MAX, old_val);
        }

        /* This is the standard version used by the wheel.
         */
        static float tweak_pedal_for_wheel (float val, float sensitivity, float min, float mid, float max)
        {
            float scale = 1f;
            // The slider is inverted here, so a higher sensitivity picks a smaller scale, and less
            // pedal travel then reaches full output.
            float sensitivity2 = 1f - sensitivity;

            if (sensitivity2 >= 0.5f) {
                scale = DORNEMEXMath.Map (0.5f, 1f, mid, max, sensitivity2);
            } else {
                scale = DORNEMEXMath.Map (0f, 0.5f, min, mid, sensitivity2);
            }

            // Maps pedal travel 0..scale onto 0..1. With WHEEL_THROTTLE_MIN 0.5, half travel
            // already reads as full throttle; any clamping past scale is up to Map.
            return DORNEMEXMath.Map(0,scale,0,1,val);
        }

        static float tweak_throttle_for_wheel (float val, float sensitivity)
        {
            return tweak_pedal_for_wheel (val, sensitivity, Consts.WHEEL_THROTTLE_MIN, Consts.WHEEL_THROTTLE_MID, Consts.WHEEL_THROTTLE_MAX);
        }

        static float tweak_brake_for_wheel (float val, float sensitivity)
        {
            return tweak_pedal_for_wheel (val, sensitivity, Consts.WHEEL_BRAKE_MIN, Consts.WHEEL_BRAKE_MID, Consts.WHEEL_BRAKE_MAX);
        }
 
        /// <summary>
        /// Wheels never treat a stick as a direction, because on a wheel L_STICK_X is the steering
        /// axis.
        /// </summary>
        static bool is_ui_dir_pressed (bool is_wheel, VirtualControllerState vstate,
            ControllerDigitalControlType dig, ControllerAnalogControlType ana, System.Func<float,bool> ana_test)
        {
            bool rv = vstate.GetButton(dig);
            if (!is_wheel && !rv) { // "analog as a dpad" for non-wheel cases
                rv = ana_test(vstate.GetAnalog(ana));
            }
            return rv;
        }
			
        static void set_directional_button (
            GameControllerState dst, VirtualControllerState src, bool enable_analog,
            GameDigitalControlType dst_analog, GameDigitalControlType dst_digital, GameDigitalControlType dst_merged,
            ControllerDigitalControlType src_digital, ControllerAnalogControlType src_analog, 
            System.Func<float,bool> ana_test)
        {
            // The local named ana holds the digital button and dgt holds the analog test; each is
            // written to its matching dst slot below.
            bool ana = src.GetButton(src_digital);
            bool dgt = enable_analog && ana_test(src.GetAnalog(src_analog));
            dst.SetButton (dst_digital, ana);
            dst.SetButton (dst_analog, dgt);
            dst.SetButton (dst_merged, dgt || ana);
        }

        /* Example: steering and throttle.
         * Send raw controls into the game mapped controls and run through adjustment functions
         * that are not pluggable.
         */
        private void convert_current_controls ()
        {
            var gc = curControls.gameControls;
            var vc = curControls.virtualControls;
            bool is_wheel = has_wheel();
            // Stick-as-dpad menu navigation is turned off while a wheel is in use, so turning the
            // wheel does not scroll menus.
            bool enable_analog = !is_wheel;

            set_directional_button (gc, vc, enable_analog,
                GameDigitalControlType.UI_ANALOG_UP, GameDigitalControlType.UI_DIGITAL_UP, GameDigitalControlType.UI_UP,
                ControllerDigitalControlType.DPAD_UP, ControllerAnalogControlType.L_STICK_Y, x => x > 0.7f);
            set_directional_button (gc, vc, enable_analog,
                GameDigitalControlType.UI_ANALOG_DOWN, GameDigitalControlType.UI_DIGITAL_DOWN, GameDigitalControlType.UI_DOWN,
                ControllerDigitalControlType.DPAD_DOWN, ControllerAnalogControlType.L_STICK_Y, x => x < -0.7f);
            set_directional_button (gc, vc, enable_analog,
                GameDigitalControlType.UI_ANALOG_LEFT, GameDigitalControlType.UI_DIGITAL_LEFT, GameDigitalControlType.UI_LEFT,
                ControllerDigitalControlType.DPAD_LEFT, ControllerAnalogControlType.L_STICK_X, x => x < -0.7f);
            set_directional_button (gc, vc, enable_analog,
                GameDigitalControlType.UI_ANALOG_RIGHT, GameDigitalControlType.UI_DIGITAL_RIGHT, GameDigitalControlType.UI_RIGHT,
                ControllerDigitalControlType.DPAD_RIGHT, ControllerAnalogControlType.L_STICK_X, x => x > 0.7f);
            // One physical button feeds several actions, for example SOUTH drives accept, skip,
            // race info and replay pause. The game state decides which of them is read.
            gc.SetButton(GameDigitalControlType.UI_ACCEPT,vc.GetButton(ControllerDigitalControlType.SOUTH));
            gc.SetButton(GameDigitalControlType.UI_SKIP_ANIMATION,vc.GetButton(ControllerDigitalControlType.SOUTH));
            gc.SetButton(GameDigitalControlType.UI_CANCEL,vc.GetButton(ControllerDigitalControlType.EAST));
            gc.SetButton(GameDigitalControlType.UI_ALT_1,vc.GetButton(ControllerDigitalControlType.WEST));
            gc.SetButton(GameDigitalControlType.UI_ALT_2,vc.GetButton(ControllerDigitalControlType.NORTH));
            gc.SetButton(GameDigitalControlType.UI_START,vc.GetButton(ControllerDigitalControlType.START));
            gc.SetButton(GameDigitalControlType.UI_SELECT,vc.GetButton(ControllerDigitalControlType.SELECT));
            gc.SetButton(GameDigitalControlType.UI_NEXT_PAGE,vc.GetButton(ControllerDigitalControlType.R_BUMPER));
            gc.SetButton(GameDigitalControlType.UI_PREV_PAGE,vc.GetButton(ControllerDigitalControlType.L_BUMPER));
            // Bumpers double as scroll buttons. On non-wheel devices the right stick past 0.7 also
            // scrolls.
            gc.SetButton(GameDigitalControlType.UI_SCROLL_UP,is_ui_dir_pressed(is_wheel,vc,
                ControllerDigitalControlType.L_BUMPER,
                ControllerAnalogControlType.R_STICK_Y, x => x > 0.7f));
            gc.SetButton(GameDigitalControlType.UI_SCROLL_DOWN,is_ui_dir_pressed(is_wheel,vc,
                ControllerDigitalControlType.R_BUMPER,
                ControllerAnalogControlType.R_STICK_Y, x => x < -0.7f));

            gc.SetButton(GameDigitalControlType.PAUSE,vc.GetButton(ControllerDigitalControlType.START));
            gc.SetButton(GameDigitalControlType.TOGGLE_MIRROR,vc.GetButton(ControllerDigitalControlType.NORTH));
            gc.SetButton(GameDigitalControlType.RACE_INFO,vc.GetButton(ControllerDigitalControlType.SOUTH));
            gc.SetButton(GameDigitalControlType.CAR_INFO,vc.GetButton(ControllerDigitalControlType.EAST));
            gc.SetButton(GameDigitalControlType.CHANGE_VIEW,vc.GetButton(ControllerDigitalControlType.WEST));
            gc.SetButton(GameDigitalControlType.SHIFT_UP,vc.GetButton(ControllerDigitalControlType.R_BUMPER));
            gc.SetButton(GameDigitalControlType.SHIFT_DOWN,vc.GetButton(ControllerDigitalControlType.L_BUMPER));
            gc.SetButton(GameDigitalControlType.HELP,vc.GetButton(ControllerDigitalControlType.SELECT));

            gc.SetButton(GameDigitalControlType.FREE_SHIFT_R,vc.GetButton(ControllerDigitalControlType.SHIFT_R));
            gc.SetButton(GameDigitalControlType.FREE_SHIFT_1,vc.GetButton(ControllerDigitalControlType.SHIFT_1));
            gc.SetButton(GameDigitalControlType.FREE_SHIFT_2,vc.GetButton(ControllerDigitalControlType.SHIFT_2));
            gc.SetButton(GameDigitalControlType.FREE_SHIFT_3,vc.GetButton(ControllerDigitalControlType.SHIFT_3));
            gc.SetButton(GameDigitalControlType.FREE_SHIFT_4,vc.GetButton(ControllerDigitalControlType.SHIFT_4));
            gc.SetButton(GameDigitalControlType.FREE_SHIFT_5,vc.GetButton(ControllerDigitalControlType.SHIFT_5));

            gc.SetButton(GameDigitalControlType.BLIMP_R_BUMPER,vc.GetButton(ControllerDigitalControlType.R_BUMPER));
            gc.SetButton(GameDigitalControlType.BLIMP_DPAD_LEFT,vc.GetButton(ControllerDigitalControlType.DPAD_LEFT));
            gc.SetButton(GameDigitalControlType.BLIMP_DPAD_RIGHT,vc.GetButton(ControllerDigitalControlType.DPAD_RIGHT));
            gc.SetButton(GameDigitalControlType.BLIMP_DPAD_UP,vc.GetButton(ControllerDigitalControlType.DPAD_UP));
            gc.SetButton(GameDigitalControlType.BLIMP_DPAD_DOWN,vc.GetButton(ControllerDigitalControlType.DPAD_DOWN));

            gc.SetButton(GameDigitalControlType.REPLAY_FF,vc.GetButton(ControllerDigitalControlType.R_BUMPER));
            gc.SetButton(GameDigitalControlType.REPLAY_REW,vc.GetButton(ControllerDigitalControlType.L_BUMPER));
            gc.SetButton(GameDigitalControlType.REPLAY_PAUSE,vc.GetButton(ControllerDigitalControlType.SOUTH));

            // Settings are read on every conversion, so slider changes apply on the next fixed
            // step.
            var settings = DORNEMEX.GameState.GSProxy.playerState.GetSettingsData();

            float steering_val = vc.GetAnalog (ControllerAnalogControlType.L_STICK_X);
            float throttle_val = vc.GetAnalog (ControllerAnalogControlType.R_TRIGGER);
            float brake_val = vc.GetAnalog (ControllerAnalogControlType.L_TRIGGER);
            float clutch_val = 0f;
            float look_val = vc.GetAnalog(ControllerAnalogControlType.R_STICK_X);

            // Wheel shaping is stateless. Non-wheel shaping depends on the previous step's output
            // held in lastControls.
            if (is_wheel) {
                steering_val = tweak_steering_for_wheel (steering_val, m_wheel_steering_range);
                throttle_val = tweak_throttle_for_wheel (throttle_val, settings.wheelThrottleSensitivity);
                brake_val = tweak_brake_for_wheel (brake_val, settings.wheelBrakeSensitivity);

                // The clutch is only read for a manual shifter setup with the clutch enabled;
                // otherwise it stays at 0.
                if (settings.wheelShiftType == DORNEMEX.GameState.Settings.ShiftType.SHIFTER &&
                    settings.wheelClutchOn &&
                    !settings.automaticTransmission) {
                    clutch_val = vc.GetAnalog(ControllerAnalogControlType.CLUTCH_PEDAL);
                }
            } else {
                var last_gc = lastControls.gameControls;
                steering_val = tweak_steering_for_nonwheel (steering_val, last_gc.GetAnalog(GameAnalogControlType.STEER));
                throttle_val = tweak_throttle_for_nonwheel (throttle_val, 
                    last_gc.GetAnalog(GameAnalogControlType.THROTTLE), 
                    settings.throttleSensitivity);
                brake_val = tweak_brake_for_nonwheel (brake_val, 
                    last_gc.GetAnalog(GameAnalogControlType.BRAKE), 
                    settings.brakeSensitivity);
            }
            gc.SetAnalog (GameAnalogControlType.STEER, steering_val);
            // Splits the signed axis into two 0..1 halves; for example, steer -0.4 gives
            // STEER_LEFT 0.4.
            gc.SetAnalog (GameAnalogControlType.STEER_LEFT, DORNEMEXMath.Map (0, -1f, 0f, 1f, steering_val));
            gc.SetAnalog (GameAnalogControlType.STEER_RIGHT, DORNEMEXMath.Map (0, 1f, 0, 1f, steering_val));
            gc.SetAnalog (GameAnalogControlType.THROTTLE, throttle_val);
            gc.SetAnalog (GameAnalogControlType.BRAKE, brake_val);
            gc.SetAnalog (GameAnalogControlType.CLUTCH, clutch_val);
            gc.SetAnalog (GameAnalogControlType.LOOK, look_val);
            gc.SetAnalog (GameAnalogControlType.LOOK_LEFT, DORNEMEXMath.Map(0,-1f,0f,1f,look_val));
            gc.SetAnalog (GameAnalogControlType.LOOK_RIGHT, DORNEMEXMath.Map(0,1f,0,1f,look_val));

            // Blimp and replay controls take raw values, so they bypass the sensitivity shaping.
            gc.SetAnalog (GameAnalogControlType.BLIMP_R_TRIGGER,vc.GetAnalog (ControllerAnalogControlType.R_TRIGGER));
            gc.SetAnalog (GameAnalogControlType.BLIMP_L_STICK_X,vc.GetAnalog(ControllerAnalogControlType.L_STICK_X));
            gc.SetAnalog (GameAnalogControlType.BLIMP_L_STICK_Y,vc.GetAnalog(ControllerAnalogControlType.L_STICK_Y));
            gc.SetAnalog (GameAnalogControlType.BLIMP_R_STICK_X,vc.GetAnalog(ControllerAnalogControlType.R_STICK_X));
            gc.SetAnalog (GameAnalogControlType.BLIMP_R_STICK_Y,vc.GetAnalog(ControllerAnalogControlType.R_STICK_Y));

            gc.SetAnalog (GameAnalogControlType.REPLAY_SHUTTLE,vc.GetAnalog (ControllerAnalogControlType.R_STICK_X));
        }

        private bool obey_wheel_hint ()
        {
            // On PC the wheel decision comes from the player's settings hint, not from detection.
            return PlatformProxy.platformFeatures.GetPlatformType().isPC;
        }


        /** Gets device properties from up-to-date device information.
         * Call this any time you update the device list (including
         * with ClearDevices()).
         */
        private void cache_device_info ()
        {
            // The first primary device and the first wheel in list order win; later ones are
            // ignored.
            m_primary_device = null;
            for (int i=0; i<m_devices.Count; ++i) {
                if (m_devices[i].IsPrimaryDevice ()) {
                    m_primary_device = m_devices[i];
                    break;
                }
            }
            m_has_wheel = false;
            // Reset to 0 when no wheel is present, which makes tweak_steering_for_wheel output 0.
            m_wheel_steering_range = 0f;
            for (int i=0; i<m_devices.Count; ++i) {
                if (m_devices [i].IsWheel ()) {
                    m_has_wheel = true;
                    m_wheel_steering_range = m_devices [i].GetWheelSteeringRange ();
                    break;
                }//is a wheel
            }
        }

        /** We never return true/false from an actual wheel device if it has a dpad device
         * associated with it, because we cannot emulate the "nice" extra responsiveness
         * functions that the
         * emulation has. Even simply using the hint just because the player's primary device is
         * a keboard would not work because [on Windows, for sure] we want to be able to retain the multiple
         * wheel behaviors in the options menu.
         */
        private bool has_wheel()
        {
            // When the hint applies, a wheel setting can be on with no wheel connected, and a
            // connected wheel can be ignored.
            if (obey_wheel_hint()) {
                return GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint;
            } else {
                return m_has_wheel;
            }
        }

        /* Not all UI controls should necessarily spam you with more events.
         */
        static bool is_control_repeatable (GameDigitalControlType c)
        {
            return c == GameDigitalControlType.UI_UP ||
                c == GameDigitalControlType.UI_DOWN ||
                c == GameDigitalControlType.UI_LEFT ||
                c == GameDigitalControlType.UI_RIGHT;
        }
        public void ClearDevices()
        {
            m_devices.Clear ();
            cache_device_info ();
        }

        public int GetNumDevices()
        {
            return m_devices.Count;
        }

        public void UpdateState()
        {
            // Swapping, rather than allocating, keeps the previous result available to the
            // non-wheel smoothing without garbage.
            var swap_ptr = lastControls;
            lastControls = curControls;
            curControls = swap_ptr;
            // With no devices, every control reads released or 0 and the smoothing decays toward
            // 0.
            curControls.Clear();
            for (int i=0; i<m_devices.Count; ++i) {
                m_dev_state_buffer.Clear ();
                m_devices[i].GetState(ref m_dev_state_buffer);
                curControls.virtualControls.Merge (m_dev_state_buffer);
            }
            convert_current_controls();
        }

        public void StorePrevState ()
        {
            // Only controls from UI_UP onward in enum order get hit and repeat tracking; any
            // earlier values never report a hit.
            for (var c=GameDigitalControlType.UI_UP; c<GameDigitalControlType.NUM_GAME_DIGITAL_CONTROLS; ++c)
            {
                m_button_hit[(int)c] = curControls.gameControls.GetButton(c) && !lastUIControls.gameControls.GetButton(c);
            }

            // Real time is used, so repeat timing ignores time scale and pause.
            float ts = UnityEngine.Time.realtimeSinceStartup;
            for (var c=GameDigitalControlType.UI_UP; c<GameDigitalControlType.NUM_GAME_DIGITAL_CONTROLS; ++c)
            {
                if (is_control_repeatable(c))
                {
                    if (curControls.gameControls.GetButton(c))
                    {
                        if (!lastUIControls.gameControls.GetButton(c))
                        {
                            // On first press the next repeat is scheduled 0.3 s out. After that
                            // each repeat comes 0.1 s apart, so about 10 per second while held.
                            m_repeat_times[(int)c] = ts + 0.3f;
                        }
                        else if (ts >= m_repeat_times[(int)c])
                        {
                            m_button_hit[(int)c] = true;
                            m_repeat_times[(int)c] = ts + 0.1f;
                        }
                    }
                    else
                    {
                        m_repeat_times[(int)c] = INVALID_REPEAT;
                    }
                }
            }

            // Must run after hit detection, because hits compare against the previous snapshot.
            lastUIControls.Copy(curControls);
        }

        public void DeassociateDevice (IMGIInputDevice d)
        {
            m_devices.Remove (d);
            cache_device_info ();
        }

        /// <summary>
        /// Triggers and the clutch are one-sided, 0..1; every other axis is signed, -1..1.
        /// </summary>
        public static void GetAnalogRange (ControllerAnalogControlType t, out float min, out float max)
        {
            switch (t)
            {
                case ControllerAnalogControlType.L_TRIGGER:
                case ControllerAnalogControlType.R_TRIGGER:
                case ControllerAnalogControlType.CLUTCH_PEDAL:
                    min = 0;
                    max = 1;
                    break;

                default:
                    min = -1;
                    max = 1;
                    break;
            }
        }

        /// <summary>
        /// Adding does not check for duplicates, so a device added twice is read and merged twice.
        /// </summary>
        void IPlayerControls.AssociateDevice (IMGIInputDevice d) {
            this.m_devices.Add (d);
            this.cache_device_info ();
        }
        bool IPlayerControls.HasAssociatedDevice (IMGIInputDevice d) {
            return this.m_devices.Contains (d);
        }
        void IPlayerControls.ClearAssociatedDevices (bool ignore_persistence) {
            // Iterates backwards so RemoveAt does not skip the element after a removed one.
            for (int index = this.m_devices.Count - 1; index >= 0; index--) {
                // Devices that persist their association survive unless ignore_persistence is set.
                if (ignore_persistence || !m_devices[index].DoesPersistAssociation()) {
                    this.m_devices.RemoveAt(index);
                }
            }
            this.cache_device_info ();
        }
        IGameControllerState IPlayerControls.GetGameControllerState () {
            return curControls.gameControls;
        }

        bool IPlayerControls.ButtonDown (GameDigitalControlType c) {
            // When UI input is globally disabled, every player reads as not pressed. The
            // IgnoringUIEnabled variants bypass this.
            if (!InputSys.Global ().IsUIEnabled ()) {
                return false;
            }
            return ((IPlayerControls)this).ButtonDownIgnoringUIEnabled (c);
        }
        bool IPlayerControls.ButtonHit (GameDigitalControlType c) {
            if (!InputSys.Global ().IsUIEnabled ()) {
                return false;
            }
            return ((IPlayerControls)this).ButtonHitIgnoringUIEnabled (c);
        }
        bool IPlayerControls.ButtonHitIgnoringUIEnabled (GameDigitalControlType c) {
            return this.m_button_hit[(int) c];
        }
        bool IPlayerControls.ButtonDownIgnoringUIEnabled (GameDigitalControlType c) {
            return this.curControls.gameControls.GetButton (c);
        }
        IMGIInputDevice IPlayerControls.GetPrimaryDevice () {
            return this.m_primary_device;
        }
        bool IPlayerControls.HasPrimaryDevice () {
            return this.m_primary_device != null;
        }
        bool IPlayerControls.HasWheel () {
            return this.has_wheel ();
        }
        void IPlayerControls.SetForceFeedback (float force) {
            for (int index = 0; index < this.m_devices.Count; index++) {
                var device = this.m_devices[index];
                device.SetForceFeedback(force);
            }
        }
        void IPlayerControls.SetRumble (float rumble1, float rumble2) {
            for (int index = 0; index < this.m_devices.Count; index++) {
                var device = this.m_devices[index];
                device.SetRumble(rumble1, rumble2);
            }
        }
        /// <summary>
        /// Force feedback, rumble and telemetry go to every associated device, not just the primary
        /// one.
        /// </summary>
        void IPlayerControls.NotifySpeedAndRPM (int speed, float rpm) {
            for (int index = 0; index < this.m_devices.Count; index++) {
                var device = this.m_devices[index];
                device.NotifySpeedAndRPM(speed, rpm);
            }
        }
        void IPlayerControls.ClearButtonHits () {
            for (var c=GameDigitalControlType.UI_UP; c<GameDigitalControlType.NUM_GAME_DIGITAL_CONTROLS; ++c)
            {
                // Marks everything as already held in the snapshot, so a button kept down yields
                // no new hit until it is released and pressed again.
                this.lastUIControls.gameControls.SetButton (c, true);
                this.m_button_hit[(int)c] = false;
            }
        }
    };
}
