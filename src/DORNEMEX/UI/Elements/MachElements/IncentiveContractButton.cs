using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// What shows one entry of a list.
	/// </summary>
	public interface IMachListable<T>
	{
		void SetData(T data);
	}

	/// <summary>
	/// An incentive contract's card as it is seen: its texts a line each (a contract on offer
	/// "x2" for what a goal asks, one under way "1/2" with MET or MISSED once it is over), and,
	/// when it can be chosen, its look (selected or not) played on its animator.
	/// </summary>
	public class IncentiveContractButton : MonoBehaviour, IMachListable<IMachMenuButtonDisplayable>
	{
		[SerializeField]
		Text m_top_title;

		[SerializeField]
		Text m_title;

		[SerializeField]
		Text m_payout;

		[SerializeField]
		Text m_races;

		[SerializeField]
		Text m_goal_1;

		[SerializeField]
		Text m_goal_2;

		[SerializeField]
		Text m_goal_3;

		[SerializeField]
		Animator m_animator;

		MachIncentiveListDataElement m_data;

		public void SetData(IMachMenuButtonDisplayable data)
		{
			m_data = (MachIncentiveListDataElement)data;
			m_top_title.text = m_data.showTopTitle ? m_data.topTitle : "";
			m_title.text = m_data.title;
			m_payout.text = m_data.payoutText;
			m_races.text = m_data.raceText + " " + (m_data.showProgress ? m_data.raceCompleted + "/" + m_data.raceTasks : m_data.raceTasks.ToString());
			Text[] goals = { m_goal_1, m_goal_2, m_goal_3 };
			for (int i = 0; i < goals.Length; ++i)
			{
				goals[i].text = m_data.goalTexts[i] == null ? "" : m_data.goalTexts[i] + " " + goal_count(i);
			}
		}

		public void SetSelected(bool is_selected)
		{
			if (m_data.isSelectable)
			{
				m_animator.Play(is_selected ? "Selected" : "Unselected");
			}
		}

		string goal_count(int i)
		{
			if (!m_data.showProgress)
			{
				return "x" + m_data.goalTasks[i];
			}
			string count = m_data.goalCompleted[i] + "/" + m_data.goalTasks[i];
			return !m_data.showResults ? count : count + (m_data.goalCompleted[i] >= m_data.goalTasks[i] ? " MET" : " MISSED");
		}
	}
}
