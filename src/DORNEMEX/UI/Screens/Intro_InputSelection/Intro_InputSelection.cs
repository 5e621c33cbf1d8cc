/*
 * Shows a two-card horizontal list for choosing the input device: the controller card has payload
 * 0 and the wheel card payload 1. The screen exposes left, right and selection-read messages for
 * its handler. init_buttons runs before the messages are registered, and the list starts on the
 * controller card because the match id is the first card's id.
 */
using System.Collections;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Intro_InputSelection
{
	public class Intro_InputSelection : AMachScreen
	{
		private const string TITLE = "CHOOSE YOUR INPUT DEVICE";

		private const string CONTROLLER_TITLE = "CONTROLLER";

		private const string WHEEL_TITLE = "WHEEL";

		// Unity Inspector Variables ______________________________________________

		// Controllers
		[SerializeField]
		private InputHorizontalListController m_list_controller = null;

		// Sprites
		[SerializeField]
		private Sprite m_controller_logo = null;  

		[SerializeField]
		private Sprite m_wheel_logo = null;  

		// Functions ______________________________________________________________

		private IEnumerator select_left()
		{
			yield return m_list_controller.SelectLeft();                                                                   
		}                                                                                                                  

		private IEnumerator select_right()
		{
			yield return m_list_controller.SelectRight();
		}

		private int get_selection()
		{
			// Returns the payload of the highlighted card, 0 or 1, which the handler maps onto its
			// ReturnValue enum.
			return m_list_controller.GetSelectedPayload< int >();
		}

		private InputListDataElement make_input_card_data( string title, Sprite logo, int payload ) 
		{
			InputListDataElement ret_val = new InputListDataElement( title, logo );
			ret_val.SetPayload( payload );
			return ret_val;
		}

		private void init_buttons()
		{
			var input_cards_list = new System.Collections.Generic.List< InputListDataElement >();
			// These payloads must stay equal to Intro_InputSelectionReturn.ReturnValue; the
			// handler treats 0 as controller and any other value as wheel.
			input_cards_list.Add( make_input_card_data( CONTROLLER_TITLE, m_controller_logo, 0 ) );	
			input_cards_list.Add( make_input_card_data( WHEEL_TITLE, m_wheel_logo, 1 ) );

			// The first card's id makes the controller card the initial selection.
			string match_id = input_cards_list[0].GetId();
			m_list_controller.Initialize( input_cards_list, match_id, m_anim_system );
			m_list_controller.SetTitle( TITLE );
		}

		// MACH INTERFACE IMPLEMENTATION ==========================================

		protected override void mach_init()
		{
			init_buttons();

			m_msg_handler_registry.RegisterAction( "SelectLeft", select_left );
			m_msg_handler_registry.RegisterAction( "SelectRight" , select_right );
			m_msg_handler_registry.RegisterRequest< int >( "GetSelection", get_selection );
		}

		/// <summary>
		/// Both transitions are simply the list controller's own on and off transitions.
		/// </summary>
		protected override IEnumerator mach_transition_on()
		{
			yield return m_list_controller.TransitionOn();
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return m_list_controller.TransitionOff(); 	
		}
	}
}
