/*
 * Plays the rival explanation popup's open and close animations. It registers no messages, so the
 * screen shows only its authored content. Each transition runs the base transition first and then
 * a non-looping, non-skippable animator state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORNEMEX.UI.Screens.Popups.Career_RivalExplanation_Popup {
	public class Career_RivalExplanation_Popup : DORNEMEX.UI.MachUI.AMachScreen {

		//--UI Components---------------------------------------------------------
		[SerializeField]
		private Animator m_anim;
		//------------------------------------------------------------------------

		//Transition constants
		private const string ANIM_TRANSITION_ON = "TransitionOn";
		private const string ANIM_TRANSITION_OFF = "TransitionOff";
		private const bool IS_SKIPPABLE = false;
		private const bool IS_LOOPING = false;

		protected override void mach_init() {
			base.mach_init();
		}

		protected override IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();

			DORNEMEXAnimator transition_on = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_ON, IS_LOOPING );
			yield return m_anim_system.PlayTransition( transition_on, IS_SKIPPABLE );
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();

			DORNEMEXAnimator transition_off = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_OFF, IS_LOOPING );
			yield return m_anim_system.PlayTransition( transition_off, IS_SKIPPABLE );
		}
	}
}
