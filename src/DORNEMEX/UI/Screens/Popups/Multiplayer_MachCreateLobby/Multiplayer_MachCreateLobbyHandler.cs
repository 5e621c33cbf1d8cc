/*
 * Runs the create-lobby popup. It fills the screen with default session settings for the current
 * league, then handles one input per frame: move the selection, change a value, restore defaults
 * or exit. After each value change, run_tests_and_adjustments reads options back from the screen
 * and compares them with m_saved_params, which holds the last values it acted on. Each dependency
 * rule therefore fires only on a change and then records the new value. On accept, grab_settings
 * copies every option from the screen into m_saved_params, which is returned as the lobby
 * parameters.
 */
using DORNEMEX.GameState;
using DORNEMEX.Types;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility;
using System.Collections;

namespace DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby
{
    public class Multiplayer_MachCreateLobbyHandler : AMachScreenHandler<Multiplayer_MachCreateLobbyReturn>
    {
        /// <summary>
        /// Any values set in this frame's initialization (entrance) session.
        /// </summary>
        private NGMSessionCreateParams m_saved_params;

        /// <summary>
        /// The base constructor receives the full type name of the screen class this handler
        /// drives.
        /// </summary>
        public Multiplayer_MachCreateLobbyHandler()
            : base(typeof(Multiplayer_MachCreateLobby).ToString())
        {
        }

        /// <summary>
        /// Returning false keeps this popup out of the screen history system.
        /// </summary>
        protected override bool m_uses_screen_history_system
        {
            get { return false; }
        }

