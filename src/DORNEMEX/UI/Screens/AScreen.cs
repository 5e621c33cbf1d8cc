using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORNEMEX.UI.Screens
{
	/// <summary>
	/// A screen of the older framework: its handler sends it commands and it sends back
	/// notifications.
	/// </summary>
	public abstract class AScreen : MonoBehaviour
	{
		readonly Queue<ScreenNotification> m_notifications = new Queue<ScreenNotification>();

		protected virtual void ScreenStart() { }

		protected virtual void ScreenUpdate() { }

		protected virtual IEnumerator HandleCommand(ScreenCommand command) { yield break; }

		internal IEnumerator handle_command(ScreenCommand command) { return HandleCommand(command); }

		internal void queue_notification(ScreenNotification notification) { m_notifications.Enqueue(notification); }

		internal ScreenNotification next_notification()
		{
			return m_notifications.Count > 0 ? m_notifications.Dequeue() : null;
		}

		void Start() { ScreenStart(); }

		void Update() { ScreenUpdate(); }
	}

	/// <summary>
	/// An AScreen with the usual hooks: awake, start, button presses and commands.
	/// </summary>
	public abstract class StandardScreen : AScreen
	{
		protected virtual void SS_Awake() { }

		protected virtual void SS_Start() { }

		protected virtual void SS_HandleButton(string id) { }

		protected virtual IEnumerator SS_HandleCommand(ScreenCommand command) { yield break; }

		public void QueueNotification(ScreenNotification notification) { queue_notification(notification); }

		/// <summary>
		/// What the screen's buttons call when pressed.
		/// </summary>
		public void HandleButton(string id) { SS_HandleButton(id); }

		void Awake() { SS_Awake(); }

		protected override void ScreenStart() { SS_Start(); }

		protected override IEnumerator HandleCommand(ScreenCommand command) { yield return SS_HandleCommand(command); }
	}

	public class ScreenCommand
	{
	}

	public class ScreenNotification
	{
	}
}
