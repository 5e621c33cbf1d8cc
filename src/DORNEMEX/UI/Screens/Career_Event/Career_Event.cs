/*
 * Shows the career calendar screen and redraws parts of it when its handler sends messages.
 * mach_init registers each message by name, then fills the week tiles, the fans and the money from
 * the career state as it is at that moment. Later messages redraw the week, the fans, the money or
 * the day's event and contract line, set the button prompts, or play the momentum animation.
 * Career progress is fetched through career() on every use, so each redraw reads the game state as
 * it is then.
 */
using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Career_Event
{
	/// <summary>
	/// Back unless the player goes on to race today's event.
	/// </summary>
	public class Career_EventReturn : HandlerReturn
	{
		public bool back = true;
	}

	/// <summary>
	/// The career's calendar: the week's days with their series, the player's fans and money, and
	/// the day's event with the player's team, incentive contract or guest drive.
	/// </summary>
	public class Career_Event : AMachScreen
	{
		[SerializeField] WeekdayTile[] m_weekday_tiles;
		[SerializeField] Text m_week_title;
		[SerializeField] Text m_fans;
		[SerializeField] Text m_money;
		[SerializeField] GameObject m_main_display;
		[SerializeField] Text m_event_text;
		[SerializeField] Text m_team_text;
		[SerializeField] Text m_contract_text;
		[SerializeField] MUI_ButtonPrompt m_accept_button;
		[SerializeField] MUI_ButtonPrompt m_cancel_button;
		[SerializeField] Animator m_anim;
		[SerializeField] Animator m_momentum_anim;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";
		const string ANIM_MOMENTUM = "Momentum";

		/// <summary>
		/// Fetched anew on each call rather than kept in a field.
		/// </summary>
		static ICareerProgress career() { return GSProxy.gameState.GetCareerProgress(); }

		/// <summary>
		/// The screen is filled here from the current career, so it is complete before the handler
		/// sends its first message.
		/// </summary>
		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterAction("AwardMomentum", award_momentum);
			m_msg_handler_registry.RegisterAction<IncentiveResultDisplay>("UpdateIncentive", update_incentive);
			m_msg_handler_registry.RegisterAction<long>("UpdateFans", update_fans);
			m_msg_handler_registry.RegisterAction<long>("UpdateMoney", update_money);
			m_msg_handler_registry.RegisterAction<CalendarUpdateParams>("UpdateCalendar", update_calendar);
			m_msg_handler_registry.RegisterAction<BigDisplayParams>("ShowMainDisplay", show_main_display);
			// The two immediate actions are plain methods; the others are coroutines that a caller
			// can wait on.
			m_msg_handler_registry.RegisterImmediateAction<ShowButtonPromptsParams>("ShowButtonPrompts", show_button_prompts);
			m_msg_handler_registry.RegisterImmediateAction<string>("SetAcceptButtonText", set_accept_button_text);
			m_cancel_button.SetButtonPromptText("Main Menu");
			m_cancel_button.UpdateData();
			set_week(career().GetCurrentDay());
			ICareerPlayerState player = career().GetCareerPlayerState();
			m_fans.text = player.GetFans() + " FANS";
			m_money.text = StringUtil.MakeCashString(player.GetMoney());
		}

		protected override IEnumerator mach_transition_on()
		{
			// The base transition runs first, and the screen's own animation starts only when it
			// ends.
			yield return base.mach_transition_on();
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON));
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return base.mach_transition_off();
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF));
		}

		/// <summary>
		/// The week's tiles: each day's series, the days gone faded, today marked.
		/// </summary>
		void set_week(DORNEMEX.GameState.DayOfWeek today)
		{
			m_week_title.text = "WEEK " + career().GetCurrentWeek();
			// days is indexed by tile, so it must hold at least one entry per tile; tile i is day
			// i of the week.
			CalendarDay[] days = career().GetNextWeeksSchedule();
			for (int i = 0; i < m_weekday_tiles.Length; ++i)
			{
				// LeagueType.MAX marks a day with no series; the tile then gets a null logo.
				ILeagueInfo league = days[i].eventsLeague == LeagueType.MAX ? null : LeagueManager.Instance.GetLeagueInfo(days[i].eventsLeague);
				m_weekday_tiles[i].SetData((DORNEMEX.GameState.DayOfWeek)i, league == null ? null : league.logo, days[i].isHotSeat);
				// For example, with today as day 2, tiles 0 and 1 are past, tile 2 is today and
				// the rest are future.
				if (i < (int)today)
				{
					m_weekday_tiles[i].SetPast();
				}
				else if (i == (int)today)
				{
					m_weekday_tiles[i].SetToday();
				}
				else
				{
					m_weekday_tiles[i].SetFuture();
				}
			}
		}

		IEnumerator update_calendar(CalendarUpdateParams update)
		{
			// Redraws the whole week around the new day; the fans, the money and the event text
			// are left as they are.
			set_week(update.next_day);
			yield break;
		}

		IEnumerator show_main_display(BigDisplayParams display)
		{
			// When hiding, the method returns at once, so the texts keep their old values until
			// the display is shown again.
			m_main_display.SetActive(display.show);
			if (!display.show)
			{
				yield break;
			}
			m_event_text.text = display.eventInfo.track.trackName.ToUpper() + " " + LeagueManager.Instance.GetCurrentLeagueInfo().shortName;
			m_team_text.text = display.team == null ? "" : display.team.teamName.ToUpper();
			// A guest drive takes the contract line instead of an incentive; with neither, the
			// line is empty.
			if (display.hotSeat != null)
			{
				m_contract_text.text = "GUEST DRIVE: " + StringUtil.MakeGoalDescription(display.hotSeat.finishPosGoal, true) + " FOR " + StringUtil.MakeCashString(display.hotSeat.payout);
			}
			else
			{
				m_contract_text.text = display.incentive == null ? "" : incentive_text(display.incentive.id, display.incentive.goals, display.incentive.numberOfRacesCompleted, display.incentive.numberOfRaces);
			}
		}

		IEnumerator update_incentive(IncentiveResultDisplay result)
		{
			// Each goal result is reduced to its current goal, so both display paths can build
			// their text with incentive_text.
			IncentiveGoal[] goals = System.Array.ConvertAll(result.goals, g => g.currentGoal);
			m_contract_text.text = incentive_text(result.id, goals, result.currentNumberOfRacesCompleted, result.numberOfRaces);
			yield break;
		}

		/// <summary>
		/// For example "NORMAL: TOP 3 Finish 1/1, TOP 6 Finish 1/2 (2 OF 3 RACES)".
		/// </summary>
		static string incentive_text(IncentiveId id, IncentiveGoal[] goals, int races_done, int races)
		{
			// The goals are joined with commas; an empty goals array leaves nothing between the
			// colon and the opening bracket.
			string[] parts = System.Array.ConvertAll(goals, g => g.goalDescription + " " + g.successes + "/" + g.numberOfRaces);
			return id + ": " + string.Join(", ", parts) + " (" + races_done + " OF " + races + " RACES)";
		}

		IEnumerator update_fans(long fans)
		{
			// Uses the same format as mach_init, so an update looks the same as the first fill.
			m_fans.text = fans + " FANS";
			yield break;
		}

		IEnumerator update_money(long money)
		{
			m_money.text = StringUtil.MakeCashString(money);
			yield break;
		}

		IEnumerator award_momentum()
		{
			// Yields the momentum transition, so a caller waiting on AwardMomentum waits for the
			// animation as well.
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_momentum_anim, ANIM_MOMENTUM));
		}

		void show_button_prompts(ShowButtonPromptsParams prompts)
		{
			m_accept_button.SetHidden(!prompts.showAccept);
			m_cancel_button.SetHidden(!prompts.showCancel);
		}

		void set_accept_button_text(string text)
		{
			m_accept_button.SetButtonPromptText(text);
			// UpdateData follows each text change, here and for the cancel button in mach_init.
			m_accept_button.UpdateData();
		}
	}
}