        protected override IEnumerator mach_transition_on()
        {
            m_screen.DoImmediateAction("SetTitle", "CREATE LOBBY");
            //
            // Set the initial values for the displays.
            //
            var start_params = get_default_settings();
            // The default league is CUP. It is replaced here by the league LeagueManager has
            // active, so the popup opens on that league.
            start_params.league = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
            // InitializeButtons receives the whole parameter set, so every option on the screen
            // starts from these values.
            m_screen.DoImmediateAction("InitializeButtons", start_params);
            // Get the update from the above adjustments
            yield return run_tests_and_adjustments();
            // These initial values were not covered by the above
            m_screen.DoImmediateAction("SetOptionAsHidden", Multiplayer_MachCreateLobbyConstants.VOICE_OPTION_ID);
            // From here on, m_saved_params is the baseline the tests compare against and the
            // object returned on accept.
            m_saved_params = start_params;
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            // Inputs are checked in priority order (accept, cancel, reset, then directions), and
            // at most one branch runs per iteration.
            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    /**
                     * Accepted.  :)
                     */
                    var exit_value = new Multiplayer_MachCreateLobbyReturn();
                    exit_value.accept = true;
                    // Grab all the settings.
                    grab_settings();
                    exit_value.lobbyParams = m_saved_params;
                    SetReturnValue(exit_value);
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    /**
                     * Canceled.  :(
                     */
                    SetReturnValue(new Multiplayer_MachCreateLobbyReturn());
                    // Cancel returns a newly built return object, and accept is never set to true
                    // on this path.
                    should_exit = true;
                }
                else if (m_input_state.ALT2_BTN)
                {
                    // set_defaults pushes default values to the screen but leaves m_saved_params
                    // unchanged. The next pass then sees every option that differs from the last
                    // tested values and adjusts for it.
                    yield return set_defaults();
                    yield return run_tests_and_adjustments();
                }
                else if (m_input_state.UP)
                {
                    // Moving the selection changes no values, so no adjustment pass runs.
                    yield return m_screen.DoAction("SelectUp");
                }
                else if (m_input_state.DOWN)
                {
                    yield return m_screen.DoAction("SelectDown");
                }
                else if (m_input_state.RIGHT)
                {
                    // Right and left change the selected option's value, so dependent options are
                    // re-checked right after.
                    yield return m_screen.DoAction("SelectRight");
                    yield return run_tests_and_adjustments();
                }
                else if (m_input_state.LEFT)
                {
                    yield return m_screen.DoAction("SelectLeft");
                    yield return run_tests_and_adjustments();
                }
                // Waiting one frame per iteration keeps the loop from spinning while no input is
                // pressed.
                yield return null;
            }
        }

        public override Multiplayer_MachCreateLobbyReturn GetExitValue()
        {
            // Builds a fresh return object; it is not the one passed to SetReturnValue.
            return new Multiplayer_MachCreateLobbyReturn();
        }

        /**
         * Run all the test checks for the values across the customization dependencies
         */

        private IEnumerator run_tests_and_adjustments()
        {
            // The league step is awaited first because it may switch leagues and rebuild the track
            // categories that the event-set step reads. The other steps run synchronously in the
            // same frame.
            yield return test_and_adjust_league();
            test_and_adjust_length_options();
            test_adjust_physic_options();
            test_and_adjust_event_set_options();
            test_and_adjust_voice_options();
        }

        /**
         * A league change switches the current league and adjusts the maximum player count.
         */
        private IEnumerator test_and_adjust_league()
        {
            var chosen_league = m_screen.GetValue<string, LeagueType>("GetLeagueById", Multiplayer_MachCreateLobbyConstants.LEAGUE_ID);
            // Nothing in this method runs when the league option matches the recorded league.
            if (chosen_league != m_saved_params.league)
            {
                m_saved_params.league = chosen_league;
                // Triggers league change.
                if (!LeagueManager.Instance.CurrentLeagueMatches(chosen_league))
                {
                    // Waits for the league switch to finish before refreshing categories, which
                    // depend on the active league.
                    yield return LeagueManager.Instance.SetCurrentLeague(chosen_league);
                    // Refresh the values for the track catagories
                    m_screen.DoImmediateAction("RefreshTrackCategories");
                    // Reset the defaults for event categories.
                    m_saved_params.eventSetId = null;
                    test_and_adjust_event_set_options();
                }
                // Caps the player count by league: CUP and XFINITY get 40 and TRUCK gets 32. MAX
                // and any other value leave the cap unchanged.
                switch (chosen_league)
                {
                    case LeagueType.CUP:
                    case LeagueType.XFINITY:
                        m_screen.DoImmediateAction("AdjustMaxPlayerCount",
                            Multiplayer_MachCreateLobbyConstants.MAXIMUM_NUM_PLAYERS);
                        break;
                    case LeagueType.TRUCK:
                        m_screen.DoImmediateAction("AdjustMaxPlayerCount",
                            Multiplayer_MachCreateLobbyConstants.MAXIMUM_TRUCK_PLAYERS);
                        break;
                    case LeagueType.MAX:
                        break;
                }
            }
        }

        /**
         * The race length should cause Tire Wear and Flags to be turned off for race lengths less than 7%.
         */
        private void test_and_adjust_length_options()
        {
            var race_length = m_screen.GetValue<string, TrackSettingsConfig.RaceLengthType>("GetRacePayloadById",
                                                                Multiplayer_MachCreateLobbyConstants.RACE_LENGTH_ID);
            // Acts only when the race length differs from the last one recorded, so the enable and
            // disable actions below run once per change.
            if (race_length != m_saved_params.initial_cfg.raceLength)
            {
                switch (race_length)
                {
                    // For 2 to 4 percent, tire wear is reset to 1X and flags to none, and both
                    // options are disabled. The IsOptionSelectable guard skips this when they are
                    // already disabled. Stages are turned off and disabled the same way.
                    case TrackSettingsConfig.RaceLengthType.PERCENT_2:
                    case TrackSettingsConfig.RaceLengthType.PERCENT_3:
                    case TrackSettingsConfig.RaceLengthType.PERCENT_4:
                        if (m_screen.GetValue<string, bool>("IsOptionSelectable",
                                Multiplayer_MachCreateLobbyConstants.TIRE_WEAR_ID))
                        {
                            m_screen.DoImmediateAction("SetTireWear", TrackSettingsConfig.WearFactorType.WEAR_1X);
                            m_screen.DoImmediateAction("SetFlags", TrackSettingsConfig.FlagSettingsType.NO_FLAGS);
                            m_screen.DoImmediateAction("SetOptionAsDisabled",
                                Multiplayer_MachCreateLobbyConstants.TIRE_WEAR_ID);
                            m_screen.DoImmediateAction("SetOptionAsDisabled",
                                Multiplayer_MachCreateLobbyConstants.FLAG_OPTION_ID);
                        }
                        if (m_screen.GetValue<string, bool>("IsOptionSelectable",
                                    Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID))
                        {
                            m_screen.DoImmediateAction("SetStages", false);
                            m_screen.DoImmediateAction("SetOptionAsDisabled",
                                Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID);
                        }
                        break;
                    // At 7 percent, tire wear and flags are re-enabled with their current values,
                    // and flags follow tire wear's state alone. Stages stay off and disabled.
                    case TrackSettingsConfig.RaceLengthType.PERCENT_7:
                        if (!m_screen.GetValue<string, bool>("IsOptionSelectable",
                                Multiplayer_MachCreateLobbyConstants.TIRE_WEAR_ID))
                        {
                            m_screen.DoImmediateAction("SetOptionAsEnabled",
                                Multiplayer_MachCreateLobbyConstants.TIRE_WEAR_ID);
                            m_screen.DoImmediateAction("SetOptionAsEnabled",
                                Multiplayer_MachCreateLobbyConstants.FLAG_OPTION_ID);
                        }
                        if (m_screen.GetValue<string, bool>("IsOptionSelectable",
                                    Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID))
                        {
                            m_screen.DoImmediateAction("SetStages", false);
                            m_screen.DoImmediateAction("SetOptionAsDisabled",
                                Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID);
                        }
                        break;
                    // At 13 percent stages become selectable again, and tire wear and flags are
                    // not touched.
                    case TrackSettingsConfig.RaceLengthType.PERCENT_13:
                        if (!m_screen.GetValue<string, bool>("IsOptionSelectable",
                                Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID))
                        {
                            m_screen.DoImmediateAction("SetOptionAsEnabled",
                                Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID);
                        }
                        break;
                    // Longer lengths change nothing, so options keep the state the previous length
                    // left. For example, stepping 4, 7, 13, 25 ends with tire wear, flags and
                    // stages all enabled.
                    case TrackSettingsConfig.RaceLengthType.PERCENT_25:
                    case TrackSettingsConfig.RaceLengthType.PERCENT_50:
                    case TrackSettingsConfig.RaceLengthType.PERCENT_100:
                    default:
                        break;
                }
                // Recording the length is what lets the next call skip an unchanged value.
                m_saved_params.initial_cfg.raceLength = race_length;
            }
        }

        /**
         * The physics options are present only if the player hasn't turned stability helper off.
         */
        private void test_adjust_physic_options()
        {
            // When stabilityHelp in the player's settings is false, the physics option stays and
            // decides whether custom setups are offered.
            if (!GSProxy.playerState.GetSettingsData().stabilityHelp)
            {
                var simphys = m_screen.GetValue<string, bool>("GetBoolPayloadById",
                                        Multiplayer_MachCreateLobbyConstants.PHYSICS_ID);
                // With physics on, the custom setup option is shown if it is not already
                // selectable, and its value is left as it is.
                if (simphys)
                {
                    if (!m_screen.GetValue<string, bool>("IsOptionSelectable",
                            Multiplayer_MachCreateLobbyConstants.CUSTOM_SETUP_ID))
                    {
                        m_screen.DoImmediateAction("SetOptionAsVisible", 
                            Multiplayer_MachCreateLobbyConstants.CUSTOM_SETUP_ID);
                    }
                }
                else
                {
                    // With physics off, custom setups are set to not allowed and the option is
                    // hidden, so its value is false while hidden.
                    if (m_screen.GetValue<string, bool>("IsOptionSelectable",
                            Multiplayer_MachCreateLobbyConstants.CUSTOM_SETUP_ID))
                    {
                        m_screen.DoImmediateAction("SetCustomsAllowed", false);
                        m_screen.DoImmediateAction("SetOptionAsHidden", 
                            Multiplayer_MachCreateLobbyConstants.CUSTOM_SETUP_ID);
                    }
                }
            }
            else if (m_screen.GetValue<string, bool>("IsOptionSelectable",
                        Multiplayer_MachCreateLobbyConstants.PHYSICS_ID))
            {
                m_screen.DoImmediateAction("SetOptionAsHidden", 
                        Multiplayer_MachCreateLobbyConstants.PHYSICS_ID);
                m_screen.DoImmediateAction("SetOptionAsHidden", 
                        Multiplayer_MachCreateLobbyConstants.CUSTOM_SETUP_ID);
            }
        }

        /**
         * The event set dictates whether the set is locked to one event or not and will adjust
         * accordingly.  Sub title would say Includes and a fixed track displayed, or it would
         * say Select and a selectable track would appear.
         */
        void test_and_adjust_event_set_options()
        {
            var chosen_category = m_screen.GetValue<string, EventSetId>("GetTrackCategoryById",
                                    Multiplayer_MachCreateLobbyConstants.TRACK_CATEGORY_ID);
            // Only a category that differs from m_saved_params.eventSetId is processed. The league
            // step clears eventSetId to force this after a league switch.
            if (chosen_category != m_saved_params.eventSetId)
            {
                var event_set_data = MultiplayerUtil.FindEventSetGivenId(chosen_category);
                // A set not locked to a single event shows the sub line with the set's
                // description. The swap from the track picker runs only if the picker is currently
                // visible.
                if (!event_set_data.lockToSingleEvent)
                {
                    if(m_screen.GetValue<string, bool>("IsOptionVisible",
                            Multiplayer_MachCreateLobbyConstants.TRACK_SELECTION_ID))
                    {
                        m_screen.DoImmediateAction("SetOptionAsHidden",
                            Multiplayer_MachCreateLobbyConstants.TRACK_SELECTION_ID);
                        m_screen.DoImmediateAction("SetOptionAsVisible",
                            Multiplayer_MachCreateLobbyConstants.TRACK_CATEGORY_SUB_ID);
                    }
                    m_screen.DoImmediateAction("SetCategorySubDisplay", event_set_data.description);
                }
                else
                {
                    // A set locked to one event shows the track picker filled with the set's event
                    // list. The swap from the sub line runs only if the sub line is visible.
                    if(m_screen.GetValue<string, bool>("IsOptionVisible",
                            Multiplayer_MachCreateLobbyConstants.TRACK_CATEGORY_SUB_ID))
                    {
                        m_screen.DoImmediateAction("SetOptionAsVisible",
                            Multiplayer_MachCreateLobbyConstants.TRACK_SELECTION_ID);
                        m_screen.DoImmediateAction("SetOptionAsHidden",
                            Multiplayer_MachCreateLobbyConstants.TRACK_CATEGORY_SUB_ID);
                    }
                    m_screen.DoImmediateAction("SetTrackSelection", event_set_data.eventList);
                }
                m_saved_params.eventSetId = chosen_category;
            }
        }

        /**
         * Voice requires the player count is capped at 8; when this is turned off the player count will
         * return to it's original count which may be different depending on the league's max player count.
         */
        void test_and_adjust_voice_options()
        {
            var new_voice_setting = m_screen.GetValue<string, bool>("GetBoolPayloadById",
                                        Multiplayer_MachCreateLobbyConstants.VOICE_OPTION_ID);
            // Acts only when the voice toggle differs from the last recorded state.
            if (new_voice_setting != m_saved_params.enableChat)
            {
                if (new_voice_setting)
                {
                    // Turning voice on caps the player count at 8.
                    m_screen.DoImmediateAction("AdjustMaxPlayerCount",
                        Multiplayer_MachCreateLobbyConstants.MAXIMUM_CHAT_PLAYERS);
                }
                else
                {
                    // Turning voice off restores a cap from the league option on screen: 32 for
                    // TRUCK and 40 for every other league, MAX included.
                    if (m_screen.GetValue<string, LeagueType>("GetLeagueById", 
                            Multiplayer_MachCreateLobbyConstants.LEAGUE_ID) == LeagueType.TRUCK)
                    {
                        m_screen.DoImmediateAction("AdjustMaxPlayerCount",
                            Multiplayer_MachCreateLobbyConstants.MAXIMUM_TRUCK_PLAYERS);
                    }
                    else
                    {
                        m_screen.DoImmediateAction("AdjustMaxPlayerCount",
                            Multiplayer_MachCreateLobbyConstants.MAXIMUM_NUM_PLAYERS);
                    }
                }
                m_saved_params.enableChat = new_voice_setting;
            }
        }

        /**
         * This method sends the initial start settings to the network panel.  Ignoring
         * network state dictating, for instance, the options can change based on whether
         * or not the player is connected.
         */
        IEnumerator set_defaults()
        {
            var create_params = get_default_settings();
            // Each default goes to the screen through its own action. The league here is CUP,
            // whereas on entry the current league was used.
            m_screen.DoImmediateAction("SetLeague", create_params.league);
            m_screen.DoImmediateAction("SetLobbyType", create_params.session_type);
            m_screen.DoImmediateAction("SetTrackCategory", create_params.eventSetId);
            m_screen.DoImmediateAction("SetRaceLength", create_params.initial_cfg.raceLength);
            m_screen.DoImmediateAction("SetTireWear", create_params.initial_cfg.wearFactor);
            m_screen.DoImmediateAction("SetPlayerCount", create_params.maxPlayers);
            m_screen.DoImmediateAction("SetVoiceChat", create_params.enableChat);
            m_screen.DoImmediateAction("SetAI", create_params.enableAI);
            m_screen.DoImmediateAction("SetFlags", create_params.initial_cfg.flagSetting);
            // The stages toggle is on only when the default stage config has more than one stage.
            m_screen.DoImmediateAction("SetStages", (create_params.initial_cfg.stageCfg.stage_cnt > 1));
            m_screen.DoImmediateAction("SetStabilityHelp", create_params.forceSimPhysics);
            m_screen.DoImmediateAction("SetCustomsAllowed", create_params.allowCustomSetups);
            // Nothing here waits, but as a coroutine it can be yielded on in the update loop like
            // the adjustment pass.
            yield break;
        }

        /**
         * The default settings for the panel.
         */
        private NGMSessionCreateParams get_default_settings()
        {
            // A new object is built on each call, so a caller can modify it without affecting
            // later defaults.
            var create_params = new NGMSessionCreateParams();
            create_params.session_type = NetGameSessionType.NORMAL;
            create_params.enableAI = false;
            create_params.allowCustomSetups = false;
            // Uses the first multiplayer event set of the league data, so that list must not be
            // empty.
            create_params.eventSetId = GameDataManager.GetLeagueData().multiplayerEventSets[0].id;
            create_params.forceSimPhysics = false;
            create_params.isPrivate = false;
            create_params.league = LeagueType.CUP;
            // The default of 20 players is below both the 40 and 32 caps.
            create_params.maxPlayers = 20;
            create_params.enableChat = false;
            create_params.initial_cfg.raceLength = TrackSettingsConfig.RaceLengthType.PERCENT_4;
            // Defaults start with no stages, which matches the 4 percent length; that length
            // disables the stages option.
            create_params.initial_cfg.stageCfg = PhysType.StageConfiguration.CreateEmpty();
            create_params.initial_cfg.wearFactor = TrackSettingsConfig.WearFactorType.WEAR_1X;
            create_params.initial_cfg.flagSetting = TrackSettingsConfig.FlagSettingsType.NO_FLAGS;
            return create_params;
        }

        /**
         * Grab the current settings
         */
        private void grab_settings()
        {
            // Reads every option back from the screen into m_saved_params, overwriting the values
            // the tests recorded.
            m_saved_params.session_type = m_screen.GetValue<string, NetGameSessionType>("GetLobbyTypeById", "" + Multiplayer_MachCreateLobbyConstants.LOBBY_TYPE_ID);
            m_saved_params.allowCustomSetups = m_screen.GetValue<string, bool>("GetBoolPayloadById", "" + Multiplayer_MachCreateLobbyConstants.CUSTOM_SETUP_ID);
            m_saved_params.eventSetId = m_screen.GetValue<string, EventSetId>("GetTrackCategoryById", "" + Multiplayer_MachCreateLobbyConstants.TRACK_CATEGORY_ID);
            // The event set decides where the event id comes from: the track picker when the set
            // is locked to one event, otherwise the set's first event, which must exist.
            var found_set = MultiplayerUtil.FindEventSetGivenId(m_saved_params.eventSetId);
            if (found_set.lockToSingleEvent)
            {
                m_saved_params.initial_cfg.eventId = m_screen.GetValue<string, EventId>("GetEventIdById", Multiplayer_MachCreateLobbyConstants.TRACK_SELECTION_ID);
            }
            else
            {
                // This is for the random selection...  The length is changed as part of network behavior
                m_saved_params.initial_cfg.eventId = found_set.eventList[0].id;
            }
            m_saved_params.forceSimPhysics = m_screen.GetValue<string, bool>("GetBoolPayloadById", Multiplayer_MachCreateLobbyConstants.PHYSICS_ID);
            // Lobbies created here are never private.
            m_saved_params.isPrivate = false;
            m_saved_params.league = m_screen.GetValue<string, LeagueType>("GetLeagueById", Multiplayer_MachCreateLobbyConstants.LEAGUE_ID);
            m_saved_params.maxPlayers = m_screen.GetValue<string, int>("GetPayloadById", Multiplayer_MachCreateLobbyConstants.MAX_PLAYER_COUNT_ID);
            // Event id and race length are read before the stage config because building stages
            // needs both.
            m_saved_params.initial_cfg.raceLength = m_screen.GetValue<string, TrackSettingsConfig.RaceLengthType>("GetRacePayloadById", Multiplayer_MachCreateLobbyConstants.RACE_LENGTH_ID);
            m_saved_params.initial_cfg.wearFactor = m_screen.GetValue<string, TrackSettingsConfig.WearFactorType>("GetWearPayloadById", Multiplayer_MachCreateLobbyConstants.TIRE_WEAR_ID);
            var stages_set = m_screen.GetValue<string, bool>("GetBoolPayloadById", Multiplayer_MachCreateLobbyConstants.STAGE_OPTION_ID);
            // With stages on, the lap count is derived from the event and race length and used to
            // build the stage config. Otherwise the config is empty.
            if (stages_set)
            {
                var event_info = EventListUtil.GetEventInfo(m_saved_params.initial_cfg.eventId);
                var lap_count = MultiplayerUtil.GetLapCount(event_info, m_saved_params.initial_cfg.raceLength);
                m_saved_params.initial_cfg.stageCfg = PhysType.StageConfiguration.CreateFromEventInfo(event_info, lap_count);
            }
            else
            {
                m_saved_params.initial_cfg.stageCfg = PhysType.StageConfiguration.CreateEmpty();
            }
            m_saved_params.enableChat = m_screen.GetValue<string, bool>("GetBoolPayloadById", Multiplayer_MachCreateLobbyConstants.VOICE_OPTION_ID);
            m_saved_params.enableAI = m_screen.GetValue<string, bool>("GetBoolPayloadById", Multiplayer_MachCreateLobbyConstants.AI_OPPONENTS_ID);
            m_saved_params.initial_cfg.flagSetting = m_screen.GetValue<string, TrackSettingsConfig.FlagSettingsType>("GetFlagSettingsById", Multiplayer_MachCreateLobbyConstants.FLAG_OPTION_ID);
        }
    }
}
