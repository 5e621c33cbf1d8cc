/*
 * Uses the generic popup screen to ask a player to claim a controller. It shows PLAYER n with a
 * prompt, then each frame looks for a device pressing the south button and, if that device is
 * available, moves it to this player. The wait ends when the player has a primary device or when
 * cancel is pressed. It then sets the disconnected-controller monitor's player count; on cancel it
 * lowers that count and, for players other than the first, clears their devices.
 */
using System.Collections;
using UnityEngine;

using DORNEMEX;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.UIStateMachine;
using DORNEMEX.UI.Elements;
using DORNEMEX.GameState.Settings;

using DORNEMEX.Input;

namespace DORNEMEX.UI.Screens.Popups.MachPopup
{
    public class MachPopup_ControllerAssignmentReturn : HandlerReturn
    {
        public bool accept;
    }

    public class MachPopup_ControllerAssignmentHandler : AMachScreenHandler<MachPopup_ControllerAssignmentReturn>
    {
        private PopupButtonState m_accept_state;
        private PopupButtonState m_cancel_state;

        public MachPopup_ControllerAssignmentReturn retval = new MachPopup_ControllerAssignmentReturn();
        private string m_title = "Save Changes";
        private string m_message = "Would you like to save your changes?";
        private string m_accept_text = "Accept";
        private string m_cancel_text = "Cancel";

        private int m_player_idx;
        public MachPopup_ControllerAssignmentHandler(int player_idx) : base(typeof(MachPopup).ToString())
        {
            m_player_idx = player_idx;
            // The title counts players from 1, so index 0 shows PLAYER 1.
            m_title = "PLAYER " + (m_player_idx + 1);
            m_message = "Press the \"Accept\" button on your controller.";
        }

        /// <summary>
        /// A device qualifies if no player owns it, or on PC regardless of ownership.
        /// </summary>
        private bool is_device_available(IMGIInputDevice d)
        {
            return !InputSys.Global().AnyPlayerOwnsDevice(d) || PlatformProxy.platformFeatures.GetPlatformType().isPC;
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return refresh_screen(true);
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool cancel_requested = false;
            IPlayerControls pc = InputSys.Global().GetPlayerControls(m_player_idx);

            while (!pc.HasPrimaryDevice())
            {
                if (m_input_state.CANCEL_BTN)
                {
                    cancel_requested = true;
                    break;
                }

                var controller_mon = PlatformProxy.platformUserFeatures.GetDisconnectedControllerMonitor();
                // Devices are only picked up while the monitor reports -1 as the disconnected
                // player index.
                if (controller_mon.GetDisconnectedControllerPlayerIdx() == -1)
                {
                    var device = InputSys.Global().FindDevicePressingButton(ControllerDigitalControlType.SOUTH);
                    if (device != null && is_device_available(device))
                    {
                        // Any other association of the device is cleared before it is given to
                        // this player.
                        InputSys.Global().ClearDeviceAssociations(device);
                        pc.AssociateDevice(device);
                    }
                }

                yield return null;
            }

            pc.ClearButtonHits();
            var controller_monitor = PlatformProxy.platformUserFeatures.GetDisconnectedControllerMonitor();
            controller_monitor.SetNumberPlayers(m_player_idx + 1);

            retval.accept = !cancel_requested;
            if (cancel_requested)
            {
                // On cancel the count drops back: for index 2 it goes from 3 to 2, and for index 0
                // Mathf.Max keeps it at 1 rather than 0.
                controller_monitor.SetNumberPlayers(Mathf.Max(1, m_player_idx));

                // Player 0 keeps its devices on cancel.
                if (m_player_idx != 0) { InputSys.Global().GetPlayerControls(m_player_idx).ClearAssociatedDevices(true); }
            }
            SetReturnValue(retval);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
        }

        public override MachPopup_ControllerAssignmentReturn GetExitValue()
        {
            return new MachPopup_ControllerAssignmentReturn();
        }

        private IEnumerator refresh_screen(bool show_accept)
        {
            m_accept_state = show_accept ? PopupButtonState.SHOW : PopupButtonState.HIDE;
            PopupDisplayParams displayInfo = new PopupDisplayParams(m_title, m_message, m_accept_state, m_accept_text, m_cancel_state, m_cancel_text);
            yield return m_screen.DoAction("SetDisplay", displayInfo);
        }
    }
}
