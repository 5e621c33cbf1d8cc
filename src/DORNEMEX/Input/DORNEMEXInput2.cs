/*
 * Owns the registered input devices and two player control sets, and drives their per-frame
 * processing. Devices are registered here globally, then associated with individual players;
 * deregistering strips a device from every player before dropping it. SetUpdateMode chooses which
 * fixed-step event calls update_states, so each step every player merges its devices' states and
 * converts them to game controls. The late-update hook then calls store_prev_states, which turns
 * those polled states into button hits. MessageRelay raises none of these events until AppManager
 * reports it is initialised.
 */
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.Globals;

namespace DORNEMEX.Input
{
    /// <summary>
    /// Root object for controlling an DORNEMEX game project.
    /// This handles the low-level interface to platform specific
    /// input devices and mapping that to the high-level interface of game controls.
    /// This is perhaps more similar to something you would see when accessing SportsGameState.
    /// It's used to define all the general systems of control that are played on - player 1, player 2,
    /// UI, etc.
    /// </summary>
    public class DORNEMEXInput2 : IInputSystem
    {
        private InputSystemUpdateModeType m_update_mode;
        private List<IMGIInputDevice> m_devices = new List<IMGIInputDevice>();
        /// <summary>
        /// Exactly two players, so GetPlayerControls accepts only indices 0 and 1; any other index
        /// throws.
        /// </summary>
        private PlayerControls[] m_player_controls = new PlayerControls[2] ;
        private bool m_enabled = true;

        public DORNEMEXInput2()
        {
            for (int i=0; i<m_player_controls.Length; ++i) {
                m_player_controls [i] = new PlayerControls ();
            }
            // Subscribed only after both players exist, because the handler calls into every
            // element of the array.
            MessageRelay.Instance.e_OnLateUpdate += store_prev_states;
            ((IInputSystem)this).SetUpdateMode (AppManager.AppRunModeIsGameProject()
                ?InputSystemUpdateModeType.UI
                :InputSystemUpdateModeType.AT_TRACK);
        }

        private void update_states()
        {
            for (int i=0; i<m_player_controls.Length; ++i) {
                if (m_player_controls[i] != null) {
                    m_player_controls[i].UpdateState ();
                }
            }
        }

        private void store_prev_states ()
        {
            for (int i=0; i<m_player_controls.Length; ++i) {
                if (m_player_controls[i] != null) {
                    m_player_controls[i].StorePrevState ();
                }
            }
        }

        /// <summary>
        /// Each player holding the device drops it and recaches its primary device and wheel flags;
        /// only then does the device leave the global list.
        /// </summary>
        private void deregister_device (IMGIInputDevice d)
        {
            for (int i=0; i<m_player_controls.Length; ++i)
            {
                IPlayerControls x = m_player_controls[i];
                if (x.HasAssociatedDevice(d)) {
                    m_player_controls [i].DeassociateDevice (d);
                }
            }
            m_devices.Remove (d);
        }

        void IInputSystem.ClearAllDeviceAssociations () {
            for (int index = 0; index < this.m_player_controls.Length; index++) {
                IPlayerControls controls = m_player_controls[index];
                controls.ClearAssociatedDevices(false);
            }
        }
        void IInputSystem.SetUIEnabled (bool enabled) {
            // Only stored here; PlayerControls.ButtonDown and ButtonHit read it through
            // InputSys.Global and report false while it is off.
            this.m_enabled = enabled;
        }
        bool IInputSystem.IsUIEnabled () {
            return this.m_enabled;
        }
        void IInputSystem.SetUpdateMode (InputSystemUpdateModeType mode) {
            this.m_update_mode = mode;
            // On track, polling moves to the race relayer's early fixed update, so the
            // MessageRelay subscription is removed first and states are not updated twice per
            // step. With no relayer instantiated, no event drives update_states in this mode.
            if (this.m_update_mode == InputSystemUpdateModeType.AT_TRACK) {
                MessageRelay.Instance.e_OnFixedUpdate -= this.update_states;
                if (DORNEMEXRaceMessageRelayer.IsInstantiated) {
                    DORNEMEXRaceMessageRelayer.Instance.e_OnEarlyFixedUpdate += this.update_states;
                }
            } else {
                // Unsubscribing a handler that was never added has no effect, so switching from
                // either mode is harmless.
                if (DORNEMEXRaceMessageRelayer.IsInstantiated) {
                    DORNEMEXRaceMessageRelayer.Instance.e_OnEarlyFixedUpdate -= this.update_states;
                }
                MessageRelay.Instance.e_OnFixedUpdate += this.update_states;
            }
        }
        void IInputSystem.RegisterDevice (IMGIInputDevice d) {
            this.m_devices.Add (d);
        }
        void IInputSystem.DeregisterDevice (IMGIInputDevice d) {
            this.deregister_device (d);
        }
        void IInputSystem.DeregisterAllDevices () {
            ((IInputSystem)this).ClearAllDeviceAssociations();
            // Walks backwards because deregister_device removes from m_devices inside the loop,
            // which keeps the lower indices valid.
            for (int index = this.m_devices.Count - 1; index >= 0; index--) {
                var device = this.m_devices[index];
                this.deregister_device(device);
            }
        }
        /// <summary>
        /// True if either player currently holds the device.
        /// </summary>
        bool IInputSystem.AnyPlayerOwnsDevice (IMGIInputDevice d) {
            for (int index = 0; index < this.m_player_controls.Length; index++) {
                IPlayerControls controls = this.m_player_controls[index];
                if (controls.HasAssociatedDevice(d)) {
                    return true;
                }
            }
            return false;
        }
        void IInputSystem.ClearDeviceAssociations (IMGIInputDevice d) {
            for (int index = 0; index < this.m_player_controls.Length; index++) {
                IPlayerControls controls = this.m_player_controls[index];
                if (controls.HasAssociatedDevice(d)) {
                    this.m_player_controls[index].DeassociateDevice(d);
                }
            }
        }
        IList<IMGIInputDevice> IInputSystem.GetRegisteredDevices () {
            // A read-only wrapper over the live list, so it reflects later registrations and
            // removals.
            return this.m_devices.AsReadOnly ();
        }
        /// <summary>
        /// Counts every registered device, whether or not a player owns it.
        /// </summary>
        int IInputSystem.GetNumberPrimaryDevicesRegistered () {
            int num_registered = 0;
            for (int index = 0; index < this.m_devices.Count; index++) {
                if (this.m_devices[index].IsPrimaryDevice()) {
                    num_registered++;
                }
            }
            return num_registered;
        }

        IMGIInputDevice IInputSystem.FindDevicePressingButton (ControllerDigitalControlType b) {
            // One buffer is reused across devices; the first device in registration order
            // reporting the button wins, and null means none was pressed.
            VirtualControllerState device = new VirtualControllerState();
            for (int index = 0; index < this.m_devices.Count; index++) {
                this.m_devices[index].GetState(ref device);
                if (device.GetButton(b)) {
                    return this.m_devices[index];
                }
            }
            return null;
        }

        IPlayerControls IInputSystem.GetPlayerControls (int player_idx) {
            return this.m_player_controls[player_idx];
        }
        // Debug key queries are not supported by this input system
        bool IInputSystem.Debug_GetKeyDown (UnityEngine.KeyCode key) { return false; }
        /// <summary>
        /// Always false for both debug queries.
        /// </summary>
        bool IInputSystem.Debug_GetKeyHit (UnityEngine.KeyCode key) { return false; }
    }
}
