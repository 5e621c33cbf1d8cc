/*
 * Drives an older-framework screen from its handler. Init finds the AScreen component on the
 * screen's object, and Update runs OnEnter, then each frame hands every queued notification, cast
 * to TNotification, to HandleNotify until Exit is called. Commands go the other way:
 * QueueCommandAndWait runs the screen's own command coroutine and waits on it, so Init must have
 * run first.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using UnityEngine;

namespace DORNEMEX.UI.Screens
{
	/// <summary>
	/// The handler of an older-framework screen: it handles the screen's notifications until it
	/// exits.
	/// </summary>
	public abstract class AScreenHandler<TCommand, TNotification> : IScreenHandler
		where TCommand : ScreenCommand
		where TNotification : ScreenNotification
	{
		readonly string m_screen_name;
		AScreen m_screen;
		/// <summary>
		/// Set by Exit, and checked by Update before each notification and each frame.
		/// </summary>
		bool m_exit;

		protected AScreenHandler(string screen_name)
		{
			m_screen_name = screen_name;
		}

		protected virtual IEnumerator OnEnter() { yield break; }

		protected abstract IEnumerator HandleNotify(TNotification msg);

		protected IEnumerator QueueCommandAndWait(TCommand command)
		{
			yield return m_screen.handle_command(command);
		}

		protected void Exit() { m_exit = true; }

		string IScreenHandler.GetScreenName() { return m_screen_name; }

		void IScreenHandler.Init(GameObject screen) { m_screen = screen.GetComponent<AScreen>(); }

		IEnumerator IScreenHandler.TransitionOn() { yield break; }

		/// <summary>
		/// The press that closes the screen is not read again by the screen below.
		/// </summary>
		IEnumerator IScreenHandler.Update()
		{
			yield return OnEnter();
			while (!m_exit)
			{
				ScreenNotification msg;
				// Because m_exit is checked before each dequeue, notifications queued after an
				// Exit stay in the screen's queue.
				while (!m_exit && (msg = m_screen.next_notification()) != null)
				{
					yield return HandleNotify((TNotification)msg);
				}
				if (!m_exit)
				{
					// Waits one frame before the screen's queue is polled again.
					yield return null;
				}
			}
			MachUIWindowManager.ClearFocusPlayerHits();
		}

		IEnumerator IScreenHandler.TransitionOff() { yield break; }
		bool IScreenHandler.BlocksOnTransitionOff() { return true; }
		bool IScreenHandler.TransitionOffWaitsForNextScreen() { return false; }
		void IScreenHandler.ReadInput(DORNEMEX.Input.IPlayerControls player) { }
		void IScreenHandler.ClearInputState() { }
	}
}
