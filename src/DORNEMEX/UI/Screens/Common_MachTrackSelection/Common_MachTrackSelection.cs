/*
 * Shows the track selection screen and carries out the display requests its handler sends as named
 * messages, which mach_init registers. These requests fill the sorted track menu, show the chosen
 * event's logos, map, time of day and lap figures, and run count-up animations for track rating
 * and races. Both count-ups build a list of wait, text-update and pulse steps. They then play it
 * between a present animation and an unpresent animation. The menu controller holds the selected
 * track. The handler reads it back through "GetSelectedTrackId" and moves it with "SelectLeft" and
 * "SelectRight". The param types at the end of the file are the payloads of these messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.UI.Shared;
using DORNEMEX.Utility.MemCard;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Screens.Popups.MachChallenge_Popup;
using DORNEMEX.UI.Screens.Common_MachAdjustSettings;
using System.Linq;

namespace DORNEMEX.UI.Screens.Common_MachTrackSelection
{
	public class Common_MachTrackSelection : AMachScreen
	{
		[SerializeField]private Animator m_track_rating_animator = null;
		[SerializeField]private Animator m_races_animator = null;
		[SerializeField] Text m_track_rating_txt = null;
		[SerializeField] Text m_races_text = null;
        [SerializeField] MachTrackIdHorizontalMenuController m_track_menu = null;

		[SerializeField] GameObject m_track_display = null;
		[SerializeField] Image m_track_logo = null;
		[SerializeField] Image m_event_logo = null;
		[SerializeField] Image m_track_map = null;
		[SerializeField] Text m_time_of_day = null;
		[SerializeField] Text m_lap_count = null;
		[SerializeField] Text m_lap_distance = null;
		[SerializeField] Elements.MUI_ButtonPrompt m_cycle_event_display = null;

		[SerializeField] GameObject[] m_split_screen_displays = null;
		[SerializeField] Text m_split_screen_title = null;
		[SerializeField] Elements.MUI_ButtonPrompt m_settings_button = null;

		[SerializeField] GameObject m_button_prompt_controller = null;

		/// <summary>
		/// Built in mach_init from the serialized animators; they stay null until then, so the
		/// count-up actions must not run before init.
		/// </summary>
		DORNEMEXAnimator m_focus_track_rating = null;
		DORNEMEXAnimator m_pulse_track_rating = null;
		DORNEMEXAnimator m_unfocus_track_rating = null;

		DORNEMEXAnimator m_focus_races = null;
		DORNEMEXAnimator m_pulse_races = null;
		DORNEMEXAnimator m_unfocus_races = null;

		[SerializeField] Animator m_anim = null;
		const string ANIM_TRANSITION_ON = "On";
		const string ANIM_TRANSITION_OFF = "Off";

		private void update_text( UpdateTextParams text_params)
		{
			text_params.txt.text = text_params.txtVal;
		}

		void ShowButtonPrompts( bool show )
		{
			m_button_prompt_controller.SetActive(show);
		}

        TrackId GetSelectedTrackId()
        {
            return m_track_menu.GetSelectedPayload<TrackId>();
        }

		/// <summary>
		/// Shows each value from fromRating+1 to toRating, one step each. Only the last six steps
		/// are slow. For example, 10 to 20 shows 11 to 14 after a 0.001s wait each. It shows 15 to
		/// 20 after a 0.25s wait and a pulse each. If toRating is not above fromRating, the list is
		/// empty and only the present and unpresent animations play.
		/// </summary>
		IEnumerator CountUpTrackRating(CountTrackRatingParams count_track_rating_param )
		{
			List<IAnimatableSequenceBlock> trans_seq_list = new List<IAnimatableSequenceBlock>();
			for ( int track_rating = count_track_rating_param.fromRating + 1; track_rating <= count_track_rating_param.toRating; track_rating++ )
			{
				// speed up at end for vegas polish
				if( track_rating < count_track_rating_param.toRating - 5 ) 
				{
					trans_seq_list.Add( new DORNEMEXAnimSequenceWait( 0.001f ) );
				}
				else
				{
					trans_seq_list.Add( new DORNEMEXAnimSequenceWait( 0.25f ) );
					trans_seq_list.Add( new DORNEMEXAnimSequenceAnimator( m_pulse_track_rating, false ) );
				}
				// Copied into a local inside the loop so each lambda captures its own string
				// rather than the shared loop counter.
				string new_string = track_rating.ToString();
				trans_seq_list.Add(new DORNEMEXAnimSequenceAction( () => update_text(new UpdateTextParams(m_track_rating_txt, new_string)) ) );
			}
			DORNEMEXAnimSequence trans_seq = new DORNEMEXAnimSequence( trans_seq_list, false);

			yield return m_anim_system.PlayTransition( m_focus_track_rating, false );
			yield return new WaitForSeconds(.75f);
			// Plays the whole sequence and waits for it, between a present animation with a short
			// pause and a pause before the unpresent animation.
			yield return m_anim_system.PlayTransition( trans_seq, true );
			yield return new WaitForSeconds(.5f);
			yield return m_anim_system.PlayTransition( m_unfocus_track_rating, false );
		}

		/// <summary>
		/// Sets the text and pulses for each count. The first step runs at once and each later step
		/// waits 0.25s first. For example, 3 to 5 shows 4 at once, then 5 after a wait.
		/// </summary>
		IEnumerator CountUpRacesAndWins(CountRacesParams count_races_params)
		{
			List<IAnimatableSequenceBlock> trans_seq_list = new List<IAnimatableSequenceBlock>();
			for ( int race_count = count_races_params.fromRaces + 1; race_count <= count_races_params.toRaces; race_count++ )
			{
				if( race_count > count_races_params.fromRaces + 1 )
				{
				trans_seq_list.Add( new DORNEMEXAnimSequenceWait( 0.25f ) );
				}
				string new_string = race_count.ToString();
				trans_seq_list.Add(new DORNEMEXAnimSequenceAction( () => update_text(new UpdateTextParams(m_races_text, new_string)) ) );
				trans_seq_list.Add( new DORNEMEXAnimSequenceAnimator( m_pulse_races, false ) );
			}
			DORNEMEXAnimSequence trans_seq = new DORNEMEXAnimSequence( trans_seq_list, false);

			yield return m_anim_system.PlayTransition( m_focus_races, false );
			yield return new WaitForSeconds(.75f);
			yield return m_anim_system.PlayTransition( trans_seq, true );
			yield return new WaitForSeconds(.5f);
			yield return m_anim_system.PlayTransition( m_unfocus_races, false );
		}

		IEnumerator SelectLeft()
		{
            yield return m_track_menu.SelectLeft();
		}
		
		IEnumerator SelectRight()
		{
            yield return m_track_menu.SelectRight();
		}
		/// <summary>
		/// A null eventInfo hides the whole track panel and the cycle-event prompt; the default
		/// EventDisplayParams produces this case.
		/// </summary>
		void SetEventDisplay(EventDisplayParams event_display_params )
		{
			if( null == event_display_params.eventInfo )
			{
				m_track_display.SetActive( false );
				m_cycle_event_display.SetHidden( true );
				return;
			}

			m_track_display.SetActive( true );
			// The cycle-event prompt shows only when the track has more than one event to cycle
			// through.
			m_cycle_event_display.SetHidden( !event_display_params.hasMultipleEvents );

			// A rating of 0 shows as "--" instead of the number.
			m_track_rating_txt.text = 0 == event_display_params.trackRating ? "--" : event_display_params.trackRating.ToString();
			
			m_races_text.text = event_display_params.raceCount.ToString();
			
			m_track_logo.sprite = event_display_params.eventInfo.track.logoTexture;
			m_track_map.sprite = event_display_params.eventInfo.track.mapTexture;
			m_event_logo.sprite = event_display_params.eventInfo.eventLogo;
			
			m_time_of_day.text = event_display_params.eventInfo.timeOfDay.ToString();
			
			m_lap_distance.text = string.Format("{0} Miles", event_display_params.eventInfo.track.trackLength);

			// The lap count comes from the race length in the game's track settings, looked up per
			// event, so a settings change shows up on the next call.
			TrackSettingsConfig.RaceLengthInfo race_length_info = TrackSettingsConfig.GetRaceLengthInfo(GameState.GSProxy.gameState.GetTrackSettingsData().raceLength);
			m_lap_count.text = string.Format("{0} Laps", race_length_info.GetLapCountForEvent(event_display_params.eventInfo.id));
		}

        private MachBasicMenuDataElement make_data_element(TrackId payload, string label)
        {
            return make_data_element(payload, label, true, true, true);
        }

        private MachBasicMenuDataElement make_data_element(TrackId payload, string label, bool is_enabled, bool is_selectable, bool is_visible)
        {
            MachBasicMenuDataElement element = new MachBasicMenuDataElement(label, is_enabled, is_selectable, is_visible);
            element.SetPayload(payload);
            return element;
        }

		/// <summary>
		/// Compares labels with every "*" removed, so "*Beta" sorts as "Beta", next to the unmarked
		/// labels; string.Compare uses the current culture.
		/// </summary>
		int track_button_data_sort_fn(IMachMenuButtonDisplayable a, IMachMenuButtonDisplayable b )
		{
			string rt_a = a.GetLabel().Replace("*",string.Empty);
			string rt_b = b.GetLabel().Replace("*",string.Empty);
			
			return string.Compare(rt_a,rt_b);
		}
		/// <summary>
		/// The preselected button is matched by TrackId before sorting. Its element id is read
		/// right away, while list index idx still matches the tlist entry.
		/// </summary>
		void SetTrackButtons(TrackButtonCreationParams tbcParams )
		{
            List<MachBasicMenuDataElement> track_button_data = new List<MachBasicMenuDataElement>(tbcParams.tlist.Count);

            string selected_id = null;

			for (int idx = 0; idx < tbcParams.tlist.Count; idx++)
			{
                track_button_data.Add(make_data_element(tbcParams.tlist[idx].trackInfo.id, tbcParams.tlist[idx].trackInfo.trackName));
				if ( tbcParams.tlist[idx].trackInfo.id == tbcParams.selectedTrack )
				{
					selected_id = track_button_data[idx].GetId();
				}
			}

			// The sort reorders elements but keeps their ids, so selected_id still points at the
			// right button afterwards.
			track_button_data.Sort( track_button_data_sort_fn );

            // make sure we get *something* as selected!  Even if the passed in ID is bogus.
            if (null == selected_id)
            {
                // Falls back to the first button after sorting, i.e. the first label
                // alphabetically, when no entry matches selectedTrack; tlist must hold at least
                // one entry here.
                selected_id = track_button_data[0].GetId();
            }
            m_track_menu.Initialize(track_button_data, selected_id, m_anim_system);
		}

		/// <summary>
		/// Builds the animators first, then registers every message name the handler sends. A name
		/// that is not registered here has no handler on this screen.
		/// </summary>
		protected override void mach_init()
		{
			m_focus_track_rating = new DORNEMEXAnimator( m_track_rating_animator, "RatingPresent", false );
			m_pulse_track_rating = new DORNEMEXAnimator( m_track_rating_animator, "RatingPulseNumber", false );
			m_unfocus_track_rating = new DORNEMEXAnimator( m_track_rating_animator, "RatingUnpresent", false );

			m_focus_races = new DORNEMEXAnimator( m_races_animator, "RaceWinPresent", false );
			m_pulse_races = new DORNEMEXAnimator( m_races_animator, "RaceWinPulseNumber", false );
			m_unfocus_races = new DORNEMEXAnimator( m_races_animator, "RaceWinUnpresent", false );

			m_msg_handler_registry.RegisterImmediateAction<TrackButtonCreationParams>( "SetTrackButtons", SetTrackButtons );
			m_msg_handler_registry.RegisterRequest<TrackId>("GetSelectedTrackId", GetSelectedTrackId);
			m_msg_handler_registry.RegisterImmediateAction<EventDisplayParams>( "SetEventDisplay", SetEventDisplay );
			m_msg_handler_registry.RegisterAction<CountRacesParams>( "CountUpRacesAndWins", CountUpRacesAndWins );
			m_msg_handler_registry.RegisterAction<CountTrackRatingParams>( "CountUpTrackRating", CountUpTrackRating );
			m_msg_handler_registry.RegisterAction("SelectLeft", SelectLeft);
			m_msg_handler_registry.RegisterAction("SelectRight", SelectRight);
			m_msg_handler_registry.RegisterImmediateAction<bool>( "ShowSplitScreen", show_split_screen_displays);
			m_msg_handler_registry.RegisterImmediateAction<int>( "SetPlayerNumber", set_split_screen_title);

			m_msg_handler_registry.RegisterImmediateAction<bool>( "ShowButtonPrompts", ShowButtonPrompts );
		}
		
		/// <summary>
		/// The base transition runs first, then the "On" animation, then the track menu's own
		/// transition on; each waits for the one before it.
		/// </summary>
		protected override IEnumerator mach_transition_on()
		{
			yield return base.mach_transition_on();
			
			//----------- Define Transitions
			var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON);
			yield return m_anim_system.PlayTransition( transition_on );
			
			yield return m_track_menu.TransitionOn();
		}
		
		
		
		/// <summary>
		/// Mirrors the transition on: base first, then the "Off" animation, then the track menu
		/// transitions off.
		/// </summary>
		protected override IEnumerator mach_transition_off()
		{
			yield return base.mach_transition_off();
			
			//----------- Transition Off
			var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF);
			yield return m_anim_system.PlayTransition( transition_off );

			yield return m_track_menu.TransitionOff();
		}

		void show_split_screen_displays(bool is_visible)
		{
			foreach (GameObject split_screen_display in m_split_screen_displays)
			{
				split_screen_display.SetActive(is_visible);
			}
			// The settings prompt label follows the split screen mode set by "ShowSplitScreen".
			m_settings_button.SetButtonPromptText( is_visible ? "Split Screen Settings" : "Quick Race Settings" );
		}
		void set_split_screen_title(int player_idx)
		{
			// player_idx is zero-based, so index 0 shows "Player 1".
			m_split_screen_title.text = "Player " + (player_idx + 1).ToString();
		}


	}

	/// <summary>
	/// Payload of "CountUpRacesAndWins": the race count shown before and after the count-up.
	/// </summary>
	public struct CountRacesParams
	{
		public int fromRaces;
		public int toRaces;
		public CountRacesParams( int from_races, int to_races)
		{
			fromRaces = from_races;
			toRaces = to_races;
		}
	}
	/// <summary>
	/// Payload of "CountUpTrackRating": the rating shown before and after the count-up.
	/// </summary>
	public struct CountTrackRatingParams
	{
		public int fromRating;
		public int toRating;
		public CountTrackRatingParams( int from_rating, int to_rating )
		{
			fromRating = from_rating;
			toRating = to_rating;
		}
	}
	public class UpdateTextParams
	{
		public Text txt;
		public string txtVal;
		public UpdateTextParams( Text t, string txt_val )
		{
			txt = t;
			txtVal = txt_val;
		}
	}
	public struct TrackButtonCreationParams
	{
		public List<TrackSelectionInfo> tlist;
		public TrackId selectedTrack;
		public TrackButtonCreationParams(List<TrackSelectionInfo> tl, TrackId st )
		{
			tlist = tl;
			selectedTrack = st;
		}
	}
	
	/// <summary>
	/// Payload of "SetEventDisplay"; the values for the chosen event are rendered as given, and the
	/// parameterless form means nothing is selected.
	/// </summary>
	public class EventDisplayParams
	{
        public IEventInfo eventInfo;
		public bool hasMultipleEvents;
		public int trackRating;
		public int raceCount;

		public EventDisplayParams( IEventInfo event_info, bool has_multiple_events, int track_rating, int race_count )
		{
			eventInfo = event_info;
			hasMultipleEvents = has_multiple_events;
			trackRating = track_rating;
			raceCount = race_count;
		}

		/// <summary>
		/// raceCount is left at its default of 0; with eventInfo null the display is hidden anyway.
		/// </summary>
		public EventDisplayParams()
		{
			eventInfo = null;
			hasMultipleEvents = false;
			trackRating = 0;
		}
	}
}
