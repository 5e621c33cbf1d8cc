/*
 * A popup screen whose only state is its animator. Each transition builds a fresh DORNEMEXAnimator
 * on the popup for the on or off clip and waits while the animation system plays it.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using UnityEngine;

namespace DORNEMEX.UI.Screens.Intro_MachShowDriverLicense
{
	public class Intro_MachShowDriverLicense : AMachScreen
	{
		[SerializeField]
		private Animator m_driver_license_popup = null;

		const string ANIM_TRANSITION_ON = "IntroPopupTransitionOn";
		const string ANIM_TRANSITION_OFF = "IntroPopupTransitionOff";

		protected override IEnumerator mach_transition_on()
		{
			var transition_on = new DORNEMEXAnimator( m_driver_license_popup, ANIM_TRANSITION_ON, false );
			yield return m_anim_system.PlayTransition( transition_on, false );
		}

		protected override IEnumerator mach_transition_off()
		{
			var transition_off = new DORNEMEXAnimator( m_driver_license_popup, ANIM_TRANSITION_OFF, false );
			yield return m_anim_system.PlayTransition( transition_off, false );
		}
	}
}
