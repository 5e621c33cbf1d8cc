using System.Collections;
using DORNEMEX.UI.Screens;
using UnityEngine;

namespace DORNEMEX.UI.MachUI
{
	/// <summary>
	/// What the window manager runs: a handler and the screen it names.
	/// </summary>
	public interface IScreenHandler
	{
		string GetScreenName();
		void Init(GameObject screen);
		IEnumerator TransitionOn();
		IEnumerator Update();
		IEnumerator TransitionOff();
		bool BlocksOnTransitionOff();
		bool TransitionOffWaitsForNextScreen();
		void ReadInput(DORNEMEX.Input.IPlayerControls player);
		void ClearInputState();
	}

	/// <summary>
	/// The logic of one screen: it reads the player's input, drives its screen and hands back a T.
	/// </summary>
	public abstract class AMachScreenHandler<T> : IScreenHandler where T : HandlerReturn
	{
		protected MachInput m_input_state = new MachInput();
		protected MachScreenProxy m_screen;
		/// <summary>
		/// When false, the screen goes off in the background and whatever follows starts at once.
		/// </summary>
		protected bool m_should_block_on_transtion_off = true;
		/// <summary>
		/// When true, the screen stays up until the next screen comes.
		/// </summary>
		protected bool m_trans_off_waits_for_next_screen = false;
		protected virtual bool m_uses_screen_history_system { get { return false; } }

		readonly string m_screen_name;
		T m_return_value;

		protected AMachScreenHandler(string screen_name)
		{
			m_screen_name = screen_name;
		}

		public abstract T GetExitValue();

		/// <summary>
		/// What the handler set, or its exit value when it set nothing.
		/// </summary>
		public T GetReturnValue() { return m_return_value ?? GetExitValue(); }

		public void SetReturnValue(T value) { m_return_value = value; }

		/// <summary>
		/// Forgets this frame's presses, so one press is read once.
		/// </summary>
		protected void ClearInput()
		{
			m_input_state.Clear();
		}

		/// <summary>
		/// Marks the update as having yielded this pass, and gives back the action to yield on.
		/// </summary>
		protected IEnumerator update_yield(IEnumerator action, ref bool did_yield)
		{
			did_yield = true;
			return action;
		}

		protected virtual void mach_init() { }

		protected virtual IEnumerator mach_transition_on() { yield return m_screen.run_transition_on(); }

		protected virtual IEnumerator mach_transition_off() { yield return m_screen.run_transition_off(); }

		protected abstract IEnumerator mach_update();

		string IScreenHandler.GetScreenName() { return m_screen_name; }

		void IScreenHandler.Init(GameObject screen)
		{
			AMachScreen mach_screen = screen.GetComponent<AMachScreen>();
			m_screen = new MachScreenProxy(mach_screen);
			mach_screen.init();
			mach_init();
		}

		IEnumerator IScreenHandler.TransitionOn() { return mach_transition_on(); }
		IEnumerator IScreenHandler.Update() { return mach_update(); }
		IEnumerator IScreenHandler.TransitionOff() { return mach_transition_off(); }
		bool IScreenHandler.BlocksOnTransitionOff() { return m_should_block_on_transtion_off; }
		bool IScreenHandler.TransitionOffWaitsForNextScreen() { return m_trans_off_waits_for_next_screen; }
		void IScreenHandler.ReadInput(DORNEMEX.Input.IPlayerControls player) { m_input_state.Read(player); }
		void IScreenHandler.ClearInputState() { m_input_state.Clear(); }
	}
}
