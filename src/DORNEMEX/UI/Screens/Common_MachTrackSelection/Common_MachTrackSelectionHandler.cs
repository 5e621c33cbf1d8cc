/*
 * Drives the track selection screen: it chooses the starting track, fills the screen through named
 * messages and reads input each frame until the player accepts, backs out or takes a challenge.
 * After a race it replays gains on the screen. First it counts up the track rating and races from
 * the cached track record, if one exists, to the race result. It then offers any unlocked
 * challenge. In split screen it first makes sure the choosing player has a controller.
 * m_track_list holds each track's current event, and find_and_display_event and find_event both
 * use it. The outcome goes back in m_screen_return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.Utility.MemCard;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Shared;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.UI.Screens.Popups.MachChallenge_Popup;
using DORNEMEX.UI.Screens.Common_MachAdjustSettings;
using DORNEMEX.Input;
using DORNEMEX.Types;
using DORNEMEX.Platform;
using DORNEMEX.GameState;
using DORNEMEX.GameState.TrackUnlock;

namespace DORNEMEX.UI.Screens.Common_MachTrackSelection
{
    public class Common_MachTrackSelectionHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Common_MachTrackSelectionReturn>
	{
        public Common_MachTrackSelectionHandler() : base(typeof(Common_MachTrackSelection).ToString())
        {

        }
        /// <summary>
        /// Used when coming back from a race; a non-null m_race_return is what selects the
        /// result-replay path in mach_transition_on.
        /// </summary>
        public Common_MachTrackSelectionHandler(DORNEMEX.Game.RaceResultsHandler race_return)
                                            : base(typeof(Common_MachTrackSelection).ToString())
        {
            m_race_return = race_return;
        }

        public Common_MachTrackSelectionHandler(bool is_split_screen)
                                        : base(typeof(Common_MachTrackSelection).ToString())
        {
            m_is_split_screen = is_split_screen;
        }

        public Common_MachTrackSelectionHandler(DORNEMEX.Game.RaceResultsHandler race_return, bool is_split_screen, int player_idx)
                                                                : base(typeof(Common_MachTrackSelection).ToString())
        {
            m_race_return = race_return;
            m_is_split_screen = is_split_screen;
            m_player_idx = player_idx;
        }

        /// <summary>
        /// Counts up from the cached or current record's rating to the rating in the race result;
        /// both values come from m_race_return, so this needs a race return.
        /// </summary>
        private IEnumerator countup_track_rating()
		{
			TrackId track_id = m_race_return.TrackId;
			int end_track_rating = m_race_return.GetPlayerResult().TrackRating;
			int initial_track_rating = get_cached_or_current_track_record(track_id).rating;
			CountTrackRatingParams count_track_rating_info = new CountTrackRatingParams(initial_track_rating, end_track_rating);
			yield return m_screen.DoAction<CountTrackRatingParams>( "CountUpTrackRating", count_track_rating_info );
		}

		static TrackRecord get_current_track_record(TrackId track_id)
		{
			LeagueType league_type = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
			return GSProxy.playerState.GetTrackRecord(league_type, track_id, 0);
		}

		/// <summary>
		/// Prefers the cached record when one exists. The count-ups and the win badge check read
		/// this record to get their starting values.
		/// </summary>
		static TrackRecord get_cached_or_current_track_record(TrackId track_id)
		{
			TrackRecord tr = GSProxy.GetCachedTrackRecord();
			if (null != tr)
			{
				return tr;
			}
			return get_current_track_record(track_id);
		}

		private bool should_show_win_badge_popup()
		{
			// True when the current record has more win badges than the cached or current record.
			return get_cached_or_current_track_record(m_race_return.TrackId).win_badge_count < get_current_track_record(m_race_return.TrackId).win_badge_count;
		}

		enum UpdateState
		{ 
			UPDATE = 0,
			EXIT = 1,
		}
		/// <summary>
		/// Shared by every exit path; each path sets next_state and calls SetReturnValue before
		/// setting EXIT.
		/// </summary>
		Common_MachTrackSelectionReturn m_screen_return = new Common_MachTrackSelectionReturn(); 
		DORNEMEX.Game.RaceResultsHandler m_race_return = null;
		/// <summary>
		/// Can be set to EXIT during mach_transition_on, so mach_update's loop never runs and the
		/// screen exits at once.
		/// </summary>
		UpdateState m_update_state = UpdateState.UPDATE;
		bool m_is_split_screen = false;
		/// <summary>
		/// Rebuilt from the event list on each transition on; each entry remembers which of its
		/// track's events is selected.
		/// </summary>
		List<TrackSelectionInfo> m_track_list = new List<TrackSelectionInfo>();
        int m_player_idx = 0;

		protected override IEnumerator mach_transition_on()
		{
			m_screen.DoImmediateAction<bool>( "ShowSplitScreen", m_is_split_screen );
			
			//-- setup buttons
			ITrackList track_list = GSProxy.gameState.GetGameDataProvider().trackList;
			// Defaults to the first track in the track list, unless a race return names the track
			// just raced.
			TrackId starting_track = track_list[ 0 ].id;
			if ( null != m_race_return )
			{
				starting_track = m_race_return.TrackId;
			}
			
			TrackId track_id = starting_track;
			m_track_list = TrackSelectionInfo.ConstructTrackList( GSProxy.gameState.GetGameDataProvider().eventList );
			TrackButtonCreationParams tbc = new TrackButtonCreationParams(m_track_list, starting_track );
			
			if ( m_is_split_screen )
			{
                m_screen.DoImmediateAction("SetPlayerNumber", m_player_idx);
                IPlayerControls player_controls = InputSys.Global().GetPlayerControls( m_player_idx );
				// A player with no primary device must get one from the assignment popup first;
				// declining it backs out of the screen.
				if ( false == player_controls.HasPrimaryDevice() )
				{
					MachPopup_ControllerAssignmentHandler controllerPopup = new MachPopup_ControllerAssignmentHandler(m_player_idx);
					yield return MachUIWindowManager.DoScreen(controllerPopup);
					// Focus is handed to the choosing player on both branches, so only that
					// player's input drives the screen.
					MachUIWindowManager.SetFocusPlayer(m_player_idx);
					yield return null;

					if (!controllerPopup.retval.accept)
					{
						m_screen_return.next_state = Common_MachTrackSelectionReturn.STATE.BACK;
						SetReturnValue(m_screen_return);
						m_update_state = UpdateState.EXIT;
					}
				}
				else
				{
					// Clears button hits first, so a press left over from earlier is not taken as
					// input here.
					player_controls.ClearButtonHits();
					MachUIWindowManager.SetFocusPlayer(m_player_idx);
				}
			}

			if ( null != m_race_return ) // doing a track return
			{
				m_screen.DoImmediateAction<bool>( "ShowButtonPrompts", false );
				
				if( false == m_is_split_screen )
				{
					// Passes the raced event so the panel shows it even though the track menu has
					// not been filled yet.
					find_and_display_event(false, m_race_return.EventId);
					
					yield return m_screen.DoAction( "TransitionOn" );
					
					PlayerRaceResult player_race_result = m_race_return.GetPlayerResult();
					
					// if we gained track rating, count one by one until we reach final value
					if( player_race_result.GetRatingIncrease() > 0 )
					{
						yield return countup_track_rating();
					}
					
					track_id = m_race_return.TrackId;
					
					// The races count-up starts from the cached or current record and rises by the
					// result's increase; for example 7 races plus 1 counts 7 to 8.
					int from_races = get_cached_or_current_track_record(track_id).races;
					int to_races = from_races + player_race_result.GetRacesIncrease();

					if (player_race_result.GetRacesIncrease() > 0)
					{
						yield return m_screen.DoAction<CountRacesParams>( "CountUpRacesAndWins", new CountRacesParams(from_races, to_races) );
					}
					
					// check for popups 
					if (should_show_win_badge_popup())
					{
					}
					
					ChallengeUnlockInfo challenge = ChallengeUnlockManager.CheckForChallenge();
					
					if( null != challenge )
					{
						
						IScenarioPack standard_pack = ScenarioWarehouse.GetDefaultPack();
						standard_pack.UnlockScenario(challenge.unlockIdx);
						// Saves the unlock before showing the challenge popup.
						yield return MemCardSystem.Save();
						DORNEMEXScenario scenario = standard_pack.GetScenario(challenge.unlockIdx);

						var challenge_popup_handler = new MachChallenge_PopupHandler(scenario);
						
						yield return MachUIWindowManager.DoScreen(challenge_popup_handler);
						
						if( challenge_popup_handler.GetReturnValue().accept )
						{
							m_screen_return.scenarioIdx = challenge.unlockIdx;
							m_screen_return.next_state = Common_MachTrackSelectionReturn.STATE.CHALLENGE;
							SetReturnValue(m_screen_return);
							m_update_state = UpdateState.EXIT;
							// Accepting the challenge skips this screen's transition off, as
							// accepting a track does.
							m_screen.SetSkipTransitionOff(true);
						}
					}
					GSProxy.ClearCacheWinsAtCurrentTrack();
				}
				else
				{
					GSProxy.ClearCacheWinsAtCurrentTrack();
					find_and_display_event(false, m_race_return.EventId);
					yield return m_screen.DoAction( "TransitionOn" );

					string player_designation = (m_player_idx + 1).ToString();
					MachPopupHandler popup = new MachPopupHandler("PLAYER " + player_designation + "'S CHOICE", "Player " + player_designation + " gets to choose the next race." );
					yield return MachUIWindowManager.DoScreen(popup);
				}
				
				// The menu is filled only after the count-ups and popups, so the panel shown until
				// then comes from the raced event.
				m_screen.DoImmediateAction<TrackButtonCreationParams>( "SetTrackButtons", tbc ); // keep this down here for vegas splitscreen polish
				m_screen.DoImmediateAction<bool>( "ShowButtonPrompts", true );
			}
			else // first entry into screen
			{
				// The menu must be filled before the next call, which reads the selected track
				// back from it.
				m_screen.DoImmediateAction<TrackButtonCreationParams>( "SetTrackButtons", tbc );
				find_and_display_event(false, null );
				
				
				yield return m_screen.DoAction( "TransitionOn" );
			}
		}
		
		protected override IEnumerator mach_update()
		{
			while( UpdateState.EXIT != m_update_state )
			{
				// Set when a branch already waited on an action or popup, so the loop does not
				// also wait an extra frame.
				bool did_yield = false;
				switch( m_update_state )
				{
					case UpdateState.UPDATE:
					// Inputs are checked in this order and only one is handled per pass, so accept
					// takes priority over the others.
					if( m_input_state.ACCEPT_BTN )
					{
						// Uses the selected track's currently chosen event; this is null if the
						// track is not in m_track_list.
						m_screen_return.eventID = find_event( m_screen.GetValue<TrackId>( "GetSelectedTrackId" ) );
						m_screen_return.next_state = Common_MachTrackSelectionReturn.STATE.ACCEPT;
						SetReturnValue( m_screen_return );
						m_update_state = UpdateState.EXIT;
						m_screen.SetSkipTransitionOff( true );
					}
					else if ( m_input_state.ALT1_BTN )
					{
						// Moves the selected track on to its next event and refreshes the panel.
						find_and_display_event( true );
					}
					else if ( m_input_state.ALT2_BTN )
					{
						Common_MachAdjustSettingsHandler settings_screen = new Common_MachAdjustSettingsHandler( ScreenSource.RACE, typeof(Common_MachAdjustSettings_Popup).ToString() );
						yield return MachUIWindowManager.DoScreen( settings_screen );
						did_yield = true;
						
						// Refreshes after the settings popup closes, since the race length shown
						// as the lap count may have changed.
						find_and_display_event( false );
					}
					else if ( m_input_state.CANCEL_BTN )
					{
						m_screen_return.next_state = Common_MachTrackSelectionReturn.STATE.BACK;
						SetReturnValue( m_screen_return );
			
						m_update_state = UpdateState.EXIT;
					}
					else if ( m_input_state.RIGHT )
					{
						yield return m_screen.DoAction( "SelectRight" );
						did_yield = true;
						find_and_display_event( false );
					}
					else if (m_input_state.LEFT)
					{
						yield return m_screen.DoAction( "SelectLeft" );
						did_yield = true;
						find_and_display_event( false );
					}
					break;

					default:
					break;
				}
				
				if( false == did_yield )
				{
					yield return null;
				}
			}
		}
		
		/// <summary>
		/// Uses the given event's track when previous_event is set, otherwise the menu's selection.
		/// A given event also becomes that track's current event. If no entry matches, the default
		/// params are sent and the panel is hidden.
		/// </summary>
		private void find_and_display_event(bool event_increment, EventId previous_event = null)
		{
			TrackId track_id;
			if( null != previous_event)
			{
				track_id = EventListUtil.GetEventInfo(previous_event).track.id;
			}
			else
			{
				track_id = m_screen.GetValue<TrackId>( "GetSelectedTrackId" );
			}
			EventDisplayParams display_params = new EventDisplayParams();
			for (int idx = 0; idx < m_track_list.Count; idx++)
			{
				if (m_track_list[ idx ].trackInfo.id == track_id )
				{
					if( event_increment )
					{
						// Runs before the event is read, so the panel shows the newly selected
						// event.
						m_track_list[ idx ].IncrementIndex();
					}
					
					TrackRecord track_record = get_cached_or_current_track_record(m_track_list[ idx ].trackInfo.id);
					if(null != previous_event)
					{
						m_track_list[ idx ].SetEvent(previous_event);
					}
					EventId event_id = m_track_list[ idx ].GetEvent();
                    IEventInfo info = EventListUtil.GetEventInfo(event_id);
                    bool has_multiple_events = m_track_list[idx].eventIds.Count > 1;
					display_params = new EventDisplayParams(info, has_multiple_events, track_record.rating, track_record.races);
					break;
				}
			}
				
			m_screen.DoImmediateAction<EventDisplayParams>( "SetEventDisplay", display_params );
			
		}

		/// <summary>
		/// Returns null when the track is not in m_track_list.
		/// </summary>
		private EventId find_event(TrackId track_id)
		{
            EventId event_id = null;
			for (int idx = 0; idx < m_track_list.Count; idx++)
			{
				if (m_track_list[ idx ].trackInfo.id == track_id )
				{
					event_id = m_track_list[ idx ].GetEvent();
					break;
				}
			}
			return event_id;
		}

		public override Common_MachTrackSelectionReturn GetExitValue()
		{
			return new Common_MachTrackSelectionReturn();			
		}
	}
}
