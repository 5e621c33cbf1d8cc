/*
 * Shows a scrollable list of input actions with their device mappings for one of two players, and
 * lets the player remap or clear the selected action. The screen keeps a pool of button visuals no
 * larger than the menu's visible size, plus one data element per action. It builds both on the
 * first SetMappingList and, on later calls, updates elements keyed by action. The handler sets the
 * title and list at init, then reacts to input: accept opens a mapping popup, ALT1 blanks the
 * selected mapping, ALT2 switches player and refills the list, and cancel exits after a popup.
 * Each action string serves as its element's title, payload and update key.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.GameState;
using System;
using DORNEMEX.Utility;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Options_ControllerMapping
{
	//--------------------------------------------------------------------
	public class Options_ControllerMapping : AMachScreen
	{
		[SerializeField] Text m_title;

		[SerializeField] ControllerMappingVerticalMenuController m_vertical_menu;
		[SerializeField] ControllerMappingButton m_button_prefab;
		[SerializeField] Transform m_button_attach_point;

		/// <summary>
		/// Buttons are pooled, so only as many as fit on screen are created, while m_data_elements
		/// holds one entry per action.
		/// </summary>
		List<ControllerMappingButton> m_visual_elements = new List<ControllerMappingButton> ();
		List<BasicTitleSubTitleDataElement> m_data_elements = new List<BasicTitleSubTitleDataElement> ();

		[SerializeField] Animator m_screen_animator;
		/// <summary>
		/// Both animators are created in mach_init, so the transitions depend on init having run
		/// first.
		/// </summary>
		DORNEMEXAnimator transition_on;
		DORNEMEXAnimator transition_off;

		//----------------------------------------------------------------
		IEnumerator select_up ()
		{
			yield return m_vertical_menu.SelectUp ();
		}
		//----------------------------------------------------------------
		IEnumerator select_down ()
		{
			yield return m_vertical_menu.SelectDown ();
		}
		//----------------------------------------------------------------
		void set_title (string title_text)
		{
			m_title.text = title_text;
		}
		//----------------------------------------------------------------
		string get_selected_payload ()
		{
			return m_vertical_menu.GetSelectedPayload<string> ();
		}
		//----------------------------------------------------------------
		ControllerMappingButton instantiate_vertical_button ()
		{
			var instantiated = Instantiate<ControllerMappingButton> (m_button_prefab);
			// Position and scale are reset after SetParent because that overload keeps the world
			// position by default, which would leave the button offset from the attach point.
			instantiated.transform.SetParent (m_button_attach_point);
			instantiated.transform.localPosition = Vector3.zero;
			instantiated.transform.localScale = Vector3.one;
			return instantiated;
		}
		//----------------------------------------------------------------
		BasicTitleSubTitleDataElement make_data_element (string title, string body_text, string payload)
		{
			BasicTitleSubTitleDataElement element = new BasicTitleSubTitleDataElement (title, body_text);
			// The payload is the action string, which GetSelectedPayload later hands back to the
			// handler.
			element.SetPayload<string> (payload);
			return element;
		}
		//----------------------------------------------------------------
		void initialize_mapping_controller (List<ControllerMappingParams> list_of_params)
		{
			// Visual Elements
			int constrainedCount = (list_of_params.Count < m_vertical_menu.GetVisibleListSize ()) ? list_of_params.Count : m_vertical_menu.GetVisibleListSize ();
			// The button count is the smaller of the entry count and the visible size. For 25
			// actions and a visible size of 8, this makes 8 buttons for 25 data elements.
			for (int i = 0; i < constrainedCount; i++)
			{
				m_visual_elements.Add (instantiate_vertical_button ());
			}

			// Data Elements
			for (int i = 0; i < list_of_params.Count; i++)
			{
				m_data_elements.Add (
					make_data_element (list_of_params[i].action, list_of_params [i].device_mappings, list_of_params[i].action));
			}

			// Initialize Controller
			string initial_selection_id = m_data_elements [0].GetId ();
			// The list needs at least one entry, since the first data element's id is read as the
			// starting selection.
			m_vertical_menu.Initialize (m_data_elements, m_visual_elements, initial_selection_id, m_anim_system);
		}
		//----------------------------------------------------------------
		void set_mapping_controller (List<ControllerMappingParams> list_of_params)
		{
			// An empty button pool marks the first call, which builds the menu. Later calls create
			// no buttons and pass each entry to UpdateDataElement keyed by its action.
			if (m_visual_elements.Count <= 0) {
				initialize_mapping_controller (list_of_params);
                return;
			}

			for (int i = 0; i < list_of_params.Count; i++)
			{
				m_vertical_menu.UpdateDataElement (
					list_of_params[i].action,
					make_data_element (list_of_params[i].action, list_of_params [i].device_mappings, list_of_params [i].action));
			}
		}
		//----------------------------------------------------------------
		void update_single_element (ControllerMappingParams element)
		{
			// Replaces one element keyed by its action; the handler uses this for single remaps
			// and clears.
			m_vertical_menu.UpdateDataElement (
				element.action,
				make_data_element (element.action, element.device_mappings, element.action));
		}
		
		protected override IEnumerator mach_transition_on ()
		{
			// The decoration animation is started without being yielded on, while the menu
			// transition is awaited.
			m_anim_system.PlayDecoration (transition_on);

			yield return m_vertical_menu.TransitionOn ();
		}

		protected override IEnumerator mach_transition_off ()
		{
			m_anim_system.PlayDecoration (transition_off);

			yield return m_vertical_menu.TransitionOff ();
		}

		protected override void mach_init ()
		{
			m_msg_handler_registry.RegisterImmediateAction<string> ("SetTitle", set_title);

			m_msg_handler_registry.RegisterAction ("SelectDown", select_down);
			m_msg_handler_registry.RegisterAction ("SelectUp", select_up);

			m_msg_handler_registry.RegisterRequest<string> ("GetSelectedPayload", get_selected_payload);
			m_msg_handler_registry.RegisterImmediateAction<List<ControllerMappingParams>> ("SetMappingList", set_mapping_controller);
			m_msg_handler_registry.RegisterImmediateAction<ControllerMappingParams> ("UpdateMappingElement", update_single_element);

			transition_on = new DORNEMEXAnimator (m_screen_animator, "MachNews_TransitionOn", false);
			transition_off = new DORNEMEXAnimator (m_screen_animator, "MachNews_TransitionOff", false);
		}
	}

	//--------------------------------------------------------------------
	public class ControllerMappingParams
	{
		/// <summary>
		/// device_mappings is shown as the body text under the action's title.
		/// </summary>
		public string action;
		public string device_mappings;

		public ControllerMappingParams (string title, string body)
		{
			action = title;
			device_mappings = body;
		}
	}

	//--------------------------------------------------------------------
	public class Options_ControllerMappingReturn : HandlerReturn
	{
		public enum STATE
		{
			NONE,
		}

		/// <summary>
		/// NONE is the only state, and both cancel and GetExitValue return a default instance.
		/// </summary>
		public STATE next_state;
	}

	//--------------------------------------------------------------------
	public class Options_ControllerMappingHandler : AMachScreenHandler<Options_ControllerMappingReturn>
	{
		//----------------------------------------------------------------
		public Options_ControllerMappingHandler () : base (typeof(Options_ControllerMapping).ToString ())
		{
		}

		/// <summary>
		/// Zero-based index of the player being shown; ALT2 cycles it through 0 to MAX_PLAYER_COUNT
		/// - 1.
		/// </summary>
		int m_current_player;
		const int MAX_PLAYER_COUNT = 2;

		protected override void mach_init ()
		{
			base.mach_init ();

			// Sets the title and sends the first SetMappingList, which builds the menu's buttons
			// and data elements.
			fill_in_player_title (m_current_player);
			List<ControllerMappingParams> list_of_params = create_fake_mappings ();
			m_screen.DoImmediateAction<List<ControllerMappingParams>> ("SetMappingList", list_of_params);
		}

		//----------------------------------------------------------------
		protected override IEnumerator mach_transition_on ()
		{
			yield return base.mach_transition_on ();
		}

		//----------------------------------------------------------------
		protected override IEnumerator mach_update ()
		{
			bool should_exit = false;

			while (!should_exit) {
				// did_yield is passed by ref to update_yield for up and down. When it comes back
				// true, the trailing one-frame wait is skipped.
				bool did_yield = false;

				if (m_input_state.ACCEPT_BTN) {
					// The selected payload is the action string set in make_data_element.
					string requested_command = m_screen.GetValue<string> ("GetSelectedPayload");

					bool change_made = false;
					bool requested_command_is_a_button = true;
					if (requested_command_is_a_button)
					{
						Popups.Options_MapButton_Popup.Options_MapButton_PopupHandler button_popup = new Popups.Options_MapButton_Popup.Options_MapButton_PopupHandler (requested_command);
						yield return MachUIWindowManager.DoScreen (button_popup);

						// The popup's accept flag decides whether the shown mapping changes.
						change_made = button_popup.GetReturnValue ().accept;
					} else {
						Popups.Options_MapAxis_Popup.Options_MapAxis_PopupHandler axis_popup = new Popups.Options_MapAxis_Popup.Options_MapAxis_PopupHandler (requested_command);
						yield return MachUIWindowManager.DoScreen (axis_popup);

						change_made = axis_popup.GetReturnValue ().accept;
					}

					if (change_made) 
					{
						// The new mapping is the action name with "new info" appended, so action
						// "3" reads "3new info".
						string new_value = requested_command + "new info";
						ControllerMappingParams single_element = new ControllerMappingParams (requested_command, new_value);
						m_screen.DoImmediateAction<ControllerMappingParams> ("UpdateMappingElement", single_element);
					}

				} else if (m_input_state.CANCEL_BTN) {
					
					// The cancel popup's answer is not read; the screen exits once the popup
					// closes.
					yield return MachUIWindowManager.DoScreen (new MachPopupHandler ());
					SetReturnValue (new Options_ControllerMappingReturn ());
					should_exit = true;

				} else if (m_input_state.UP) {
					yield return update_yield (m_screen.DoAction ("SelectUp"), ref did_yield);
				} else if (m_input_state.DOWN) {
					yield return update_yield (m_screen.DoAction ("SelectDown"), ref did_yield);
				}

				else if (m_input_state.ALT2_BTN) {
					// With MAX_PLAYER_COUNT at 2 the index goes 0, 1, 0. The freshly generated
					// list then updates the existing menu's elements in place.
					m_current_player++;
					if (m_current_player >= MAX_PLAYER_COUNT) {
						m_current_player = 0;
					}

					fill_in_player_title (m_current_player);
					List<ControllerMappingParams> list_of_params = create_fake_mappings ();
					m_screen.DoImmediateAction<List<ControllerMappingParams>> ("SetMappingList", list_of_params);
				} else if (m_input_state.ALT1_BTN) {
					string requested_command = m_screen.GetValue<string> ("GetSelectedPayload");
					// ALT1 clears the selected action by showing "--" as its mapping.
					string new_value = "--";
					ControllerMappingParams single_element = new ControllerMappingParams (requested_command, new_value);
					m_screen.DoImmediateAction<ControllerMappingParams> ("UpdateMappingElement", single_element);
				}

				if(!did_yield)
				{
					yield return null;
				}
			}
		}

		public override Options_ControllerMappingReturn GetExitValue ()
		{
			return new Options_ControllerMappingReturn ();
		}

		void fill_in_player_title (int player_index)
		{
			// Shown numbers are one-based, so index 0 gives "PLAYER 1 CONTROLS".
			int display_index = player_index + 1;
			m_screen.DoImmediateAction<string> ("SetTitle", "PLAYER " + display_index.ToString () + " CONTROLS");
		}

		List<ControllerMappingParams> create_fake_mappings ()
		{
			List<ControllerMappingParams> list_of_params = new List<ControllerMappingParams> ();
			// Builds 25 entries named "0" to "24". Integer Random.Range excludes its upper bound,
			// so the device is -1 to 3 and the button 0 to 10. A device of -1, one draw in five,
			// shows "--".
			for (int action_names = 0 ; action_names < 25; action_names++) {

				int fake_device_id = UnityEngine.Random.Range (-1, 4);
				string map = "";
				if (fake_device_id > -1) {
					int fake_button_id = UnityEngine.Random.Range (0, 11);
					map = "Device " + fake_device_id + " Button " + fake_button_id;
				} else {
					map = "--";
				}

				list_of_params.Add (new ControllerMappingParams (action_names.ToString (), map));
			}

			return list_of_params;
		}
	}
}
