/*
 * A welcome popup that fills its message at init with the name of player 0 from the game state
 * proxy. On each transition it plays the on or off clip on the popup animator through a freshly
 * created animator wrapper and waits for it to finish.
 */
using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Intro_MachWelcome
{
	public class Intro_MachWelcome : AMachScreen
	{
		[SerializeField]
		private Animator m_welcome_popup = null;

		[SerializeField]
		private Text m_welcome_message = null;  

		const string ANIM_TRANSITION_ON = "IntroPopupTransitionOn";
		const string ANIM_TRANSITION_OFF = "IntroPopupTransitionOff";

		protected override void mach_init()
		{
			string player_name = GSProxy.GetPlayerName( 0 );
			// The name is read once in mach_init, so a later name change appears only when the
			// screen is initialized again.
			m_welcome_message.text = "Welcome " + player_name + "! To get started, let's set up your NASCAR Heat player profile.";
		}

		protected override IEnumerator mach_transition_off()
		{
			var transition_off = new DORNEMEXAnimator( m_welcome_popup, ANIM_TRANSITION_OFF, false );
			yield return m_anim_system.PlayTransition( transition_off, false );
		}

		protected override IEnumerator mach_transition_on()
		{
			var transition_on = new DORNEMEXAnimator( m_welcome_popup, ANIM_TRANSITION_ON, false );
			yield return m_anim_system.PlayTransition( transition_on, false );
		}
	}
}
