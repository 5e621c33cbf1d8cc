using System.Collections;
using System.Collections.Generic;
using DORNEMEX.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// One player's rolling season: first the cards and total before the newest race (every card
	/// but the last), then, from Animate_Update, after it (every card but the first); and the
	/// leader marker, shown and hidden on its own animator.
	/// </summary>
	public class RollingSeasonPointsDisplay : MonoBehaviour
	{
		[SerializeField]
		Text m_player_number;

		[SerializeField]
		Text m_cards;

		[SerializeField]
		Text m_total;

		[SerializeField]
		Animator m_animator;

		[SerializeField]
		Animator m_leader_animator;

		const string ANIM_UPDATE = "Update";
		const string ANIM_LEADER = "LEADER";
		const string ANIM_NOT_LEADER = "Hidden";

		List<RollingSeasonDataElement> m_elements = new List<RollingSeasonDataElement>();

		public void Set_Player_Number(int number)
		{
			m_player_number.text = "PLAYER " + number;
		}

		/// <summary>
		/// An online user's name in place of the player number; a verified account is marked.
		/// </summary>
		public void Set_Player_Name(string name, bool is_verified)
		{
			m_player_number.text = is_verified ? name + " (VERIFIED)" : name;
		}

		public void Initialize(List<RollingSeasonDataElement> elements, bool is_leader)
		{
			m_elements = elements;
			show_window(0);
			if (is_leader)
			{
				m_leader_animator.Play(ANIM_LEADER);
			}
		}

		public IAnimatable Animate_Show_Leader(bool show)
		{
			return new DORNEMEXAnimator(m_leader_animator, show ? ANIM_LEADER : ANIM_NOT_LEADER);
		}

		public IEnumerator Animate_Update()
		{
			yield return new DORNEMEXAnimator(m_animator, ANIM_UPDATE).Animate();
			show_window(1);
		}

		/// <summary>
		/// Shows the cards from first on, all but one of them, and the points they add up to.
		/// </summary>
		void show_window(int first)
		{
			var cards = new List<string>();
			int total = 0;
			for (int i = first; i < first + m_elements.Count - 1; ++i)
			{
				RollingSeasonDataElement card = m_elements[i];
				cards.Add(card.isEmpty ? "--" : StringUtil.MakeOrdinalString(card.place) + " " + card.points + " PTS");
				total += card.GetPayload();
			}
			m_cards.text = string.Join(" | ", cards);
			m_total.text = "TOTAL " + total;
		}
	}
}
