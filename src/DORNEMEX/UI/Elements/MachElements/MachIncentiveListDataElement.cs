namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// An incentive contract's card: its difficulty over its title, its payout, the races it runs
	/// over and up to three goals (a null text is no goal), each with the races it asks for and
	/// those done. A contract on offer shows what it asks; a finished one shows how far it got and
	/// whether each part was met. Its difficulty and title together are its id.
	/// </summary>
	public class MachIncentiveListDataElement : IMachMenuButtonDisplayable
	{
		public readonly string title;
		public readonly string topTitle;
		public readonly string payoutText;
		public readonly string raceText;
		public readonly string[] goalTexts;
		public readonly int raceTasks;
		public readonly int raceCompleted;
		public readonly int[] goalTasks;
		public readonly int[] goalCompleted;
		public readonly bool showProgress;
		public readonly bool isSelectable;
		public readonly bool showTopTitle;
		public readonly bool showResults;
		object m_payload;

		/// <summary>
		/// A contract on offer: its difficulty shown, and it can be chosen.
		/// </summary>
		public MachIncentiveListDataElement(string title, string top_title, string payout_text, string race_text,
			string goal_1_text, string goal_2_text, string goal_3_text, int race_task, int race_completed,
			int goal_1_tasks, int goal_1_completed, int goal_2_tasks, int goal_2_completed, int goal_3_tasks, int goal_3_completed)
			: this(title, payout_text, race_text, goal_1_text, goal_2_text, goal_3_text, race_task, race_completed,
				goal_1_tasks, goal_1_completed, goal_2_tasks, goal_2_completed, goal_3_tasks, goal_3_completed, false, true, true, false)
		{
			topTitle = top_title;
		}

		public MachIncentiveListDataElement(string title, string payout_text, string race_text,
			string goal_1_text, string goal_2_text, string goal_3_text, int race_task, int race_completed,
			int goal_1_tasks, int goal_1_completed, int goal_2_tasks, int goal_2_completed, int goal_3_tasks, int goal_3_completed,
			bool show_progress, bool is_selectable, bool show_top_title, bool show_results)
		{
			this.title = title;
			payoutText = payout_text;
			raceText = race_text;
			goalTexts = new[] { goal_1_text, goal_2_text, goal_3_text };
			raceTasks = race_task;
			raceCompleted = race_completed;
			goalTasks = new[] { goal_1_tasks, goal_2_tasks, goal_3_tasks };
			goalCompleted = new[] { goal_1_completed, goal_2_completed, goal_3_completed };
			showProgress = show_progress;
			isSelectable = is_selectable;
			showTopTitle = show_top_title;
			showResults = show_results;
		}

		public string GetId() { return topTitle + "|" + title; }
		public string GetLabel() { return title; }

		public void SetPayload<T>(T payload) { m_payload = payload; }
		public T GetPayload<T>() { return (T)m_payload; }
	}
}
