using System.Collections;
using System.Collections.Generic;
using DORNEMEX.CarManager;
using DORNEMEX.GameState;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.PaintKitTextureBuilder;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Common_PaintKit
{
	/// <summary>
	/// The paint kit of a series' custom car: its items as "name: value" rows, left and right
	/// changing the selected one's value. A colour item's colour and then shade are picked on its
	/// swatch; a decal item shows its decal set, and its decal is picked from the sets. The stripe
	/// colours show only with a paint scheme, and start hidden. Each change is drawn on the car by
	/// the texture builder; saving keeps the values as the series' custom car.
	/// </summary>
	public class Common_PaintKit : AMachScreen
	{
		[SerializeField] Text m_title;
		[SerializeField] MachPaintKitVerticalListController m_item_list;
		[SerializeField] MachVerticalMenuButtonVisualElement m_row_prefab;
		[SerializeField] Transform m_row_attach_point;
		[SerializeField] MachPaintKitColorSwatch m_color_swatch;
		[SerializeField] MachPaintKitDecalSelector m_decal_selector;
		[SerializeField] MUI_ButtonPrompt m_accept_prompt;
		[SerializeField] MUI_ButtonPrompt m_save_prompt;

		LeagueType m_league;
		CarModel m_model;
		Dictionary<string, int> m_saved_values = new Dictionary<string, int>();
		// What a colour or decal was before it was picked, for cancel to put back.
		int m_value_before_pick;
		// The decal set on show.
		int m_decal_set;

		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterAction<CommonPaintKitParams>("LoadPaintKit", load_paint_kit);
			m_msg_handler_registry.RegisterAction("SavePaintKit", save_paint_kit);
			m_msg_handler_registry.RegisterAction("SelectUp", select_up);
			m_msg_handler_registry.RegisterAction("SelectDown", select_down);
			m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
			m_msg_handler_registry.RegisterAction("SelectRight", select_right);
			m_msg_handler_registry.RegisterAction("HideShowAButtonPrompt", hide_show_a_button_prompt);

			m_msg_handler_registry.RegisterAction<bool>("ModifyPaintColor", modify_paint_color);
			m_msg_handler_registry.RegisterAction("ModifyPaintShade", modify_paint_shade);
			m_msg_handler_registry.RegisterAction("CancelModifyingPaintColor", cancel_modifying_paint_color);
			m_msg_handler_registry.RegisterAction("AcceptModifyingPaintColor", accept_modifying_paint_color);
			m_msg_handler_registry.RegisterAction("PickColorLeft", pick_color_left);
			m_msg_handler_registry.RegisterAction("PickColorRight", pick_color_right);
			m_msg_handler_registry.RegisterAction("PickShadeLeft", pick_shade_left);
			m_msg_handler_registry.RegisterAction("PickShadeRight", pick_shade_right);

			m_msg_handler_registry.RegisterAction("ModifyDecal", modify_decal);
			m_msg_handler_registry.RegisterAction("PickDecalLeft", pick_decal_left);
			m_msg_handler_registry.RegisterAction("PickDecalRight", pick_decal_right);
			m_msg_handler_registry.RegisterImmediateAction("AcceptDecalSelect", accept_decal_select);
			m_msg_handler_registry.RegisterImmediateAction("CancelDecalSelect", cancel_decal_select);
			m_msg_handler_registry.RegisterImmediateAction("NextDecalSet", next_decal_set);
			m_msg_handler_registry.RegisterImmediateAction("PrevDecalSet", prev_decal_set);
			m_msg_handler_registry.RegisterImmediateAction("ShowDecalMode", show_decal_mode);

			m_msg_handler_registry.RegisterImmediateAction("HidePinstripeColors", hide_pinstripe_colors);
			m_msg_handler_registry.RegisterImmediateAction("ShowPinstripeColors", show_pinstripe_colors);

			m_msg_handler_registry.RegisterRequest<bool>("HaveMadeChanges", have_made_changes);
			m_msg_handler_registry.RegisterRequest<string, int>("GetPayloadById", get_payload_by_id);
			m_msg_handler_registry.RegisterRequest<bool>("DoesCurrentSelectionHaveSpriteSelector", does_current_selection_have_sprite_selector);
			m_msg_handler_registry.RegisterRequest<bool>("DoesCurrentSelectionHaveColorSwatch", does_current_selection_have_color_swatch);

			m_color_swatch.Hide();
			m_decal_selector.Hide();
			m_accept_prompt.SetHidden(true);
		}

		protected override IEnumerator mach_transition_on()
		{
			yield return m_item_list.TransitionOn();
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return m_item_list.TransitionOff();
		}

		/// <summary>
		/// The series' saved values, or the kit's defaults for items it has none of, with the
		/// chosen make; the first item selected.
		/// </summary>
		IEnumerator load_paint_kit(CommonPaintKitParams kit_params)
		{
			m_league = kit_params.league_type;
			m_model = kit_params.car_model;
			m_title.text = LeagueManager.Instance.GetLeagueInfo(m_league).fullName.ToUpper() + " CUSTOM CAR: " + m_model;
			PaintKit saved = GSProxy.gameState.paintKits.Get(m_league);
			var items = new List<MachPaintKitDataElement>();
			foreach (PaintKitCatalog.Item info in PaintKitCatalog.ITEMS)
			{
				List<MachVListBasicControlNode> values = PaintKitCatalog.GetValues(info.type).ConvertAll(v => MachDataElementUtil.CreateControlNode(v, PaintKitCatalog.GetValueLabel(info.type, v)));
				int value;
				if (!saved.values.TryGetValue(info.id, out value))
				{
					value = info.defaultValue;
				}
				var item = new MachPaintKitDataElement(info.id, values, value, info.type == PaintKitItemType.COLOR, info.type == PaintKitItemType.DECAL);
				item.isVisible = System.Array.IndexOf(PaintKitCatalog.STRIPE_COLOR_IDS, info.id) < 0;
				items.Add(item);
			}
			var rows = new List<MachVerticalMenuButtonVisualElement>();
			for (int i = 0; i < m_item_list.GetVisibleListSize(); ++i)
			{
				rows.Add(make_row());
			}
			m_item_list.SetItems(items, rows, items[0].GetId(), m_anim_system);
			m_saved_values = get_values();
			draw();
			yield break;
		}

		IEnumerator save_paint_kit()
		{
			m_saved_values = get_values();
			GSProxy.gameState.paintKits.Set(new PaintKit { league = m_league, model = m_model, values = get_values() });
			yield break;
		}

		bool have_made_changes()
		{
			foreach (KeyValuePair<string, int> value in get_values())
			{
				if (m_saved_values[value.Key] != value.Value)
				{
					return true;
				}
			}
			return false;
		}

		int get_payload_by_id(string id) { return m_item_list.GetById(id).GetPayload(); }

		bool does_current_selection_have_sprite_selector() { return selected().hasSpriteSelector; }

		bool does_current_selection_have_color_swatch() { return selected().hasColorSwatch; }

		IEnumerator select_up() { yield return m_item_list.SelectUp(); }

		IEnumerator select_down() { yield return m_item_list.SelectDown(); }

		IEnumerator select_left()
		{
			yield return m_item_list.SelectLeft();
			draw();
		}

		IEnumerator select_right()
		{
			yield return m_item_list.SelectRight();
			draw();
		}

		IEnumerator hide_show_a_button_prompt()
		{
			MachPaintKitDataElement item = selected();
			m_accept_prompt.SetButtonPromptText(item.hasColorSwatch ? "EDIT COLOR" : "CHOOSE DECAL");
			m_accept_prompt.SetHidden(!item.hasColorSwatch && !item.hasSpriteSelector);
			m_accept_prompt.UpdateData();
			yield break;
		}

		/// <summary>
		/// Starting, the value is kept for cancel; back from the shade, the one kept stays.
		/// </summary>
		IEnumerator modify_paint_color(bool is_starting)
		{
			if (is_starting)
			{
				m_value_before_pick = selected().GetPayload();
			}
			show_swatch(false);
			yield break;
		}

		IEnumerator modify_paint_shade()
		{
			show_swatch(true);
			yield break;
		}

		IEnumerator cancel_modifying_paint_color()
		{
			set_selected_value(m_value_before_pick);
			m_color_swatch.Hide();
			yield break;
		}

		IEnumerator accept_modifying_paint_color()
		{
			m_color_swatch.Hide();
			yield break;
		}

		IEnumerator pick_color_left() { return pick_color(-1); }

		IEnumerator pick_color_right() { return pick_color(1); }

		/// <summary>
		/// The palette wraps around; the shade stays.
		/// </summary>
		IEnumerator pick_color(int step)
		{
			int value = selected().GetPayload();
			int count = PaintKitCatalog.COLOR_NAMES.Length;
			int color = (PaintKitCatalog.GetColorIndex(value) + step + count) % count;
			set_selected_value(PaintKitCatalog.MakeColor(color, PaintKitCatalog.GetShade(value)));
			show_swatch(false);
			yield break;
		}

		IEnumerator pick_shade_left() { return pick_shade(-1); }

		IEnumerator pick_shade_right() { return pick_shade(1); }

		/// <summary>
		/// The shades stop at the darkest and the lightest.
		/// </summary>
		IEnumerator pick_shade(int step)
		{
			int value = selected().GetPayload();
			int shade = System.Math.Max(0, System.Math.Min(PaintKitCatalog.SHADE_COUNT - 1, PaintKitCatalog.GetShade(value) + step));
			set_selected_value(PaintKitCatalog.MakeColor(PaintKitCatalog.GetColorIndex(value), shade));
			show_swatch(true);
			yield break;
		}

		void show_swatch(bool is_picking_shade)
		{
			int value = selected().GetPayload();
			m_color_swatch.Show(selected().GetId(), PaintKitCatalog.COLOR_NAMES[PaintKitCatalog.GetColorIndex(value)], PaintKitCatalog.GetShade(value) + 1, PaintKitCatalog.SHADE_COUNT, is_picking_shade);
		}

		/// <summary>
		/// The set on show is the decal's, or the first when there is none.
		/// </summary>
		IEnumerator modify_decal()
		{
			m_value_before_pick = selected().GetPayload();
			m_decal_set = decal_set_of(m_value_before_pick);
			show_decals(true);
			yield break;
		}

		IEnumerator pick_decal_left() { return pick_decal(-1); }

		IEnumerator pick_decal_right() { return pick_decal(1); }

		/// <summary>
		/// Within the set on show, wrapping around; from a decal of another set (or none), right
		/// goes to the set's first and left to its last.
		/// </summary>
		IEnumerator pick_decal(int step)
		{
			int idx = decal_index_in_shown_set();
			if (idx < 0)
			{
				idx = step > 0 ? -1 : 0;
			}
			idx = (idx + step + PaintKitCatalog.DECALS_PER_SET) % PaintKitCatalog.DECALS_PER_SET;
			set_selected_value(m_decal_set * PaintKitCatalog.DECALS_PER_SET + idx);
			show_decals(true);
			yield break;
		}

		void accept_decal_select() { show_decals(false); }

		void cancel_decal_select()
		{
			set_selected_value(m_value_before_pick);
			show_decals(false);
		}

		void next_decal_set() { step_decal_set(1); }

		void prev_decal_set() { step_decal_set(-1); }

		/// <summary>
		/// Only what is on show changes; the car keeps its decal until one of the set is picked.
		/// </summary>
		void step_decal_set(int step)
		{
			int count = PaintKitCatalog.DECAL_SET_NAMES.Length;
			m_decal_set = (m_decal_set + step + count) % count;
			show_decals(true);
		}

		/// <summary>
		/// Along a decal item, its decal and set show; otherwise the decals are hidden.
		/// </summary>
		void show_decal_mode()
		{
			if (!selected().hasSpriteSelector)
			{
				m_decal_selector.Hide();
				return;
			}
			m_decal_set = decal_set_of(selected().GetPayload());
			show_decals(false);
		}

		void show_decals(bool is_picking)
		{
			m_decal_selector.Show(selected().GetId(), PaintKitCatalog.DECAL_SET_NAMES[m_decal_set], m_decal_set + 1, PaintKitCatalog.DECAL_SET_NAMES.Length,
				PaintKitCatalog.GetDecals(m_decal_set), decal_index_in_shown_set(), is_picking);
		}

		static int decal_set_of(int value) { return value == PaintKitCatalog.NONE ? 0 : PaintKitCatalog.GetDecalSet(value); }

		/// <summary>
		/// -1 when the item's decal is not of the set on show.
		/// </summary>
		int decal_index_in_shown_set()
		{
			int value = selected().GetPayload();
			return value != PaintKitCatalog.NONE && PaintKitCatalog.GetDecalSet(value) == m_decal_set ? value % PaintKitCatalog.DECALS_PER_SET : -1;
		}

		void hide_pinstripe_colors() { set_pinstripe_colors_visible(false); }

		void show_pinstripe_colors() { set_pinstripe_colors_visible(true); }

		void set_pinstripe_colors_visible(bool visible)
		{
			foreach (string id in PaintKitCatalog.STRIPE_COLOR_IDS)
			{
				m_item_list.SetIsVisibleById(id, visible);
			}
		}

		MachPaintKitDataElement selected() { return m_item_list.GetSelected(); }

		void set_selected_value(int value)
		{
			selected().SetPayload(value);
			m_item_list.Refresh();
			draw();
		}

		Dictionary<string, int> get_values()
		{
			var values = new Dictionary<string, int>();
			foreach (MachPaintKitDataElement item in m_item_list.GetItems())
			{
				values[item.GetId()] = item.GetPayload();
			}
			return values;
		}

		/// <summary>
		/// The car wears it once the handler has the builder copy it to the live texture.
		/// </summary>
		void draw() { PaintKitCarTextureBuilder.Instance.DrawPaintKit(m_league, get_values()); }

		MachVerticalMenuButtonVisualElement make_row()
		{
			MachVerticalMenuButtonVisualElement row = Instantiate(m_row_prefab, m_row_attach_point, false);
			row.transform.localPosition = Vector3.zero;
			row.transform.localScale = Vector3.one;
			return row;
		}
	}
}
