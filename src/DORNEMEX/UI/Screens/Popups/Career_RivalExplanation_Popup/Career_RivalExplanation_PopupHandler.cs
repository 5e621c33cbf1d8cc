/*
 * Keeps the rival explanation popup open until accept is pressed, then closes it. The
 * constructor's is_last_popup value is stored and, on close, copied into
 * m_should_block_on_transtion_off before the base close runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace DORNEMEX.UI.Screens.Popups.Career_RivalExplanation_Popup {
	public class Career_RivalExplanation_PopupReturn : HandlerReturn {
	}

	public class Career_RivalExplanation_PopupHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Career_RivalExplanation_PopupReturn> {
		
		private bool m_close_darkener = true;
		public Career_RivalExplanation_PopupReturn retval = new Career_RivalExplanation_PopupReturn();

		public Career_RivalExplanation_PopupHandler(bool is_last_popup) : base( typeof( Career_RivalExplanation_Popup ).ToString() ) {
			m_close_darkener = is_last_popup;
		}

		protected override IEnumerator mach_update() {
			bool should_exit = false;

			while( !should_exit ) {
				if( m_input_state.ACCEPT_BTN ) {
					should_exit = true;
				}
				yield return null;
			}
		}

		protected override IEnumerator mach_transition_off() {
			// Set just before the base close, so that transition reads this popup's own value.
			m_should_block_on_transtion_off = m_close_darkener;
			yield return base.mach_transition_off();
		}

		public override Career_RivalExplanation_PopupReturn GetExitValue() {
			return new Career_RivalExplanation_PopupReturn();
		}
	}
}
