/*
 * Shows a horizontal list of car make logos. SetMake builds one list entry per logo: the payload
 * is the make enum value at index plus one, and the starting selection is the entry whose enum
 * name equals the given CarModel's name. Left, right and the transitions all pass through to the
 * list controller. GetSelectedPayload returns the enum value of the current entry.
 */
using System.Collections.Generic;
using System.Collections;

using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using UnityEngine;

using DORNEMEX.UI.MachUI;
using DORNEMEX.CarManager;

namespace DORNEMEX.UI.Screens.Common_PaintKitMakeSelect
{
	public class Common_PaintKitMakeSelect : AMachScreen
	{
		[SerializeField]
		private MachMakeSelectionHorizontalListController m_source_list;
		[SerializeField]
		private Mach_MyDriver_MakeSelectButton m_button_prefab;
		[SerializeField]
		private Transform m_button_attach_point;
		/// <summary>
		/// The order of the logos must follow the make enum: index v is paired with enum value v+1.
		/// </summary>
		[SerializeField]
		private Sprite[] make_logos;
		
		private IEnumerator select_left()
		{
			yield return m_source_list.SelectLeft();
		}
		
		private IEnumerator select_right()
		{
			yield return m_source_list.SelectRight();
		}

        /// <summary>
        /// The entry id is the payload's name, which set_make relies on to find the starting entry.
        /// </summary>
        private MachBasicListDataElement make_card_data(Sprite make_logo, Common_PaintKitMakeSelectReturnValue payload)
        {
            var dataElement = new MachBasicListDataElement(payload.ToString(), "", "", "", make_logo);
            dataElement.SetPayload(payload);
            return dataElement;
        }
		
		/// <summary>
		/// Creates a button under the attach point with its local position set to zero and its
		/// scale set to one.
		/// </summary>
		private Mach_MyDriver_MakeSelectButton make_card_display()
		{
			Mach_MyDriver_MakeSelectButton buttonObj = GameObject.Instantiate(m_button_prefab, m_button_attach_point, false);
			buttonObj.transform.SetParent(m_button_attach_point);
			buttonObj.transform.localPosition = Vector3.zero;
			buttonObj.transform.localScale = Vector3.one;
			return buttonObj;
		}
		
		private void set_make(CarModel model)
		{
			List<MachBasicListDataElement> make_cards = new List<MachBasicListDataElement>();
			List<Mach_MyDriver_MakeSelectButton> make_logos_final = new List<Mach_MyDriver_MakeSelectButton>();
			// Stays -1 if no make name matches the model's name. Indexing make_cards with -1 then
			// throws, so the model must match one of the makes.
			int current_index = -1;
			for(int v = 0; v < make_logos.Length; v++)
			{
				// Example: with three logos, v runs from 0 to 2 and is compared with enum values
				// 1, 2 and 3.
				if (model.ToString() == ((Common_PaintKitMakeSelectReturnValue)(v+1)).ToString())
				{
					current_index = v;
				}
				make_cards.Add(make_card_data(make_logos[v], ((Common_PaintKitMakeSelectReturnValue)(v+1))));
					
				make_logos_final.Add(make_card_display());
			}
			IMachMenuButtonDisplayable starting_selection = make_cards[current_index];
			string starting_element_id = starting_selection.GetId();
			
			m_source_list.Initialize(make_cards, starting_element_id, m_anim_system);
		}
		
		private Common_PaintKitMakeSelectReturnValue get_selected_payload()
		{
			return m_source_list.GetSelectedPayload<Common_PaintKitMakeSelectReturnValue>();
		}
		
		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterAction ("SelectLeft", select_left);
			m_msg_handler_registry.RegisterAction ("SelectRight", select_right);
			
			m_msg_handler_registry.RegisterRequest <Common_PaintKitMakeSelectReturnValue>("GetSelectedPayload", get_selected_payload);

			// SetMake must be called before the screen transitions on, because the list is
			// initialized there.
			m_msg_handler_registry.RegisterImmediateAction<CarModel> ("SetMake", set_make);
		}
		
		
		protected override IEnumerator mach_transition_on()
		{
			yield return m_source_list.TransitionOn();
		}
		
		protected override IEnumerator mach_transition_off()
		{
			yield return m_source_list.TransitionOff();
		}
	}
}
