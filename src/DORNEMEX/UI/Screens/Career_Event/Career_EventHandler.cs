/*
 * Runs the career event screen as a state machine driven by the career progress from the game
 * state. mach_transition_on sets the league for the next event and builds the main display for the
 * state the loop is about to reach. mach_update maps the career progress state to an EventState,
 * then loops until EXIT. Each case awaits popups, screen actions or progress notifications, then
 * picks the next state, either directly or through calc_next_state_from_transition_state.
 * m_current_week_count is recorded whenever the display is rebuilt for a new event and is compared
 * in UPDATE_CALENDAR to tell the calendar whether the week changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.UI.Screens.Popups;

using DORNEMEX.Utility;

using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility.Coroutines;

namespace DORNEMEX.UI.Screens.Career_Event
{
	/// <summary>
	/// The return value is set with back false only in RACE; cancelling or finishing a season
	/// returns a default Career_EventReturn.
	/// </summary>
	public class Career_EventHandler : AMachScreenHandler<Career_EventReturn>
	{
		public Career_EventHandler()
			: base (typeof(Career_Event).ToString())
		{
		
		}

		/// <summary>
		/// calc_event_state produces the entry states and the loop reaches the rest itself. INVALID
		/// is what calc_next_state_from_transition_state returns for states it does not map.
		/// </summary>
		private enum EventState
		{
			PRE_SEASON,
			POST_EVENT,
			PRE_EVENT,
			READY_TO_RACE,
			WAITING_TO_RACE,
			SIM_RACE,
			WAITING_TO_SIM,
			SIM_RESULT,
			HOT_SEAT_OFFER,
			HOT_SEAT_RESULT,
			UPDATE_INCENTIVE,
			INCENTIVE_COMPLETE,
			INCENTIVE_COMPLETE_FAILURE,
			INCENTIVE_SELECTION,
			TWEET_CHECK,
			UPDATE_CALENDAR,
			WAITING_TO_CHECK_FOR_OFFER,
			OFFER_CHECKING,
			RACE,
			EXIT,
			INVALID
		}

		/// <summary>
		/// The order matters: the league must be set before the display is built, because
		/// set_up_main_display reads the current league to pick the team and incentive.
		/// </summary>
		protected override IEnumerator mach_transition_on()
		{
			var cp = get_career_progress();

			yield return LeagueManager.Instance.SetCurrentLeague(cp.GetLeagueTypeForNextEvent());
			
			var first_event_state = calc_event_state();
			// The display is judged on the state after one transition step, not on the entry
			// state. For example, PRE_EVENT with a hot seat offer becomes HOT_SEAT_OFFER, so the
			// display is shown, while PRE_SEASON becomes PRE_EVENT, so it is not. mach_update
			// recomputes its own starting state.
			first_event_state = calc_next_state_from_transition_state(first_event_state);
			var show_main_display = should_show_main_display(first_event_state);
			
			// Recorded here so UPDATE_CALENDAR can tell whether completing events moved into a new
			// week.
			m_current_week_count = cp.GetCurrentWeek();
			yield return set_up_main_display(show_main_display);

			// Both prompts start hidden; the waiting states turn them on later.
			m_screen.DoImmediateAction("ShowButtonPrompts", new ShowButtonPromptsParams(false, false));
			yield return base.mach_transition_on();
		}

		/// <summary>
		/// Input-waiting states yield a single frame and break when no button is pressed, so the
		/// loop re-enters the same case on the next frame. Every other case does its work and moves
		/// on within the same pass.
		/// </summary>
		protected override IEnumerator mach_update()
		{
			var career_progress = get_career_progress();

			EventState state = EventState.EXIT;
			state = calc_event_state();

			// This is set true only when a hot seat is accepted. READY_TO_RACE then jumps straight
			// to RACE instead of waiting for the accept button.
			bool should_race_now = false;

			while(state != EventState.EXIT)
			{
				switch(state)
				{
					// The transition step maps PRE_SEASON to PRE_EVENT, so the first event's
					// checks follow at once.
					case EventState.PRE_SEASON:
					{
						yield return career_progress.NotifyPreSeasonComplete();
						state = calc_next_state_from_transition_state(state);
						break;
					}

					case EventState.POST_EVENT:
					{
						if (career_progress.GetCareerPlayerState().JustGainedMomentum())
						{
							yield return m_screen.DoAction("AwardMomentum");
						}

						// The first result found wins: a sim result, then a hot seat result, then
						// an incentive result; with none of them it goes to UPDATE_CALENDAR.
						state = calc_next_state_from_transition_state(state);
						break;
					}

					case EventState.PRE_EVENT:
					{
						CalendarDay today = get_current_calendar_day();
						// The league is switched only when today's event belongs to another
						// league, so later team and incentive lookups match the event.
						if (today.eventsLeague != LeagueManager.Instance.GetCurrentLeagueInfo().leagueType)
						{
							yield return LeagueManager.Instance.SetCurrentLeague(today.eventsLeague);
						}

						// The first offer found wins: a contract offer, then a hot seat offer,
						// then an incentive offer; with none of them it goes to READY_TO_RACE.
						state = calc_next_state_from_transition_state(state);
						break;
					}

					case EventState.READY_TO_RACE:
					{
						yield return career_progress.NotifyReadyToRace();

						// The display is refreshed only when the player drives; a simulated event
						// keeps the cleared display.
						if (career_progress.IsPlayerInRace())
						{
							m_current_week_count = get_career_progress().GetCurrentWeek();
							yield return set_up_main_display(should_show_main_display(state));
						}

						if (should_race_now)
						{
							state = EventState.RACE;
						}
						else
						{
							state = calc_next_state_from_transition_state(state);
						}

						// The save runs on every pass through READY_TO_RACE, after the next state
						// is chosen.
						yield return Utility.MemCard.MemCardSystem.Save();
						break;
					}

					case EventState.WAITING_TO_CHECK_FOR_OFFER:
					{
						//Show Button Prompts, accept broken because of trans off issues
						m_screen.DoImmediateAction("ShowButtonPrompts", new ShowButtonPromptsParams(false, false));
						m_screen.DoImmediateAction("SetAcceptButtonText", WAITING_TO_CHECK_FOR_OFFER_TEXT);

						// The event info is always taken from the TRUCK league's season progress,
						// whatever the current league is.
						var sprog = career_progress.GetSeasonProgressByLeague(LeagueType.TRUCK);
						var cur_evidx = SeasonProgressUtil.GetValidCurrentEventIndex(sprog);
						var evinfo = sprog.GetSeasonInfo().seasonEventList[cur_evidx].eventInfo;
						var eventHotSeatSearchHandler = new Popups.Career_EventHotSeat_Popup.Career_EventHotSeat_PopupHandler (evinfo);
						yield return MachUIWindowManager.DoScreen(eventHotSeatSearchHandler);

						// The next state is OFFER_CHECKING whatever happened in the search popup.
						state = EventState.OFFER_CHECKING;

						// hide button prompts
						m_screen.DoImmediateAction("ShowButtonPrompts", new ShowButtonPromptsParams(false, false));

						break;
					}

					case EventState.OFFER_CHECKING:
					{
						// should_show_main_display is false for OFFER_CHECKING, so this call
						// clears the display before the offer popup.
						yield return set_up_main_display(should_show_main_display(state));
						
						var offer_display = career_progress.GetOffer();
						var offerPopup = new Popups.Career_CheckingOffer_Popup.Career_CheckingOffer_PopupHandler(offer_display);
						yield return MachUIWindowManager.DoScreen(offerPopup);


						// if there is an offer at all
						if (offer_display.hasOffer)
						{
							state = EventState.HOT_SEAT_OFFER;
						}
						else
						{
							state = EventState.READY_TO_RACE;
						}

						break;
					}

					case EventState.SIM_RESULT:
					{
						// This clears the display (false for SIM_RESULT) before the result popup.
						// The path then goes to UPDATE_CALENDAR and skips TWEET_CHECK.
						yield return set_up_main_display(should_show_main_display(state));

						var simResultPopup = new Popups.Career_SimResult_Popup.Career_SimResult_PopupHandler(career_progress.GetSimResult());
						yield return MachUIWindowManager.DoScreen(simResultPopup);

						state = EventState.UPDATE_CALENDAR;
						break;
					}

					case EventState.HOT_SEAT_OFFER:
					{
						m_current_week_count = get_career_progress().GetCurrentWeek();
						yield return set_up_main_display(should_show_main_display(state));

						var hotSeatOffer = career_progress.GetHotSeatOffer();
						var hotSeatPopup = new Popups.Career_HotSeatInfo_Popup.Career_HotSeatInfo_PopupHandler(hotSeatOffer);
						yield return MachUIWindowManager.DoScreen(hotSeatPopup);

						// if the player accepted the hot seat
						if (get_career_player_progress().GetActiveHotSeat() != null
							&& hotSeatPopup.retval.accept)
						{
							should_race_now = true;
							state = EventState.READY_TO_RACE;
						}
						else
						{
							// After a decline, a pending incentive offer still gets its selection;
							// should_race_now is cleared so READY_TO_RACE waits for input.
							var incentive = career_progress.GetIncentiveOffer();
							if (incentive != null)
							{
								should_race_now = false;
								state = EventState.INCENTIVE_SELECTION;
							}
							else
							{
								should_race_now = false;
								state = EventState.READY_TO_RACE;
							}
						}

						break;
					}

					case EventState.HOT_SEAT_RESULT:
					{
						var hotSeatResult = career_progress.GetHotSeatResult();

						var hotSeatPopup = new Popups.Career_HotSeatInfo_Popup.Career_HotSeatInfo_PopupHandler(hotSeatResult);
						yield return MachUIWindowManager.DoScreen(hotSeatPopup);

						// Fans and money animate to the result's finishing values after the popup
						// closes.
						yield return update_fans_and_money(hotSeatResult.fanFinish, hotSeatResult.moneyFinish);

						state = EventState.TWEET_CHECK;
						break;
					}

					case EventState.UPDATE_INCENTIVE:
					{
						var incentiveResult = 
							career_progress.GetIncentiveResult();

						// The incentive update plays before fans and money animate, and completion
						// is checked after that.
						yield return m_screen.DoAction("UpdateIncentive", incentiveResult);

						yield return update_fans_and_money(incentiveResult.fanFinish, incentiveResult.moneyFinish);

						if (incentiveResult != null && incentiveResult.complete)
						{
							state = EventState.INCENTIVE_COMPLETE;
						}
						else
						{
							state = EventState.TWEET_CHECK;
						}

						break;
					}

					case EventState.INCENTIVE_COMPLETE:
					{
						var incentive_result = career_progress.GetIncentiveResult();
						// Both the success popup and the failure popup lead to TWEET_CHECK.
						if (incentive_result.success)
						{
							var incentivePopup = new Popups.Career_IncentiveComplete_Popup.Career_IncentiveComplete_PopupHandler();
							yield return MachUIWindowManager.DoScreen(incentivePopup);
						}
						else
						{
							var incentivePopup = new Popups.Career_IncentiveCompleteFailure_Popup.Career_IncentiveCompleteFailure_PopupHandler();
							yield return MachUIWindowManager.DoScreen(incentivePopup);
						}

						state = EventState.TWEET_CHECK;
						break;
					}

					case EventState.INCENTIVE_SELECTION:
					{
						// show the intro popup if this is the very first incentive
						if (career_progress.GetCurrentSeasonCount() == 1
						    && career_progress.GetSeasonProgressByLeague(LeagueType.TRUCK).GetCurrentEventIdx() == 0)
						{
							var incentiveExplanationPopup = new Popups.Career_IncentiveExplanation_Popup.Career_IncentiveExplanation_PopupHandler();
							yield return MachUIWindowManager.DoScreen(incentiveExplanationPopup);
						}

						var incentiveSelectionPopup = new Popups.Career_IncentiveSelection_Popup.Career_IncentiveSelection_PopupHandler();
						yield return MachUIWindowManager.DoScreen(incentiveSelectionPopup);

						// the player made a selection
						get_career_player_progress().AcceptIncentiveContract(incentiveSelectionPopup.GetReturnValue().selectedIncentive, 
							LeagueManager.Instance.GetCurrentLeagueInfo().leagueType);
						state = EventState.READY_TO_RACE;

						break;
					}
					
					case EventState.TWEET_CHECK:
					{
						yield return check_and_show_tweets();
						state = EventState.UPDATE_CALENDAR;

						break;
					}

					case EventState.UPDATE_CALENDAR:
					{
						// Completing the event advances the career progress, so the state, day and
						// week read below are the post-event values.
						yield return career_progress.NotifyEventComplete();

						// The displays stay visible for CLEAR_DISPLAY_DELAY seconds before being
						// cleared.
						yield return new WaitForSeconds(CLEAR_DISPLAY_DELAY);

						// this should clear btoh displays
						yield return set_up_main_display(false);

						if (career_progress.GetCurrentState() == CareerProgressState.POST_SEASON)
						{
                            // For example, a season count of 1 gives "SEASON FINISHED", and a
                            // count of 3 gives "SEASON 2 FINISHED".
                            string title = "SEASON ";
                            int season_count = get_career_progress().GetCurrentSeasonCount();
                            if (season_count > 1)
                            {
                                title += (season_count - 1).ToString() + " ";
                            }
                            title += "FINISHED";

                            var mach_popup_handler = new Popups.MachPopup.MachPopupHandler(title,
                                "Now that the season is over, it's time to take a look at your contracts and sign with a team for next year.", true);
                            yield return MachUIWindowManager.DoScreen(mach_popup_handler);

							SetReturnValue(new Career_EventReturn());
							state = EventState.EXIT;

							// The save runs after the exit state is set but before the loop ends,
							// so it completes before the screen leaves.
							yield return Utility.MemCard.MemCardSystem.Save();

							break;
					    }

						// The week flag compares the recorded week with the current one; for
						// example, recorded 4 and now 4 gives true, and now 5 gives false. The
						// loop then goes back to PRE_EVENT for the next day.
						yield return m_screen.DoAction("UpdateCalendar",
							new CalendarUpdateParams(career_progress.GetCurrentDay(),
							                         (m_current_week_count == career_progress.GetCurrentWeek())));

						state = EventState.PRE_EVENT;
						break;
					}

					case EventState.SIM_RACE:
					{
						yield return career_progress.SimRace();

						// A null sim result skips the result popup and goes straight to the
						// calendar update.
						state = (career_progress.GetSimResult() != null)
							? EventState.SIM_RESULT
							: EventState.UPDATE_CALENDAR;
						break;
					}

					case EventState.WAITING_TO_SIM:
					{
						// The prompts and the button text are reissued on every frame spent
						// waiting.
						m_screen.DoImmediateAction("ShowButtonPrompts", new ShowButtonPromptsParams(true, true));
						m_screen.DoImmediateAction("SetAcceptButtonText", WAITING_TO_SIM_TEXT);

						if (m_input_state.ACCEPT_BTN)
						{
							state = EventState.SIM_RACE;
							// Prompts are hidden before simulating so they do not stay up during
							// the sim and the result popup.
							m_screen.DoImmediateAction("ShowButtonPrompts", new ShowButtonPromptsParams(false, false));
						}
						else if (m_input_state.CANCEL_BTN)
						{
							// Cancel leaves the screen with a default return value and leaves the
							// career state as it is.
							SetReturnValue(new Career_EventReturn());
							state = EventState.EXIT;
						}
						else
						{
							yield return null;
						}

						break;
					}

					case EventState.WAITING_TO_RACE:
					{
						// Same waiting pattern as WAITING_TO_SIM, but accept leads to RACE and
						// does not hide the prompts.
						m_screen.DoImmediateAction("ShowButtonPrompts", new ShowButtonPromptsParams(true, true));
						m_screen.DoImmediateAction("SetAcceptButtonText", WAITING_TO_RACE_TEXT);

						if (m_input_state.ACCEPT_BTN)
						{
							state = EventState.RACE;
						}
						else if (m_input_state.CANCEL_BTN)
						{
							SetReturnValue(new Career_EventReturn());
							state = EventState.EXIT;
						}
						else
						{
							yield return null;
						}

						break;
					}

					case EventState.RACE:
					{
						// back is set to false only on this path.
						var retVal = new Career_EventReturn();
						retVal.back = false;
						SetReturnValue(retVal);
						
						m_trans_off_waits_for_next_screen = false;

						state = EventState.EXIT;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The exit value is a default return, the same as the cancel paths.
		/// </summary>
		public override Career_EventReturn GetExitValue ()
		{
			return new Career_EventReturn();
		}
		
		/// <summary>
		/// The game state is read again on every call and not cached.
		/// </summary>
		ICareerProgress get_career_progress()
		{
			return GSProxy.gameState.GetCareerProgress();
		}

        ICareerPlayerState get_career_player_progress()
        {
            return get_career_progress().GetCareerPlayerState();
        }

		/// <summary>
		/// The current day enum, cast to int, indexes the weekly schedule, so the schedule needs an
		/// entry for every day value.
		/// </summary>
		CalendarDay get_current_calendar_day()
		{
			var career_prog = get_career_progress();
			var weekly_schedule = career_prog.GetNextWeeksSchedule();
			var today = career_prog.GetCurrentDay();
			return weekly_schedule[(int) today];
		}

		/// <summary>
		/// Each tweet is fetched one ahead, so every popup knows whether it is the last one shown.
		/// Tweets with isTweet set use the tweet popup and all others use the message popup.
		/// </summary>
		IEnumerator check_and_show_tweets()
		{
			var  tweet = TweetManager.CheckForTweet();
			while(tweet != null)
			{
				var next_tweet = TweetManager.CheckForTweet();
				if (tweet.isTweet == true)
				{
					var show_rival_explanation = (tweet.id == 152);
					// For the tweet with id 152 the tweet popup is never marked last; the rival
					// explanation popup that follows takes the last flag instead.
					var tweetPopup = new Popups.Career_Tweet_Popup.Career_Tweet_PopupHandler(tweet, (!show_rival_explanation && next_tweet == null));
					yield return MachUIWindowManager.DoScreen(tweetPopup);

					if (show_rival_explanation)
					{
						var rivalHandler = new Popups.Career_RivalExplanation_Popup.Career_RivalExplanation_PopupHandler((next_tweet == null));
						yield return DORNEMEX.UI.MachUI.MachUIWindowManager.DoScreen(rivalHandler);
					}
				}
				else
				{
					var bkMessageHandler = new Popups.Career_BKMessage.Career_BKMessageHandler(tweet, next_tweet == null);
					yield return MachUIWindowManager.DoScreen(bkMessageHandler);
				}

				tweet = next_tweet;
			}
		}
		
		/// <summary>
		/// The fan animation starts without being awaited and the money animation is awaited. The
		/// method can therefore return while the fan count is still animating.
		/// </summary>
		IEnumerator update_fans_and_money(long fan_count, long money_count)
		{
			DORNEMEXCoroutine.StartCoroutine(m_screen.DoAction("UpdateFans", fan_count));		// concurrently

			yield return m_screen.DoAction("UpdateMoney", money_count);
		}

		/// <summary>
		/// Any career state not mapped below, including POST_SEASON and POST_RACE, gives EXIT, so
		/// the loop does not run at all.
		/// </summary>
		EventState calc_event_state()
		{
			var career_progress = get_career_progress();

			switch (career_progress.GetCurrentState())
			{
				case CareerProgressState.WAITING_FOR_SEASON_START:
				case CareerProgressState.DEACTIVATED:
				case CareerProgressState.MOMENTUM_AWARD:
				case CareerProgressState.POST_SEASON:
					break;

				case CareerProgressState.READY_TO_RACE:
				{
					if (career_progress.IsPlayerInRace())
					{
						return EventState.WAITING_TO_RACE;
					}
					return EventState.WAITING_TO_SIM;
				}
				
				case CareerProgressState.POST_RACE:
					break;

				case CareerProgressState.POST_EVENT:
				{
					return EventState.POST_EVENT;
				}

				case CareerProgressState.PRE_EVENT:
				{
					return EventState.PRE_EVENT;
				}

				case CareerProgressState.PRE_SEASON:
				{
					return EventState.PRE_SEASON;
				}
			}

			return EventState.EXIT;
		}

		/// <summary>
		/// This advances one step from an entry or transition state. The waiting states map to
		/// themselves, and any state not listed gives INVALID. For example, READY_TO_RACE gives
		/// WAITING_TO_SIM when the player is not in the race.
		/// </summary>
		EventState calc_next_state_from_transition_state(EventState current_state)
		{
			var career_progress = get_career_progress();

			switch (current_state)
			{
				case EventState.WAITING_TO_RACE:
					return EventState.WAITING_TO_RACE;

				case EventState.WAITING_TO_SIM:
					return EventState.WAITING_TO_SIM;
				
				case EventState.READY_TO_RACE:
				{
					if (career_progress.IsPlayerInRace())
					{
						return EventState.WAITING_TO_RACE;
					}
					return EventState.WAITING_TO_SIM;
				}
				
				case EventState.POST_EVENT:
				{
					// do these checks after updating the event, not before
					if (career_progress.GetSimResult() != null)
					{
						return EventState.SIM_RESULT;
					}
					else if (career_progress.GetHotSeatResult() != null)
					{
						return EventState.HOT_SEAT_RESULT;
					}
					else if (career_progress.GetIncentiveResult() != null)
					{
						return EventState.UPDATE_INCENTIVE;
					}
					
					return EventState.UPDATE_CALENDAR;
				}

				case EventState.PRE_EVENT:
				{
					// do these checks after updating the event, not before
					if (career_progress.GetOffer() != null)
					{
						return EventState.WAITING_TO_CHECK_FOR_OFFER;
					}
					else if (career_progress.GetHotSeatOffer() != null)
					{
						return EventState.HOT_SEAT_OFFER;
					}
					else if (career_progress.GetIncentiveOffer() != null)
					{
						return EventState.INCENTIVE_SELECTION;
					}

					return EventState.READY_TO_RACE;
				}

				case EventState.PRE_SEASON:
				{
					return EventState.PRE_EVENT;
				}
			}

			return EventState.INVALID;
		}

		/// <summary>
		/// Only these five states show the team or hot seat display; every other state clears it.
		/// </summary>
		bool should_show_main_display(EventState current_state)
		{
			switch (current_state)
			{
				case EventState.READY_TO_RACE:
				case EventState.WAITING_TO_RACE:

				case EventState.HOT_SEAT_OFFER:
	    		case EventState.HOT_SEAT_RESULT:
				case EventState.UPDATE_INCENTIVE:
					return true;
			}

			return false;
		}

		/// <summary>
		/// With false, the default params are sent with show off, which clears the display. With
		/// true, a hot seat day shows the active hot seat and its team. Other days show the first
		/// joined team in the current league, or null if there is none, plus that league's
		/// incentive. isUpdateState is true only when the career state is POST_EVENT.
		/// </summary>
		IEnumerator set_up_main_display(bool show_main_display)
		{
			var big_display = new BigDisplayParams();

			if (show_main_display)
			{
				var career_progress = get_career_progress();
				var league_type = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
				var career_progress_state = career_progress.GetCurrentState();

				if (get_current_calendar_day().isHotSeat)
				{
					var hot_seat = career_progress.GetCareerPlayerState().GetActiveHotSeat();
					big_display = new BigDisplayParams(hot_seat.team, hot_seat, get_current_calendar_day().todaysEvent,
						                               career_progress_state == CareerProgressState.POST_EVENT);
				}
				else
				{
					var joined_teams = career_progress.GetCareerPlayerState().GetJoinedTeams();
					TeamDisplay team_display = null;
					foreach (var team in joined_teams)
					{
						if (team.league == league_type)
						{
							team_display = team;
							break;
						}
					}

					var incentive = career_progress.GetCareerPlayerState().GetCurrentIncentive(league_type);

					// when in the update state, use the info from the result rather than 
					// the current one so we show the proper progress bar and completion
					var incentive_result = career_progress.GetIncentiveResult();
					if (incentive_result != null)
					{
						// This writes the earlier progress into the incentive copy shown, so the
						// bar can animate from the old values. Both goal arrays must have the same
						// length.
						incentive.numberOfRacesCompleted = incentive_result.initialNumberOfRacesCompleted;
						for (int i = 0; i < incentive.goals.Length; ++i)
						{
							incentive.goals[i].successes = incentive_result.goals[i].initialGoal.successes;
						}
					}

					big_display = new BigDisplayParams(team_display, incentive, get_current_calendar_day().todaysEvent,
						                               career_progress_state == CareerProgressState.POST_EVENT);
				}
			}

			yield return m_screen.DoAction("ShowMainDisplay", big_display);
		}
		
		/// <summary>
		/// This is the week number at the last display rebuild; UPDATE_CALENDAR compares it with
		/// the current week.
		/// </summary>
		int m_current_week_count;

		const string WAITING_TO_SIM_TEXT = "View Results";
		const string WAITING_TO_CHECK_FOR_OFFER_TEXT = "Check for Offer";
		const string WAITING_TO_RACE_TEXT = "Race";
		/// <summary>
		/// The delay is in seconds, as passed to WaitForSeconds.
		/// </summary>
		const float CLEAR_DISPLAY_DELAY = 1.0f;

	}

	/// <summary>
	/// This is the payload for the "UpdateCalendar" screen action: the day to move to, and whether
	/// it is still in the recorded week.
	/// </summary>
	public struct CalendarUpdateParams
	{

		public DORNEMEX.GameState.DayOfWeek next_day;
		public bool is_current_week;
		
		public CalendarUpdateParams(DORNEMEX.GameState.DayOfWeek nextDay, bool isCurrentWeek)
		{
			next_day = nextDay;
			is_current_week = isCurrentWeek;
		}
	}

	/// <summary>
	/// This is the payload for "ShowMainDisplay". The parameterless constructor turns show off. The
	/// other two turn show on and fill either the incentive or the hot seat, leaving the other
	/// null.
	/// </summary>
	public class BigDisplayParams
	{
		public bool show;
		public DORNEMEX.GameState.TeamDisplay team;
		public DORNEMEX.GameState.IncentiveDisplay incentive;
		public DORNEMEX.GameState.HotSeatDisplay hotSeat;
		public IEventInfo eventInfo;
		public bool isUpdateState;
		
		public BigDisplayParams()
		{
			show = false;
			team = null;
			incentive = null;
			hotSeat = null;
			eventInfo = null;
		}
		
		public BigDisplayParams(DORNEMEX.GameState.TeamDisplay _team, 
			DORNEMEX.GameState.IncentiveDisplay _incentive, IEventInfo _event, bool is_update_state)
		{
			show = true;
			team = _team;
			incentive = _incentive;
			hotSeat = null;
			eventInfo = _event;
			isUpdateState = is_update_state;
		}

		
		public BigDisplayParams(DORNEMEX.GameState.TeamDisplay _team,
			DORNEMEX.GameState.HotSeatDisplay hot_seat, IEventInfo _event, bool is_update_state)
		{
			show = true;
			team = _team;
			incentive = null;
			hotSeat = hot_seat;
			eventInfo = _event;
			isUpdateState = is_update_state;
		}
	}

	public class ShowButtonPromptsParams
	{
		public bool showCancel;
		public bool showAccept;
		
		/// <summary>
		/// The parameter order is accept then cancel, the reverse of the field order.
		/// </summary>
		public ShowButtonPromptsParams (bool accept, bool cancel)
		{
			showCancel = cancel;
			showAccept = accept;
		}
	}
}
