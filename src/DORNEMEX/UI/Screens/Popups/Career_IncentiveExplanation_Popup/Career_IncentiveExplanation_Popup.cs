/*
 * Shows one of several prebuilt pages of an explanation popup and plays its open and close
 * animations. A handler picks the page by sending the "SetDisplay" message with a page index,
 * which mach_init registers as an immediate action. Each transition runs the base transition first
 * and then plays a non-looping, non-skippable animator state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveExplanation_Popup {
	public class Career_IncentiveExplanation_Popup : DORNEMEX.UI.MachUI.AMachScreen {

		//--UI Components---------------------------------------------------------
		[SerializeField]
		private GameObject[] m_displays;
		[SerializeField]
		private Animator m_anim;
		//------------------------------------------------------------------------

		//Transition constants
		private const string ANIM_TRANSITION_ON = "TransitionOn";
		private const string ANIM_TRANSITION_OFF = "TransitionOff";
		private const bool IS_SKIPPABLE = false;
		private const bool IS_LOOPING = false;


		// start of private constant areas

		private const float SPACE_AROUND_MESSAGE = 26f;

		// end of private constant areas

		protected override void mach_init() {
			base.mach_init();

			m_msg_handler_registry.RegisterImmediateAction<int>( "SetDisplay", set_display );
		}

		protected override System.Collections.IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();

			DORNEMEXAnimator transition_on = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_ON, IS_LOOPING );
			yield return m_anim_system.PlayTransition( transition_on, IS_SKIPPABLE );
		}

		protected override System.Collections.IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();

			DORNEMEXAnimator transition_off = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_OFF, IS_LOOPING );
			yield return m_anim_system.PlayTransition( transition_off, IS_SKIPPABLE );
		}

		/// <summary>
		/// Activates only the page whose array position equals screen_index and deactivates the
		/// rest. With three pages and index 1, pages 0 and 2 are hidden. An index outside the array
		/// hides every page.
		/// </summary>
		private void set_display(int screen_index) {
			for( int i = 0; i < m_displays.Length; i++ ) {
				m_displays[i].SetActive( i == screen_index );
			}
		}

	}
}
