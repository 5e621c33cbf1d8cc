/*
 * Shows the simulated race result popup for the SimResultDisplay passed to the constructor, and
 * closes it when accept is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace DORNEMEX.UI.Screens.Popups.Career_SimResult_Popup {
	public class Career_SimResult_PopupReturn : HandlerReturn {
	}

	public class Career_SimResult_PopupHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Career_SimResult_PopupReturn> {

		public GameState.SimResultDisplay m_sim_result;
		
		public Career_SimResult_PopupReturn retval = new Career_SimResult_PopupReturn();

		public Career_SimResult_PopupHandler( GameState.SimResultDisplay sim_result ) : base( typeof( Career_SimResult_Popup ).ToString() ) {
			m_sim_result = sim_result;
		}

		protected override void mach_init() {
			base.mach_init();
			// The result is sent to the screen during init, after base.mach_init, so the screen is
			// filled before the open transition plays.
			m_screen.DoImmediateAction<GameState.SimResultDisplay>( "SetDisplay", m_sim_result );
		}

		protected override IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update() {
			bool exit = false;
			while( !exit ) {
				if( m_input_state.ACCEPT_BTN ) {
					exit = true;
				}

				yield return null;
			}
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();
		}

		public override Career_SimResult_PopupReturn GetExitValue() {
			return new Career_SimResult_PopupReturn();
		}
	}
}
