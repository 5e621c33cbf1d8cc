/*
 * Presents a two-card horizontal list of driving experiences: Normal with payload 0 and Expert
 * with payload 1. Each card carries a title, a description and a logo. The screen exposes left,
 * right and selection-read messages for the paired handler. The list is built before the messages
 * are registered, and it starts on the first card, whose id is passed as the match id.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Intro_MachDifficultySelection
{
	public class Intro_MachDifficultySelection : AMachScreen
	{
		private const string TITLE = "CHOOSE YOUR DRIVING EXPERIENCE";

		private const string NORMAL_TITLE = "NORMAL";
		private const string NORMAL_TEXT = "A more casual experience with easier AI, stability help, and short races. A great choice for all skill levels.";

		private const string EXPERT_TITLE = "EXPERT";
		private const string EXPERT_TEXT = "A more challenging experience with hard AI, no stability help, and races that require pitting. The choice for the seasoned driver.";

		// Unity Inspector Variables ______________________________________________

		// Controllers
		[SerializeField]
		private MachExperienceHorizontalListController	m_list_controller = null;

		// Prefabs
		[SerializeField]
		private MachExperienceListDisplayElement m_button_prefab = null; 

		/// <summary>
		/// Parent for display cards created by make_experience_card_display.
		/// </summary>
		[SerializeField]
		private Transform m_button_attach_point = null;

		// Sprites
		[SerializeField]
		private Sprite m_normal_logo = null;  

		[SerializeField]
		private Sprite m_expert_logo = null;  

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
			// Returns the highlighted card's payload, 0 for Normal or 1 for Expert.
			return m_list_controller.GetSelectedPayload< int >();
		}

		private MachExperienceListDataElement make_experience_card_data( string title, string body, Sprite track_logo, int payload ) 
		{
			MachExperienceListDataElement ret_val = new MachExperienceListDataElement( title, body, track_logo );
			ret_val.SetPayload( payload );
			return ret_val;
		}

		private MachExperienceListDisplayElement make_experience_card_display()
		{
			// The clone is parented under the attach point with its prefab-local transform kept.
			// The next line then sets its world position to zero, and the one after resets its
			// scale to one.
			MachExperienceListDisplayElement ret_val = Instantiate( m_button_prefab, m_button_attach_point, false );
			ret_val.transform.position = Vector3.zero;
			ret_val.transform.localScale = Vector3.one;
			return ret_val;                     
		}

		private void init_buttons()
		{
			var experience_cards_list = new System.Collections.Generic.List< MachExperienceListDataElement >();
			// Payloads match Intro_MachDifficultySelectionReturn.ReturnValue. The handler reads 0
			// as NORMAL and any other value as EXPERT, so adding a card needs a matching change
			// there.
			experience_cards_list.Add( make_experience_card_data( NORMAL_TITLE, NORMAL_TEXT, m_normal_logo, 0 ) );	

			experience_cards_list.Add( make_experience_card_data( EXPERT_TITLE, EXPERT_TEXT, m_expert_logo, 1 ) );	

			// The first card's id makes Normal the initial selection.
			string match_id = experience_cards_list[0].GetId();
			m_list_controller.Initialize( experience_cards_list, match_id, m_anim_system );
			m_list_controller.SetTitle( TITLE );
		}

		// MACH INTERFACe IMPLEMENTATION ==========================================

		protected override void mach_init()
		{
			// The list is filled before the handlers that read it are registered.
			init_buttons();

			m_msg_handler_registry.RegisterAction( "SelectLeft", select_left );
			m_msg_handler_registry.RegisterAction( "SelectRight" , select_right );
			m_msg_handler_registry.RegisterRequest< int >( "GetSelection", get_selection );
		}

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
