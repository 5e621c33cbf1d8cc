/*
 * Shows the local player's rolling season results after a multiplayer event and waits for the
 * player to move on. The handler looks up the network game model, its connection and the local
 * user, then sends SetUserName and InitializeScreen to the screen before its base transition. If
 * any lookup comes back null, it skips that setup and flags itself to exit. The screen fills its
 * season display from the tracker, pauses, animates the update and then reveals the accept button,
 * while the handler leaves on accept, after two seconds, or when a reported error asks for a
 * drop-out.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.Utility;
using DORNEMEX.Utility.MemCard;
using UnityEngine;
using UnityEngine.UI;
using MachElements = DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.Screens.Multiplayer_RollingSeasonUpdate
{
	// This screen can be used within any multiplayer flow to get rolling season updates from each track. 
	public struct RollingSeason_User_Name
	{
		/// <summary>
		/// Carries the local user's name and verification flag from the handler to the screen
		/// through the SetUserName message.
		/// </summary>
		public string name;
		public bool is_verified;

		public RollingSeason_User_Name (string _name, bool isVerified)
		{
			name = _name;
			is_verified = isVerified;
		}
	}
	public class Multiplayer_RollingSeasonUpdate : AMachScreen
	{
		[SerializeField] MachElements.RollingSeasonPointsDisplay m_season_displays;
		[SerializeField] MUI_ButtonPrompt m_accept_button;

		// Scoring for point display awards
		int m_p1_total_old;
		/// <summary>
		/// Both totals are only added to in init_rolling_seasons and are never reset there, so a
		/// second InitializeScreen adds onto the first.
		/// </summary>
		int m_p1_total_new;

		const bool ALLOWS_SKIPPING = true;

		const float PRE_ANIMATION_DELAY = 1f;
		const float PRE_LEADER_AWARD_DELAY = 0.25f;

		/// <summary>
		/// Turns one history entry into a card with the track's logo, points and place, and also
		/// stores the points as its payload. A null entry yields a default card, so every history
		/// slot keeps its position in the list.
		/// </summary>
		MachElements.RollingSeasonDataElement make_rolling_card_data (RollingSeasonEvent event_data)
		{
			if (event_data != null) {
				Sprite track_icon = GSProxy.gameState.GetGameDataProvider ().trackList.GetById (event_data.TrackId).logoTexture;
				MachElements.RollingSeasonDataElement data = new MachElements.RollingSeasonDataElement (track_icon, event_data.Points, event_data.Place);
				data.SetPayload<int> (event_data.Points);
				return data;
			} else {
				return new MachElements.RollingSeasonDataElement ();
			}
		}

		// Grab the user's season data from the game state season tracker
		void init_rolling_seasons (ParticipantId user_pid)
		{
			IRollingSeasonTracker season_tracker = GSProxy.gameState.GetRollingSeasonTracker ();

			List<MachElements.RollingSeasonDataElement> rszElement_list = new List<MachElements.RollingSeasonDataElement> ();

			IList<RollingSeasonEvent> user_history = season_tracker.GetList (user_pid);
			// Every entry adds a card, and non-null entries add points: the first only to the old
			// total, middle ones only to the new, and the last to both. For points [10, 5, 8], old
			// is 10 + 8 = 18 and new is 5 + 8 = 13; a lone entry [10] counts as the first, giving
			// old 10 and new 0.
			for (int track_index = 0; track_index < user_history.Count; track_index++) {

				rszElement_list.Add (make_rolling_card_data (user_history [track_index]));

				if (user_history [track_index] != null) {
					if (track_index == 0) {
						m_p1_total_old += user_history [track_index].Points;

					} else if (track_index < user_history.Count - 1) {
						m_p1_total_new += user_history [track_index].Points;

					} else {
						m_p1_total_old += user_history [track_index].Points;
						m_p1_total_new += user_history [track_index].Points;
					}
				}
			}

			bool populate_emptys = false;

			m_season_displays.Initialize (rszElement_list, populate_emptys);
		}

		// Show the user's name on the season display
		void set_title (RollingSeason_User_Name user)
		{
			m_season_displays.Set_Player_Name (user.name, user.is_verified);
		}

		protected override void mach_init ()
		{
			// The accept button stays hidden until mach_transition_on has finished its animations
			// and pauses.
			m_accept_button.SetHidden (true);

			// The handler sends both of these immediately, before yielding to its base transition.
			m_msg_handler_registry.RegisterImmediateAction<RollingSeason_User_Name> ("SetUserName", set_title);
			m_msg_handler_registry.RegisterImmediateAction<ParticipantId> ("InitializeScreen", init_rolling_seasons);
		}

		protected override IEnumerator mach_transition_on ()
		{
			yield return new WaitForSeconds (PRE_ANIMATION_DELAY);

			bool was_leader = false;

			// if was_leader
			if (was_leader) {
				yield return m_anim_system.PlayTransition (m_season_displays.Animate_Show_Leader (false), true);
			}

			yield return m_season_displays.Animate_Update ();
			yield return new WaitForSeconds (PRE_LEADER_AWARD_DELAY);

			// if is_new_leader
			bool is_new_leader = false;
			if (is_new_leader) {
				yield return m_anim_system.PlayTransition (m_season_displays.Animate_Show_Leader (true), true);
			}

			m_accept_button.SetHidden(false);
		}
	}

	public class Multiplayer_RollingSeasonUpdateReturn : HandlerReturn 
	{
		/// <summary>
		/// disconnected starts true and is cleared only on accept or when the two-second wait runs
		/// out, so every other way out leaves it true.
		/// </summary>
		public bool drop_out;
		public bool disconnected = true;
	}

	public class Multiplayer_RollingSeasonUpdateHandler : AMachScreenHandler<Multiplayer_RollingSeasonUpdateReturn>
	{
		public Multiplayer_RollingSeasonUpdateHandler () : base (typeof(Multiplayer_RollingSeasonUpdate).ToString ())
		{
		}

		bool m_should_exit = false;
		/// <summary>
		/// One instance is shared by every path, so flags set by the error callback and the update
		/// loop land on the object the caller receives.
		/// </summary>
		private Multiplayer_RollingSeasonUpdateReturn retVal = new Multiplayer_RollingSeasonUpdateReturn ();

		protected override IEnumerator mach_transition_on ()
		{
			SetReturnValue (retVal);

			var ngm = GSProxy.gameState.GetNetGameModel ();

			// Each failed lookup calls exit before mach_update runs, so its loop body never
			// executes. A model that already has an error also skips setup, and that error is
			// handled after the base transition.
			if (ngm == null) {
				exit ();
			} else if (!ngm.HasError ()) {
				INetGameConnection conn_download = get_connection ();

				if (conn_download == null) { 
					exit ();

				} else {
					INetUser localUser = MultiplayerUtil.FindLocalUser (conn_download.GetUsers ());

					if (localUser == null) {
						exit ();

					} else {
						// Retrieve the local user's name and verification status from the connection user list
						m_screen.DoImmediateAction<RollingSeason_User_Name> ("SetUserName", new RollingSeason_User_Name (localUser.name, localUser.isVerifiedUser));

						// Parse the season tracker for the local users season data
						m_screen.DoImmediateAction<ParticipantId> ("InitializeScreen", localUser.participantId);
					}
				}
			}

			yield return base.mach_transition_on ();

			// Errors from transition on
			if (ngm != null && ngm.HasError ()) {
				yield return handle_mp_errors (ngm);
			}

			// retVal stays, so a drop_out set during the transition reaches the caller.
			SetReturnValue (retVal);
		}

		protected override IEnumerator mach_update ()
		{
			// Counts down by the frame time each pass, so without input the screen leaves after
			// about two seconds, just as if accept were pressed.
			float wait_time = 2f;

			while (!m_should_exit) {

				wait_time -= Time.deltaTime;

				// Button Inputs
				if (m_input_state.ACCEPT_BTN || (wait_time <= 0f)) {
					m_should_exit = true;
					retVal.disconnected = false;
					SetReturnValue (retVal);
				}

				// All host messages should be checked for connection errors
				var ngm = GSProxy.gameState.GetNetGameModel ();

				// The model is still checked on the frame that sets m_should_exit, so an error
				// reported then can still set drop_out. A null model ends the loop without a frame
				// wait.
				if (ngm == null) {
					exit ();
				} else if (ngm.HasError ()) {
					yield return handle_mp_errors (ngm);
				} else {
					yield return null;
				}
			}
		}

		public override Multiplayer_RollingSeasonUpdateReturn GetExitValue ()
		{
			// Returns a fresh object with default fields, so disconnected is true and drop_out
			// false regardless of retVal.
			return new Multiplayer_RollingSeasonUpdateReturn ();
		}

		static INetGameConnection get_connection ()
		{
			INetGameModel ngm = GSProxy.gameState.GetNetGameModel ();

			if (ngm == null) return null;

			return ngm.Connection ();
		}

		void exit ()
		{
			m_should_exit = true;
		}

		IEnumerator handle_mp_errors (INetGameModel ngm)
		{
			// The handler stops only after catch_bounce_error has set drop_out; other reported
			// errors leave the update loop running.
			yield return MultiplayerErrorHelper.ReportErrors (ngm, catch_bounce_error);

			if (retVal.drop_out) {
				SetReturnValue (retVal);
				m_should_exit = true;
			}
		}

		void catch_bounce_error (INetError e)
		{
			if (e.UserShouldGetBouncedToMainMenu ()) {
				retVal.drop_out = true;	
			}
		}
	}
}
