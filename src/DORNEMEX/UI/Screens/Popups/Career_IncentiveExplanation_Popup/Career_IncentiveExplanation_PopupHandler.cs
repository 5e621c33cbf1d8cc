/*
 * Steps the explanation popup through its pages in order and closes it after the last one. The
 * page counter starts at zero and is sent to the screen before the first open animation. Each
 * accept press then either moves to the next page with a close, swap and reopen sequence, or ends
 * the update loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveExplanation_Popup {
	public class Career_IncentiveExplanation_PopupReturn : HandlerReturn {
		public bool accept = false;
	}

	public class Career_IncentiveExplanation_PopupHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Career_IncentiveExplanation_PopupReturn> {

		private int m_screen_count;
		private const int MAX_SCREEN_COUNT = 2;


		public Career_IncentiveExplanation_PopupReturn retval = new Career_IncentiveExplanation_PopupReturn();

		public Career_IncentiveExplanation_PopupHandler() : base( typeof( Career_IncentiveExplanation_Popup ).ToString() ) {

		}

		protected override IEnumerator mach_transition_on() {
			m_screen.DoImmediateAction<int>( "SetDisplay", m_screen_count );

			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update() {
			bool should_exit = false;

			while( !should_exit ) {
				if( m_input_state.ACCEPT_BTN ) {
					// The counter is raised before the limit test. With MAX_SCREEN_COUNT of 2, the
					// first press raises it to 1, closes, switches to page 1 and reopens. The
					// second press raises it to 2, which fails the test and ends the loop.
					m_screen_count++;
					if( m_screen_count < MAX_SCREEN_COUNT ) {
						yield return base.mach_transition_off();
						m_screen.DoImmediateAction<int>( "SetDisplay", m_screen_count );
						yield return base.mach_transition_on();
						// Input is cleared after the swap, so the next page waits for a new press.
						ClearInput();
					}
					else {
						should_exit = true;
					}
				}
				yield return null;
			}
		}

		protected override IEnumerator mach_transition_off() {
			m_should_block_on_transtion_off = false;
			yield return base.mach_transition_off();
		}

		public override Career_IncentiveExplanation_PopupReturn GetExitValue() {
			return new Career_IncentiveExplanation_PopupReturn();
		}
	}
}
