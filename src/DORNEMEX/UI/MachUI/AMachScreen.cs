using System.Collections;
using UnityEngine;

namespace DORNEMEX.UI.MachUI
{
	/// <summary>
	/// A screen: what it shows and how it moves on and off. Its handler drives it through the
	/// messages it registers.
	/// </summary>
	public abstract class AMachScreen : MonoBehaviour
	{
		protected DORNEMEXAnimationSystem m_anim_system = new DORNEMEXAnimationSystem();
		protected MessageHandlerRegistry m_msg_handler_registry = new MessageHandlerRegistry();
		internal bool m_skip_transition_off;

		internal MessageHandlerRegistry registry { get { return m_msg_handler_registry; } }
		internal DORNEMEXAnimationSystem anim_system { get { return m_anim_system; } }

		protected virtual void mach_init() { }

		protected virtual IEnumerator mach_transition_on() { yield break; }

		protected virtual IEnumerator mach_transition_off() { yield break; }

		/// <summary>
		/// The screen's own transition on is also there for its handler to ask for, as "TransitionOn".
		/// </summary>
		internal void init()
		{
			m_msg_handler_registry.RegisterAction("TransitionOn", mach_transition_on);
			mach_init();
		}

		internal IEnumerator run_transition_on() { return mach_transition_on(); }

		internal IEnumerator run_transition_off() { return m_skip_transition_off ? null : mach_transition_off(); }
	}

	/// <summary>
	/// The handler's way to its screen.
	/// </summary>
	public class MachScreenProxy
	{
		readonly AMachScreen m_screen;

		internal MachScreenProxy(AMachScreen screen) { m_screen = screen; }

		public IEnumerator DoAction(string action) { return m_screen.registry.DoAction(action); }
		public IEnumerator DoAction<T>(string action, T arg) { return m_screen.registry.DoAction(action, arg); }
		public void DoImmediateAction(string action) { m_screen.registry.DoImmediateAction(action); }
		public void DoImmediateAction<T>(string action, T arg) { m_screen.registry.DoImmediateAction(action, arg); }
		public T GetValue<T>(string request) { return m_screen.registry.GetValue<T>(request); }
		public TOut GetValue<TIn, TOut>(string request, TIn arg) { return m_screen.registry.GetValue<TIn, TOut>(request, arg); }

		/// <summary>
		/// The screen then goes without its transition off.
		/// </summary>
		public void SetSkipTransitionOff(bool skip) { m_screen.m_skip_transition_off = skip; }

		internal IEnumerator run_transition_on() { return m_screen.run_transition_on(); }
		internal IEnumerator run_transition_off() { return m_screen.run_transition_off(); }
	}
}
