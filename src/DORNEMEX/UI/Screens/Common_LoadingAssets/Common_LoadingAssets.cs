/*
 * Shows a loading message on top of the screen underneath. Its handler sets the text once through
 * the SetText immediate action, and the transitions play the on and off animations of the screen's
 * animator.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Common_LoadingAssets
{
	/// <summary>
	/// A loading message over the screen underneath, while its handler's routine runs.
	/// </summary>
	public class Common_LoadingAssets : AMachScreen
	{
		[SerializeField] Text m_text;
		[SerializeField] Animator m_anim;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterImmediateAction<string>("SetText", set_text);
		}

		protected override IEnumerator mach_transition_on()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON));
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF));
		}

		/// <summary>
		/// Replaces the whole text rather than adding to it.
		/// </summary>
		void set_text(string text) { m_text.text = text; }
	}
}
