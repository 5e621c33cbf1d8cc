/*
 * Fills and animates the popup that reports a simulated race result. The handler sends a
 * SimResultDisplay through "SetDisplay", which splits it into three parts: the league title and
 * logo; the track, date and event logo; and the winner's name and car-number image. Each
 * transition runs the base transition and then the animator state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Popups.Career_SimResult_Popup {

	public class Career_SimResult_Popup : DORNEMEX.UI.MachUI.AMachScreen {

		//--UI Components---------------------------------------------------------
		[SerializeField]
		private UnityEngine.UI.Text m_title_text;
		[SerializeField]
		private UnityEngine.UI.Image m_league_logo;
		[SerializeField]
		private UnityEngine.UI.Text m_winner_name_text;
		[SerializeField]
		private UnityEngine.UI.Image m_winner_number_logo;
		[SerializeField]
		private UnityEngine.UI.Text m_track_name;
		[SerializeField]
		private UnityEngine.UI.Text m_date_text;
		[SerializeField]
		private UnityEngine.UI.Image m_event_logo;
		[SerializeField]
		private UnityEngine.Animator m_anim;
		private DORNEMEXAnimator m_waiting_animation;
		//------------------------------------------------------------------------

		//Transition constants
		private const string ANIM_TRANSITION_ON = "TransitionOn";
		private const string ANIM_TRANSITION_OFF = "TransitionOff";
		
		protected override void mach_init() {
			m_msg_handler_registry.RegisterImmediateAction<GameState.SimResultDisplay>( "SetDisplay", set_display );
		}

		protected override IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();

			DORNEMEXAnimator transition_on = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_ON );
			yield return m_anim_system.PlayTransition( transition_on );
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();
			
			DORNEMEXAnimator transition_off = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_OFF );
			yield return m_anim_system.PlayTransition( transition_off );
		}

		private void set_display( GameState.SimResultDisplay result_display ) {
			set_league_display( result_display.league );
			set_event_display( result_display.seasonEvent );
			set_winner_display( result_display.winnerName, result_display.winnerNumberImg );
		}

		private void set_league_display( ILeagueInfo league ) {
			// The font size is read before the new title is set, and preferredWidth after it. The
			// size calculation therefore compares the new title's natural width at the starting
			// size with the text box width.
			int league_title_font_size = m_title_text.fontSize;

			m_title_text.text = league.shortName.ToUpper() + " RACE WINNER";

			float max_string_width = m_title_text.rectTransform.rect.width;
			int calculated_font_size = StringUtil.CalculateDesiredFontSize (league_title_font_size, m_title_text.preferredWidth, max_string_width);
			m_title_text.fontSize = calculated_font_size;

			// League Logo
			m_league_logo.sprite = league.logo;

		}

		private void set_event_display( SeasonEvent season_event ) {
			// Track name
			m_track_name.text = season_event.eventInfo.track.trackName;


			// Date
			m_date_text.text = StringUtil.MakeMonthNameShort(season_event.date.month - 1) + " " + season_event.date.day;

			// Event logo
			m_event_logo.sprite = season_event.eventInfo.eventLogo;
		}

		private void set_winner_display( string driver_name, Sprite car_number_img ) {
			m_winner_name_text.text = driver_name;
			// Names longer than 15 characters get the smaller size of 55: a 16-character name uses
			// 55, while one of exactly 15 uses 68.
			if (m_winner_name_text.text.Length > 15) {
				m_winner_name_text.fontSize = 55;
			} else {
				m_winner_name_text.fontSize = 68;
			}
			m_winner_number_logo.sprite = car_number_img;

		}
	}
}
