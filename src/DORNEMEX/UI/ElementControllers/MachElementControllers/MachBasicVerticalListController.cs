using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A list of rows, each with one of its choices selected: up and down move between the rows
	/// that can be chosen, left and right change the selected row's choice. Each row shows as
	/// "label: choice", with its look (selected, not selected, disabled) on its animator.
	/// </summary>
	public class MachBasicVerticalListController : MonoBehaviour
	{
		[SerializeField]
		Transform m_row_container;

		[SerializeField]
		Animator m_animator;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";
		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";
		const string ANIM_DISABLED = "Disabled";

		List<MachVListSubDataElement> m_rows = new List<MachVListSubDataElement>();
		readonly List<GameObject> m_row_objects = new List<GameObject>();
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;
		bool m_enabled = true;

		public void Initialize(List<MachVListSubDataElement> rows, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_rows = rows;
			m_anim_system = anim_system;
			foreach (MachVListSubDataElement row in rows)
			{
				var go = new GameObject(row.GetId());
				go.transform.SetParent(m_row_container);
				go.AddComponent<Text>();
				go.AddComponent<Animator>();
				m_row_objects.Add(go);
			}
			m_selected = find(selected_id);
			refresh();
		}

		/// <summary>
		/// A disabled list takes no moves.
		/// </summary>
		public void SetEnabled(bool enabled) { m_enabled = enabled; }

		public IEnumerator SelectUp() { return select_row(-1); }

		public IEnumerator SelectDown() { return select_row(1); }

		public IEnumerator SelectLeft() { return select_choice(-1); }

		public IEnumerator SelectRight() { return select_choice(1); }

		public IEnumerator SetSelectedById(string id)
		{
			m_selected = find(id);
			refresh();
			yield break;
		}

		public T GetPayloadById<T>(string id) { return (T)m_rows[find(id)].GetSelectedNode().payload; }

		public void SetSubControlSelectedById(string id, string node_id)
		{
			MachVListSubDataElement row = m_rows[find(id)];
			int idx = row.nodes.FindIndex(n => n.id == node_id);
			if (idx >= 0 && idx < row.numberOfChoices)
			{
				row.selectedIdx = idx;
				refresh();
			}
		}

		/// <summary>
		/// Only the first count choices can be chosen; a choice past them moves back to the last.
		/// </summary>
		public void SetSubControlNumberOfChoices(string id, int count)
		{
			MachVListSubDataElement row = m_rows[find(id)];
			row.numberOfChoices = count;
			row.selectedIdx = System.Math.Min(row.selectedIdx, count - 1);
			refresh();
		}

		public void SetIsEnabledById(string id, bool enabled) { m_rows[find(id)].isEnabled = enabled; refresh(); }

		public void SetIsSelectableById(string id, bool selectable) { m_rows[find(id)].isSelectable = selectable; refresh(); }

		public void SetIsVisibleById(string id, bool visible) { m_rows[find(id)].isVisible = visible; refresh(); }

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_ON));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_OFF));
		}

		int find(string id)
		{
			int idx = m_rows.FindIndex(r => r.GetId() == id);
			if (idx < 0)
			{
				throw new KeyNotFoundException("The list has no row " + id);
			}
			return idx;
		}

		bool can_choose(MachVListSubDataElement row) { return row.isEnabled && row.isSelectable && row.isVisible; }

		/// <summary>
		/// Moves to the next row that can be chosen; at the end of the list the selection stays.
		/// </summary>
		IEnumerator select_row(int step)
		{
			if (m_enabled)
			{
				for (int i = m_selected + step; i >= 0 && i < m_rows.Count; i += step)
				{
					if (can_choose(m_rows[i]))
					{
						m_selected = i;
						refresh();
						break;
					}
				}
			}
			yield break;
		}

		/// <summary>
		/// Steps the selected row's choice; at either end it stays.
		/// </summary>
		IEnumerator select_choice(int step)
		{
			MachVListSubDataElement row = m_rows[m_selected];
			int idx = row.selectedIdx + step;
			if (m_enabled && can_choose(row) && idx >= 0 && idx < row.numberOfChoices)
			{
				row.selectedIdx = idx;
				refresh();
			}
			yield break;
		}

		void refresh()
		{
			// A row that cannot be chosen keeps no selection: it goes to the first row that can.
			if (!can_choose(m_rows[m_selected]))
			{
				m_selected = System.Math.Max(0, m_rows.FindIndex(can_choose));
			}
			for (int i = 0; i < m_rows.Count; ++i)
			{
				MachVListSubDataElement row = m_rows[i];
				GameObject go = m_row_objects[i];
				go.SetActive(row.isVisible);
				go.GetComponent<Text>().text = row.GetLabel() + ": " + row.GetSelectedNode().label;
				go.GetComponent<Animator>().Play(!row.isEnabled ? ANIM_DISABLED : i == m_selected ? ANIM_SELECTED : ANIM_UNSELECTED);
			}
		}
	}
}
