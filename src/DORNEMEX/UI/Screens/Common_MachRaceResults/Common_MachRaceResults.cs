/*
 * Builds the race results screen: a scrolling vertical list of finishers with the player's row
 * preselected, plus an event logo. The screen reacts only to named messages registered in
 * mach_init. The handler first sends the results and the logo as immediate actions, then sends
 * scroll actions and waits on their coroutines. initialize_controller turns each game-side result
 * row into a UI data element, creates one visual row per visible slot, and passes both to the list
 * controller with the id of the player's row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.GameState;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachRaceResults
{
    public class Common_MachRaceResults : AMachScreen
    {
        [SerializeField]
        private Image m_event_logo;
        
        [SerializeField]
        private MachResultsVerticalMenuController m_list_controller;

        [SerializeField]
        private MachVerticalResultsVisualElement m_button_prefab;

        [SerializeField]
        private Transform m_button_attach_point;

        /// <summary>
        /// Set from the incoming parameters before any data element is built, because
        /// create_data_element compares every row against it to flag the player's row.
        /// </summary>
        private ParticipantId m_player_participant_id;

        /// <summary>
        /// Each row is parented under the attach point and reset to local origin and unit scale, so
        /// it lays out relative to that point whatever the prefab's own transform was.
        /// </summary>
        private MachVerticalResultsVisualElement instantiate_vertical_button()
        {
            MachVerticalResultsVisualElement display_element =
                Instantiate(m_button_prefab);
            display_element.transform.SetParent(m_button_attach_point);
            display_element.transform.localPosition = Vector3.zero;
            display_element.transform.localScale = Vector3.one;

            return display_element;
        }

        // Converts a data struct used by the game code into a data struct used by the UI.
        private MachResultsDataElement create_data_element(SPParticipantResultDisplayRow result_info)
        {
            // Finish positions arrive zero-based, so a finishPos of 0 shows as "1".
            int display_pos = result_info.finishPos + 1;
            return new MachResultsDataElement(result_info.driverName,
                                              display_pos.ToString(),
                                              result_info.pointsThisEvent.ToString(),
                                              result_info.driverNumberImg,
                                              (result_info.participantId ==
                                               m_player_participant_id));
        }

        // This takes game-facing data structs and converts them to screen-visible data structs.
        private void initialize_controller(RaceResultsParams display_params)
        {
            List<MachResultsDataElement> list_data = new List<MachResultsDataElement>();

            m_player_participant_id = display_params.playerDriver;

            SPParticipantResultDisplayRow[] results_model = display_params.driverResults;
            // The number of visual rows follows the controller's visible list size, not the number
            // of result rows.
            List<MachVerticalResultsVisualElement> screen_elements =
                new List<MachVerticalResultsVisualElement>();

            // Instantiate whatever visuals we need, up to the nuumber the menu will display.
            for (int i = 0; i < m_list_controller.GetVisibleListSize(); ++i)
                screen_elements.Add(instantiate_vertical_button());

            // This stays at the first row when no row matches the player's id, and if several rows
            // match, the last one wins. At least one result row is required, because
            // list_data[selected_index] is read without a check.
            int selected_index = 0;
            for (int i = 0; i < results_model.Length; ++i)
            {
                list_data.Add(create_data_element(results_model[i]));
                if (results_model[i].participantId == m_player_participant_id)
                    selected_index = i;
            }

            // Don't mind the weirdness here. Repeated: the C# inference engine isn't smart enough
            // to realize that the access to "GetId" can find what it needs from the above cast.
            IMachMenuButtonDisplayable selected = list_data[selected_index];
            // The player's row id is passed to the controller as the selection to start from.
            string selection_id = selected.GetId();
            m_list_controller.Initialize(list_data, screen_elements, selection_id,
                                         m_anim_system);
        }

        private void set_event_logo(Sprite event_logo)
        {
            m_event_logo.sprite = event_logo;
        }

        /// <summary>
        /// These message names must match the strings the handler sends. SetEventIndex carries the
        /// full results and the player id, not an index.
        /// </summary>
        protected override void mach_init()
        {
            // Register for the messages you're interested in receiving.
            m_msg_handler_registry.RegisterImmediateAction<RaceResultsParams>("SetEventIndex",
                                                                              initialize_controller);
            m_msg_handler_registry.RegisterImmediateAction<Sprite>("SetEventDisplay",
                                                                              set_event_logo);

            m_msg_handler_registry.RegisterAction("SelectUp", select_up);
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
        }
        /// <summary>
        /// Wrapping the controller call in a coroutine lets the handler yield until the shift has
        /// finished.
        /// </summary>
        private IEnumerator select_up()
        {
            yield return m_list_controller.ShiftWindowUp();
        }

        private IEnumerator select_down()
        {
            yield return m_list_controller.ShiftWindowDown();
        }
    }
    
    // This struct is everything needed by this screen to properly initialize.
    public struct RaceResultsParams
    {
        /// <summary>
        /// The array reference is stored as given; initialize_controller later reads it in order,
        /// and that order becomes the list order.
        /// </summary>
        public RaceResultsParams(ParticipantId player_driver,
                                 SPParticipantResultDisplayRow[] driver_results)
        {
            playerDriver = player_driver;
            driverResults = driver_results;
        }
        
        public ParticipantId                  playerDriver;
        public SPParticipantResultDisplayRow[] driverResults;
    }
}
