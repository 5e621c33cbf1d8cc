/*
 * Prepares and runs a social-post popup for one ITweetInfo. Before opening, it looks up the
 * posting persona across all leagues, puts the player's name into the message and checks whether
 * the post has a video. It then sends the mode, driver and text to the screen. The update loop
 * waits for accept, which plays any video first, or for cancel, which closes only video posts. On
 * close, the blocking flag is set from is_last_popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


namespace DORNEMEX.UI.Screens.Popups.Career_Tweet_Popup {

	public class Career_Tweet_PopupReturn : HandlerReturn {
		public bool accept = false;
	}

	public class Career_Tweet_PopupHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Career_Tweet_PopupReturn> {

		private ITweetInfo m_tweet_info;
		private bool m_has_video;

		public Career_Tweet_PopupReturn retval = new Career_Tweet_PopupReturn();
		private bool m_close_darkener = true;

		/// <summary>
		/// This constructor leaves m_close_darkener at its default of true.
		/// </summary>
		public Career_Tweet_PopupHandler( ITweetInfo tweet_info ) : base( typeof( Career_Tweet_Popup ).ToString() ) {
			m_tweet_info = tweet_info;
		}
		
		public Career_Tweet_PopupHandler( ITweetInfo tweet_info, bool is_last_popup ) : base( typeof( Career_Tweet_Popup ).ToString() ) {
			m_tweet_info = tweet_info;
			m_close_darkener = is_last_popup;
		}
		protected override IEnumerator mach_transition_on() {
			IPersona driver = LeagueManager.Instance.GetPersonaFromAnyLeagueByPersonaId( m_tweet_info.personaId );
			
			string body = m_tweet_info.message;

			// Highlight "@Player_1" mentions, then replace any remaining "Player_1" with the plain player name.
			string player_name = "<color=#0d84cfff>@" + DORNEMEX.GameState.GSProxy.GetPlayerName(0) + "</color>";
			// The "@Player_1" form has to be replaced first; otherwise the plain replacement would
			// also match inside it and leave the "@" mention uncoloured.
			body = body.Replace("@Player_1", player_name);
			player_name = DORNEMEX.GameState.GSProxy.GetPlayerName(0);
			body = body.Replace("Player_1", player_name);
			
			// m_has_video is set here and read by mach_update, so the open transition has to run
			// before the update loop.
			m_has_video = TweetManager.CheckForVideo( m_tweet_info );
			
			m_screen.DoImmediateAction<bool>( "SetDisplay", m_has_video );
			m_screen.DoImmediateAction<IPersona>( "SetDriver", driver );
			if( !m_has_video ) {
				m_screen.DoImmediateAction<string>( "SetTextMessage", body );
			}

			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update() {
			bool should_exit = false;

			while( !should_exit ) {
				if( m_input_state.ACCEPT_BTN ) {
					if( m_has_video ) {
						// The movie path is the tweet's videoName under "Tweets/". The loop waits
						// for playback, which allows skipping, before it exits.
						string video_path = "Tweets/" + m_tweet_info.videoName;
						yield return DORNEMEX.Utility.MoviePlayer.PlayMovieFrontEnd( video_path, DORNEMEX.Utility.MoviePlaybackFlags.ALLOW_SKIP );
					}

					should_exit = true;
				}
				else if( m_input_state.CANCEL_BTN && m_has_video ) {
					should_exit = true;
				}
				yield return null;
			}
		}

		protected override IEnumerator mach_transition_off() {
			m_should_block_on_transtion_off = m_close_darkener;
			yield return base.mach_transition_off();
		}

		public override Career_Tweet_PopupReturn GetExitValue() {
			return new Career_Tweet_PopupReturn();
		}
	}
}
