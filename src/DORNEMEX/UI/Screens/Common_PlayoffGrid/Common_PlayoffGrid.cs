using System;
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Elements;

using DORNEMEX.CarManager;


using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Common_PlayoffGrid
{
	public class Common_PlayoffGrid : AMachScreen
	{
        [SerializeField] private MachPlayoffHorizontalListController m_chase_list;
        [SerializeField] private RectMask2D m_animation_mask;
        [SerializeField] private MUI_ButtonPrompt m_league_button; //for showdown
		
		private MachPlayoffListDataElement create_playoff_data_element(int playoff_bracket_idx, bool hide_scores, GameState.ISeasonProgress sp, GameState.ISeasonProgressViewModel spvm)
		{
			MachPlayoffListDataElement dataElement = new MachPlayoffListDataElement(playoff_bracket_idx, hide_scores, sp, spvm);
			dataElement.SetPayload(playoff_bracket_idx);
			return dataElement;
		}
		
		/// <summary>
		/// Builds one card per chase bracket plus an extra card past the end, then selects the card
		/// for the current bracket.
		/// </summary>
		private void initialize_cards(GridParams gridParams)
		{
			List<MachPlayoffListDataElement> playoff_cards = new List<MachPlayoffListDataElement>();
			
			ISeasonInfo season_info = gridParams.seasonProgress.GetSeasonInfo();
			int current_idx = DORNEMEX.Utility.SeasonProgressUtil.GetValidCurrentEventIndex ( gridParams.seasonProgress );
			int current_bracket_idx = season_info.seasonEventList[current_idx].seasonBracketIdx;
			int brackets = 0;
			int playoff_gui_round_idx = 0;
			// The loop runs to Count inclusive on purpose: v == Count adds the trailing extra
			// card.
			for(int v = 0; v <= season_info.seasonBracketList.Count; v++)
			{
				if ( (v == season_info.seasonBracketList.Count) || season_info.seasonBracketList[v].isChase )
				{
					if(v == current_bracket_idx)
					{
						playoff_gui_round_idx = brackets;
					}
					
					// Scores are shown only for brackets up to the current one; later rounds are
					// hidden.
					bool hide_scores = !( v <= current_bracket_idx );

					playoff_cards.Add(create_playoff_data_element(brackets, hide_scores, gridParams.seasonProgress , gridParams.seasonProgressViewModel));
					
					brackets++;
				}

			}
			
			// Ghost chase: once the chase is finished, step past the last round since it doesn't have a placeholder with infinite length.
			if(gridParams.seasonProgress.IsSeasonFinished())
			{
				// Needs the extra card from the loop above; e.g. with 3 chase brackets and the
				// last one current, the index goes from 2 to 3.
				playoff_gui_round_idx += 1;
			}
			
			string starting_selection_id = playoff_cards[playoff_gui_round_idx].GetId();
			
			m_chase_list.Initialize(playoff_cards, starting_selection_id, m_anim_system);			

		}

        private void show_league_button(bool show)
        {
            m_league_button.SetHidden(!show);
        }
		
		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterImmediateAction<GridParams> ("InitializeCards", initialize_cards);
            m_msg_handler_registry.RegisterImmediateAction<bool> ("ShowLeagueButton", show_league_button);
			m_msg_handler_registry.RegisterAction ("ScrollLeft", scroll_left);
			m_msg_handler_registry.RegisterAction ("ScrollRight", scroll_right);
		}
		
		protected override IEnumerator mach_transition_on ()
		{
			yield return m_chase_list.TransitionOn();

			// this is, for the first playoff seed only, scrolling behind the Back button.  We manually mask this part of the playoff grid.
			m_animation_mask.enabled = false;
		}
							
		protected override IEnumerator mach_transition_off ()
		{
			// this is, for the first playoff seed only, scrolling behind the Back button.  We manually mask this part of the playoff grid.
			m_animation_mask.enabled = true;

			  yield return m_chase_list.TransitionOff();
		}
		
		private IEnumerator scroll_left()
		{
			yield return m_chase_list.SelectLeft();
		}
		
		private IEnumerator scroll_right()
		{
			yield return m_chase_list.SelectRight();
		}
	}
}
