using System;
using System.Collections.Generic;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// One choice of a list row: its id, what it shows and what choosing it gives back.
	/// </summary>
	public class MachVListBasicControlNode
	{
		public readonly string id;
		public readonly string label;
		public readonly object payload;

		public MachVListBasicControlNode(object id, object label, object payload)
		{
			this.id = id.ToString();
			this.label = label.ToString();
			this.payload = payload;
		}
	}

	/// <summary>
	/// A row of a list: a label with one of its choices selected.
	/// </summary>
	public class MachVListSubDataElement : IMachMenuButtonDisplayable
	{
		readonly string m_id;
		readonly string m_label;
		public readonly List<MachVListBasicControlNode> nodes;
		public int selectedIdx;
		public int numberOfChoices;
		public bool isEnabled = true;
		public bool isSelectable = true;
		public bool isVisible = true;

		public MachVListSubDataElement(string id, string label, List<MachVListBasicControlNode> nodes, string selected_id)
		{
			m_id = id;
			m_label = label;
			this.nodes = nodes;
			numberOfChoices = nodes.Count;
			selectedIdx = Math.Max(0, nodes.FindIndex(n => n.id == selected_id));
		}

		public string GetId() { return m_id; }
		public string GetLabel() { return m_label; }
		public MachVListBasicControlNode GetSelectedNode() { return nodes[selectedIdx]; }
	}

	/// <summary>
	/// A heading between the rows of a list.
	/// </summary>
	public class MachVListCategory
	{
		public readonly string id;
		public readonly string label;

		public MachVListCategory(string id, string label)
		{
			this.id = id;
			this.label = label;
		}
	}

	/// <summary>
	/// Makes list rows and their choices.
	/// </summary>
	public static class MachDataElementUtil
	{
		/// <summary>
		/// The choice's id is its payload as text.
		/// </summary>
		public static MachVListBasicControlNode CreateControlNode<T>(T payload, string label)
		{
			return new MachVListBasicControlNode(payload.ToString(), label, payload);
		}

		/// <summary>
		/// One choice per label; the ids and payloads are the positions, from 0.
		/// </summary>
		public static List<MachVListBasicControlNode> CreateControlNodes(string[] labels)
		{
			var nodes = new List<MachVListBasicControlNode>();
			for (int i = 0; i < labels.Length; ++i)
			{
				nodes.Add(CreateControlNode(i, labels[i]));
			}
			return nodes;
		}

		/// <summary>
		/// The whole numbers from min to max; each is its own id and label.
		/// </summary>
		public static List<MachVListBasicControlNode> CreateControlNodes(int min, int max, int step)
		{
			var nodes = new List<MachVListBasicControlNode>();
			for (int value = min; value <= max; value += step)
			{
				nodes.Add(CreateControlNode(value, value.ToString()));
			}
			return nodes;
		}

		/// <summary>
		/// The values from min to max by step, shown and identified to one decimal ("N1").
		/// </summary>
		public static List<MachVListBasicControlNode> CreateControlNodes(float min, float max, float step)
		{
			var nodes = new List<MachVListBasicControlNode>();
			int count = (int)Math.Round((max - min) / step);
			for (int i = 0; i <= count; ++i)
			{
				float value = (float)Math.Round(min + i * step, 4);
				nodes.Add(new MachVListBasicControlNode(value.ToString("N1"), value.ToString("N1"), value));
			}
			return nodes;
		}

		/// <summary>
		/// One choice per value of the enum, labelled in order; the ids are the values' names.
		/// </summary>
		public static List<MachVListBasicControlNode> CreateControlNodes(Type enum_type, string[] labels)
		{
			var nodes = new List<MachVListBasicControlNode>();
			Array values = Enum.GetValues(enum_type);
			for (int i = 0; i < values.Length; ++i)
			{
				nodes.Add(new MachVListBasicControlNode(values.GetValue(i).ToString(), labels[i], values.GetValue(i)));
			}
			return nodes;
		}

		/// <summary>
		/// False then true (true first when asked), labelled from off_on; the ids are "False" and
		/// "True".
		/// </summary>
		public static List<MachVListBasicControlNode> CreateBoolControlNodes(string[] off_on, bool true_first)
		{
			var nodes = new List<MachVListBasicControlNode> { CreateControlNode(false, off_on[0]), CreateControlNode(true, off_on[1]) };
			if (true_first)
			{
				nodes.Reverse();
			}
			return nodes;
		}

		public static bool GetBoolFromInt(int value) { return value != 0; }

		public static MachVListSubDataElement MakeVListSubDataElement(string id, List<MachVListBasicControlNode> nodes, string selected_id)
		{
			return new MachVListSubDataElement(id, id, nodes, selected_id);
		}
	}
}
