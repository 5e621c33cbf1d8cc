/*
 * Runs one player's driver pick: choosing a persona, cycling its car paint jobs, and writing the
 * choice to the game state on accept. The handler sends string-named actions to its screen
 * (split-screen flag, button creation, left/right moves, driver display) and reads the highlighted
 * persona back as a payload. On entry it loads the player's stored driver into the display. In the
 * update loop, players other than 0 must first have a controller, assigned through a popup, before
 * any input is read. Cancel paths release the extra player's devices and reset the disconnect
 * monitor's player count, and each exit path hands focus back to player 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.GameState;
using DORNEMEX.Input;

namespace DORNEMEX.UI.Screens.Common_MachDriverSelection {
//================================================================================
    public class Common_MachDriverSelectionHandler : AMachScreenHandler<Common_MachDriverSelectionReturn> {
//================================================================================
        bool         m_is_split_screen = false;
        /// <summary>
        /// Index of the player being set up. It selects the entry in the selected-drivers table and
        /// the input controls; player 0 takes a different setup path in mach_update.
        /// </summary>
        int          m_player_idx;
        /// <summary>
        /// The current choice is kept locally while browsing and is written to the game state only
        /// when accept is pressed.
        /// </summary>
        PersonaId    m_selected_persona;
        CarAppearanceId m_selected_appearance;
        
        /// <summary>
        /// Appearances of the current persona, reloaded on each set_driver call. next_paintjob and
        /// set_car_appearance index into it, so it must hold at least one entry.
        /// </summary>
        List<CarAppearanceId> m_car_appearances;

        /// <summary>
        /// Single-player form: the split-screen display is off.
        /// </summary>
        public Common_MachDriverSelectionHandler(int player_idx) : 
            base( typeof(Common_MachDriverSelection).ToString() ) 
        {
            m_player_idx = player_idx;
            m_is_split_screen = false;
        }

        public Common_MachDriverSelectionHandler(int player_idx, bool is_split_screen) : 
            base( typeof(Common_MachDriverSelection).ToString() ) 
        {
            m_player_idx = player_idx;
            m_is_split_screen = is_split_screen;
        }

        /// <summary>
        /// Both actions run at once rather than as coroutines, and the split-screen flag is sent
        /// before CreateButtons.
        /// </summary>
        protected override void mach_init() {
            m_screen.DoImmediateAction("ShowSplitScreen", m_is_split_screen);
            m_screen.DoImmediateAction("CreateButtons",   m_player_idx);
        }

        /// <summary>
        /// The stored persona and appearance are loaded into the display before the base transition
        /// runs, so the screen opens on the saved choice.
        /// </summary>
        protected override IEnumerator mach_transition_on() {
            ISelectedDriverInfo di = GSProxy.gameState.GetSelectedDrivers()[m_player_idx];
            yield return set_driver(di.base_persona_id, di.appearance_id);
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update() {
            bool should_exit = false;

            // Players above 0 need their own controller; player 0 skips this setup.
            if( m_player_idx != 0 ) {
                // Leaving for another screen drops the extra player and returns an empty result at
                // once, without entering the input loop.
                if (ApplicationState.ShouldReturnToScreen()) {
                    clear_out_extra_player();
                    MachUIWindowManager.SetFocusPlayer(0);
                    SetReturnValue(new Common_MachDriverSelectionReturn());
                    yield break;
                }

                IPlayerControls pc = InputSys.Global().GetPlayerControls(m_player_idx);
                // With no primary device, the assignment popup runs, focus moves to this player,
                // and one frame passes before the popup's answer is read. Declining sets
                // should_exit, so the loop below never runs.
                if (!pc.HasPrimaryDevice()) {
                    MachPopup_ControllerAssignmentHandler popup = new MachPopup_ControllerAssignmentHandler(m_player_idx);
                    yield return MachUIWindowManager.DoScreen(popup);

                    MachUIWindowManager.SetFocusPlayer(m_player_idx);
                    yield return null;

                    if (!popup.retval.accept) {
                        should_exit = true;
                        SetReturnValue(new Common_MachDriverSelectionReturn());
                        clear_out_extra_player();
                    }
                } else {
                    // Presses already recorded are cleared so they are not read as accept or
                    // cancel. The monitor then counts players 0 through this one; for example,
                    // index 1 gives 2.
                    pc.ClearButtonHits();
                    MachUIWindowManager.SetFocusPlayer(m_player_idx);

                    IDisconnectedControllerMonitor monitor = get_disconnect_controller();
                    monitor.SetNumberPlayers(m_player_idx + 1);
                }
            } else if( PlatformProxy.platformFeatures.GetPlatformType().isPC ) {
                IList<IMGIInputDevice> devices = InputSys.Global().GetRegisteredDevices();
                IPlayerControls pc0 = InputSys.Global().GetPlayerControls(0);

                for( int i = 0; i < devices.Count; ++i ) {
                    IMGIInputDevice d = devices[i];
                    if( !pc0.HasAssociatedDevice(d) ) {
                        pc0.AssociateDevice(d);
                    }
                }
            }


            // One input is handled per pass, and the final else waits a frame, so the loop runs
            // once per frame while idle.
            while( !should_exit)
            {
                if(m_input_state.ACCEPT_BTN) {
                    Common_MachDriverSelectionReturn retVal = new Common_MachDriverSelectionReturn();
                    retVal.selection = Common_MachDriverSelectionReturn.ReturnValue.FORWARD;
                    SetReturnValue(retVal);
                    // Only accept stores the persona and appearance in the game state; cancel
                    // leaves the stored driver as it was.
                    GSProxy.gameState.GetSelectedDrivers().Set(m_player_idx, m_selected_persona, m_selected_appearance);

                    should_exit = true;
                } else if(m_input_state.CANCEL_BTN) {
                    SetReturnValue(new Common_MachDriverSelectionReturn());
                    should_exit = true;

                    clear_out_extra_player();
                } else if(m_input_state.LEFT) {
                    // The screen moves its highlight first, then its payload gives the new
                    // persona, whose paint job resets through switch_persona.
                    yield return m_screen.DoAction("SelectLeft");

                    PersonaId next_persona_id = m_screen.GetValue<PersonaId>("GetSelectedPayload");
                    yield return switch_persona(next_persona_id);
                } else if(m_input_state.RIGHT) {
                    yield return m_screen.DoAction("SelectRight");

                    PersonaId next_persona_id = m_screen.GetValue<PersonaId>("GetSelectedPayload");
                    yield return switch_persona(next_persona_id);
                } else if(m_input_state.ALT1_BTN) {
                    yield return next_paintjob();
                } else {
                    yield return null;
                }
            }
            MachUIWindowManager.SetFocusPlayer(0);
            yield break;
        }

        /// <summary>
        /// The exit value is an empty return with the selection left at its default, the same as on
        /// cancel.
        /// </summary>
        public override Common_MachDriverSelectionReturn GetExitValue() {
            return new Common_MachDriverSelectionReturn();
        }

        /// <summary>
        /// The appearance is set before m_selected_persona changes. display_paintjob is true only
        /// with more than one appearance, so a persona with a single paint job gets false.
        /// </summary>
        private IEnumerator set_driver(PersonaId persona_id, CarAppearanceId appearance_id) {
            m_car_appearances = CarAppearanceManager.GetCarAppearancesForPersona(persona_id);
            yield return set_car_appearance(persona_id, appearance_id);
            m_selected_persona = persona_id;

            DriverDisplayStruct driver_display = new DriverDisplayStruct(persona_id, m_car_appearances.Count > 1);
            yield return m_screen.DoAction("SetDriverDisplay", driver_display);
        }

        /// <summary>
        /// Passing INVALID_ID makes set_car_appearance fall back to the first appearance, unless
        /// the list holds that id.
        /// </summary>
        private IEnumerator switch_persona(PersonaId id) {
            yield return set_driver(id, CarAppearanceId.INVALID_ID);
        }

        /// <summary>
        /// Steps to the next appearance with wrap-around: with 3 entries and the current one at
        /// index 2, the index becomes 3 % 3 = 0. If the current one is missing, FindIndex gives -1
        /// and the step lands on 0. The inner coroutine is returned directly rather than yielded.
        /// </summary>
        private IEnumerator next_paintjob() {
            int index = m_car_appearances.FindIndex(x => x == m_selected_appearance);
            index++;
            index = index % m_car_appearances.Count;

            return set_car_appearance(m_selected_persona, m_car_appearances[index]);
        }

        private IEnumerator set_car_appearance(PersonaId persona_id, CarAppearanceId appearance_id) {
            // When Find has no match, the first appearance is used, so m_selected_appearance ends
            // up holding an id from the current list.
            CarAppearanceId selected = m_car_appearances.Find(x => x == appearance_id);
            if(selected == null) {
                appearance_id = m_car_appearances[0];
            }

            m_selected_appearance = appearance_id;
            yield return UICar.SetCarAppearance(appearance_id);
        }

        /// <summary>
        /// The monitor keeps the players below this one: index 2 leaves 2, while index 0 or 1
        /// leaves the minimum of 1. Only non-zero players lose their device bindings.
        /// </summary>
        private void clear_out_extra_player() {
            IDisconnectedControllerMonitor monitor = get_disconnect_controller();
            monitor.SetNumberPlayers(Mathf.Max(1, m_player_idx));

            if( m_player_idx != 0 ) {
                InputSys.Global().GetPlayerControls(m_player_idx).ClearAssociatedDevices(true);
            }
        }

        private IDisconnectedControllerMonitor get_disconnect_controller() {
            return PlatformProxy.platformUserFeatures.GetDisconnectedControllerMonitor();
        }
    }

    /// <summary>
    /// Payload for SetDriverDisplay: the persona to show and whether its paint job can be changed.
    /// </summary>
    public struct DriverDisplayStruct {
        public PersonaId persona_id;
        public bool      display_paintjob;

        public DriverDisplayStruct(PersonaId persona_id, bool display_paintjob) {
            this.persona_id      = persona_id;
            this.display_paintjob = display_paintjob;
        }
    }
}
