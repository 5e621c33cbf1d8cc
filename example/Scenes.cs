/*
 * Builds the game's scenes and screen prefabs in code rather than loading them from files.
 * RegisterAll registers a builder for each scene name with SceneManager and a factory for each
 * screen and resource with Resources, so nothing is built until that scene or resource is loaded.
 * The boot scene names the start scene, the start scene names the intro, and the intro names the
 * UI or demo scene according to demo. That flag is read when the intro is built, so it must be set
 * before then. Each screen factory makes an inactive object, adds the screen component, lets a
 * setup lambda fill its serialized fields through SerializedFields, and only then activates it.
 * RegisterAll must run before the first scene load.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.Pitboxes;
using DORNEMEX.Platform.PC;
using DORNEMEX.UI;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Screens.Common_MachAdjustSettings;
using DORNEMEX.UI.Screens.Common_MachMainMenu;
using DORNEMEX.UI.Screens.Common_MachTitle;
using DORNEMEX.UI.Screens.Intro_InputSelection;
using DORNEMEX.UI.Screens.Intro_MachDifficultySelection;
using DORNEMEX.UI.Screens.Intro_MachShowDriverLicense;
using DORNEMEX.UI.Screens.Intro_MachShowSpeedPoints;
using DORNEMEX.UI.Screens.Intro_MachWelcome;
using DORNEMEX.UI.Screens.Intro_UnknownController;
using DORNEMEX.UI.Screens.Options_AgeVerification;
using DORNEMEX.UI.Screens.Options_ControllerMapping;
using DORNEMEX.UI.Screens.Options_ControllerSettings;
using DORNEMEX.UI.Screens.Options_ControllerSettingsWheel;
using DORNEMEX.UI.Screens.Options_InputSelection;
using DORNEMEX.UI.Screens.Options_MachLegal;
using DORNEMEX.UI.Screens.Options_MachMainMenu;
using DORNEMEX.UI.Screens.Options_MachMusicCredits;
using DORNEMEX.UI.Screens.Options_MachSoundSettings;
using DORNEMEX.UI.Screens.Options_MachVisualSettings;
using DORNEMEX.UI.Screens.Popups.Intro_WheelSetup;
using DORNEMEX.UI.Screens.Popups.Options_MapAxis_Popup;
using DORNEMEX.UI.Screens.Popups.Options_MapButton_Popup;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.UI.Screens.RaceLoader;
using DORNEMEX.UI.Screens.Start;
using DORNEMEX.UI.UIStateMachine;
using DORNEMEX.UI.UIWorld;
using DORNEMEX.Utility.AssetBundles;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// The game's scenes as its scene files would hold them: which objects, which components and
    /// which serialized values.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene names used as registration keys. Each loader component is given the next scene
        /// through one of these constants, so the chain Boot, Start, Intro and then UI or demo
        /// stays consistent with what is registered.
        /// </summary>
        public const string BOOT = "Boot";
        public const string START = "Start";
        public const string INTRO = "Intro";
        public const string UI = "UI";
        public const string DEMO = "UI_CommonDemo";

        /// <summary>The demo kiosk's build: the intro scene goes on to the demo scene.</summary>
        public static bool demo;
        /// <summary>
        /// Key under which build_movie_player is registered.
        /// </summary>
        public const string MOVIE_PLAYER = "PCMoviePlayer";

        /// <summary>
        /// Only registers builders and factories; their lambdas run later, at load time. The
        /// exception is register_tracks, which reads the track data immediately. Screens whose
        /// setup reads GameDataProvider.loaded therefore need that data to be loaded before the
        /// screen prefab is requested, not before this call.
        /// </summary>
        public static void RegisterAll()
        {
            SceneManager.Register( BOOT, build_boot );
            SceneManager.Register( START, build_start );
            SceneManager.Register( INTRO, build_intro );
            SceneManager.Register( MOVIE_PLAYER, build_movie_player );
            SceneManager.Register( UI, build_ui );
            SceneManager.Register( DEMO, build_demo );
            // Registered under the launcher's own constant, so the launcher's load of the race
            // loader scene reaches build_race_loader.
            SceneManager.Register( RaceLauncher.RACE_LOADER_SCENE, build_race_loader );
            // Unlike the other registrations, this reads GameData/Tracks now, so that resource
            // must be loadable at registration time.
            register_tracks();
            // Each load of this resource builds a new active object carrying the InControlManager.
            Resources.Register( "InControl", () => make( "InControl", go => go.AddComponent<InControl.InControlManager>() ) );
            screen<Common_MachTitle>( build_title );
            // MULTIPLAYER: the home screen (with the UI's attach points, for its fader), whose
            // leaderboard texts sit under the leaderboard display; the create-lobby popup; the
            // rolling-season update with the local user's display and its continue prompt.
            screen<DORNEMEX.UI.Screens.Multiplayer_Home.Multiplayer_Home>( go =>
            {
                // The screen object gets its own Text, and it also gets UI_Attach, which the
                // comment above ties to the fader.
                label( go, "MULTIPLAYER" );
                go.AddComponent<DORNEMEX.UI.Attach.UI_Attach>();
                // The display object held by the screen's field is moved under the screen's root,
                // so it becomes part of the screen's hierarchy and follows the screen's active
                // state.
                var board = field<GameObject>( go, "m_leaderboard_display" );
                board.transform.SetParent( go.transform );
                label( board, "LEADERBOARD" );
                // Exactly these four Text fields go under the board. The waiting object is then
                // added to the same parent, so all five sit under the leaderboard display.
                foreach ( string name in new[] { "m_leaderboard_title", "m_global_title", "m_entries", "m_personal_best" } )
                {
                    field<Text>( go, name ).transform.SetParent( board.transform );
                }
                var waiting = field<GameObject>( go, "m_waiting" );
                waiting.transform.SetParent( board.transform );
                label( waiting, "SEARCHING..." );
            } );
            // An empty setup: the prefab holds only the screen component, with whatever its fields
            // get by default.
            screen<DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby.Multiplayer_MachCreateLobby>( go => { } );
            screen<DORNEMEX.UI.Screens.Multiplayer_RollingSeasonUpdate.Multiplayer_RollingSeasonUpdate>( go =>
            {
                label( go, "ROLLING SEASON" );
                // prompt sets the prompt's text and calls UpdateData, so the text is applied
                // before the object activates.
                prompt( go, "m_accept_button", "CONTINUE" );
                // The screen's m_season_displays field is read as a single
                // RollingSeasonPointsDisplay, and its player-name text and badge are filled in.
                verified_name( field<RollingSeasonPointsDisplay>( go, "m_season_displays" ) );
            } );
            // MY DRIVER: a card for each make logo, under the make list's container; the paint
            // kit's rows made from a row prefab, its save prompt; the loading screen meanwhile.
            screen<DORNEMEX.UI.Screens.Common_PaintKitMakeSelect.Common_PaintKitMakeSelect>( go =>
            {
                label( go, "CHOOSE YOUR MAKE" );
                // AMachScreen is fetched as the base type so that SerializedFields can reach
                // fields declared on it.
                var screen = go.GetComponent<DORNEMEX.UI.MachUI.AMachScreen>();
                // Three sprites named for the makes, in that order; only their names distinguish
                // them.
                SerializedFields.Set( screen, "make_logos", Array.ConvertAll( new[] { "FORD", "CHEVY", "TOYOTA" }, n => new Sprite { name = n } ) );
                // The card prefab is a separate root object with no parent. make leaves it active,
                // and its MakeSelectButton's Awake has already run by the time it is assigned.
                SerializedFields.Set( screen, "m_button_prefab", make( "MakeCard", c => c.AddComponent<Mach_MyDriver_MakeSelectButton>() ).GetComponent<Mach_MyDriver_MakeSelectButton>() );
                // The attach point is whatever the source list controller holds in
                // m_card_container, so the cards the screen makes end up inside the list's
                // container.
                SerializedFields.Set( screen, "m_button_attach_point", SerializedFields.Get( field<MachMakeSelectionHorizontalListController>( go, "m_source_list" ), "m_card_container" ) );
            } );
            screen<DORNEMEX.UI.Screens.Common_PaintKit.Common_PaintKit>( go =>
            {
                // The paint kit list shows eight rows at a time.
                SerializedFields.Set( field<MachPaintKitVerticalListController>( go, "m_item_list" ), "m_visible_list_size", 8 );
                SerializedFields.Set( go.GetComponent<DORNEMEX.UI.MachUI.AMachScreen>(), "m_row_prefab", make( "PaintKitRow", r => r.AddComponent<MachVerticalMenuButtonVisualElement>() ).GetComponent<MachVerticalMenuButtonVisualElement>() );
                prompt( go, "m_save_prompt", "SAVE" );
            } );
            screen<DORNEMEX.UI.Screens.Common_LoadingAssets.Common_LoadingAssets>( go => { } );
            screen<DORNEMEX.UI.Screens.Common_MachLeagueSelection.Common_MachLeagueSelection>( go =>
            {
                // The title is labelled through its Text field's GameObject. label reuses that
                // Text, because the field already is a Text component.
                label( field<Text>( go, "m_title" ).gameObject, "SELECT SERIES" );
                // The container is read from the league menu controller and cast to Transform. The
                // cast throws if that field holds something else.
                var container = (Transform)SerializedFields.Get( field<MachLeagueVerticalMenuController>( go, "m_main_menu" ), "m_button_container" );
                // Three league buttons are made directly under the container, each active on
                // return from make. If the screen is still inactive at this point, they stay
                // inactive in the hierarchy until it activates.
                for ( int i = 0; i < 3; ++i ) { make( "LeagueButton", b => b.AddComponent<MachVerticalMenuButtonVisualElement>(), container ); }
            } );
            screen<DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01.Common_MachSeasonSchedule_v01>( go =>
            {
                // The card is built first so that its own chase-marker field can be labelled
                // before it becomes the prefab.
                var card = make( "ScheduleCard", c => c.AddComponent<MachSeasonScheduleListDisplayElement>() );
                label( field<GameObject>( card, "m_chase_marker" ), "CHASE" );
                var list = field<MachSeasonScheduleHorizontalListController>( go, "m_schedule_list" );
                // Six schedule cards are visible at a time. The card container comes from this
                // same list controller two lines below.
                SerializedFields.Set( list, "m_visible_list_size", 6 );
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_button_prefab", card.GetComponent<MachSeasonScheduleListDisplayElement>() );
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_button_attach_point", SerializedFields.Get( list, "m_card_container" ) );
                // The text is set both on buttonPromptText and directly on the prompt's inner
                // m_text, without UpdateData, unlike the prompt helper.
                var accept = field<MUI_ButtonPrompt>( go, "m_accept_button" );
                accept.buttonPromptText = "RESULTS";
                label( ( (Text)SerializedFields.Get( accept, "m_text" ) ).gameObject, "RESULTS" );
            } );
            screen<DORNEMEX.UI.Screens.Common_MachRaceResults.Common_MachRaceResults>( go =>
            {
                var row = make( "ResultsRow", r => r.AddComponent<MachVerticalResultsVisualElement>() );
                // Eight result rows are visible at a time. The row prefab is assigned to the
                // screen, not to the list controller.
                SerializedFields.Set( field<MachResultsVerticalMenuController>( go, "m_list_controller" ), "m_visible_list_size", 8 );
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_button_prefab", row.GetComponent<MachVerticalResultsVisualElement>() );
            } );
            // build_demo_screen reads game data when the prefab is built, so the demo screen can
            // only be requested once GameDataProvider.loaded is set.
            screen<DORNEMEX.UI.Screens.Common_Demo.Common_Demo>( build_demo_screen );
            // build_menu is shared by the main menu, the career continue menu and the options
            // menu. Each gets its own button prefab per build.
            screen<Common_MachMainMenu>( build_menu );
            screen<Intro_InputSelection>( go => { } );
            screen<Intro_MachDifficultySelection>( go => { } );
            screen<Intro_MachWelcome>( go => { } );
            // The text goes on the popup's Animator object, which gets a Text if it has none.
            screen<Intro_MachShowDriverLicense>( go => label( field<Animator>( go, "m_driver_license_popup" ).gameObject,
                "YOUR DRIVER LICENSE. It shows who you are on the track: your name, your car and the series you race in." ) );
            screen<Intro_MachShowSpeedPoints>( go => label( field<Animator>( go, "m_speed_points_popup" ).gameObject,
                "SPEED POINTS. You earn them in every race you run; your profile shows how many you have." ) );
            // The career's start: continue or reset, the contract's seat, its confirmation with a
            // headshot slot per team member.
            screen<DORNEMEX.UI.Screens.Career_ContinueMenu.Career_ContinueMenu>( build_menu );
            // The custom-car prompt is filled through prompt, so UpdateData runs on it.
            screen<DORNEMEX.UI.Screens.Career_ContractSelection.Career_ContractSelection>( go =>
            {
                label( go, "SELECT CONTRACT" );
                prompt( go, "m_custom_button", "USE CUSTOM CAR" );
            } );
            // Four Headshot objects, each under the screen. The Image is added while the argument
            // list is evaluated, before the Face child is made under it, so each face sits under
            // its Image. The array keeps the order 1 to 4.
            screen<DORNEMEX.UI.Screens.Career_ContractConfirmation.Career_ContractConfirmation>( go =>
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_roster_headshots", Array.ConvertAll( new[] { 1, 2, 3, 4 }, i =>
                    make( "Headshot" + i, h => make( "Face", f => label( f, "[HEADSHOT]" ), h.AddComponent<Image>().transform ), go.transform ).GetComponent<Image>() ) ) );
            // The split-screen display list has a single entry: the GameObject of the screen's own
            // title text.
            screen<DORNEMEX.UI.Screens.Common_MachDriverSelection.Common_MachDriverSelection>( go =>
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_split_screen_displays", new[] { field<Text>( go, "m_split_screen_title" ).gameObject } ) );
            screen<DORNEMEX.UI.Screens.Common_MachTrackSelection.Common_MachTrackSelection>( go =>
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_split_screen_displays", new[] { field<Text>( go, "m_split_screen_title" ).gameObject } ) );
            // mainTitle and subTitle are each arrays of one Text, made as children of the screen.
            screen<DORNEMEX.UI.Screens.Popups.MachChallenge_Popup.MachChallenge_Popup>( go =>
            {
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "mainTitle", new[] { make( "Title", t => t.AddComponent<Text>(), go.transform ).GetComponent<Text>() } );
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "subTitle", new[] { make( "SubTitle", t => t.AddComponent<Text>(), go.transform ).GetComponent<Text>() } );
            } );
            // The options menu uses the same button prefab and attach point wiring as the other
            // menus.
            screen<Options_MachMainMenu>( build_menu );
            screen<Options_MachSoundSettings>( go => { } );
            screen<Options_MachVisualSettings>( go => { } );
            screen<Options_AgeVerification>( go => { } );
            screen<Options_MachLegal>( go =>
            {
                // Both legal documents are loaded from Resources each time the prefab is built,
                // not at registration.
                SerializedFields.Set( go.GetComponent<Options_MachLegal>(), "m_legal1_document", Resources.Load<TextAsset>( "Legal/Legal1" ) );
                SerializedFields.Set( go.GetComponent<Options_MachLegal>(), "m_legal2_document", Resources.Load<TextAsset>( "Legal/Legal2" ) );
            } );
            // The credits text goes on a child object, not on the screen root.
            screen<Options_MachMusicCredits>( go => make( "Credits", c => label( c, "MUSIC CREDITS" ), go.transform ) );
            screen<Options_InputSelection>( go => { } );
            screen<DORNEMEX.UI.Screens.Options_ControllerGamepadOrWheel.Options_ControllerGamepadOrWheel>( go => { } );
            screen<Options_ControllerSettings>( go => { } );
            screen<Options_ControllerSettingsWheel>( go => { } );
            // build_controller_mapping wires its own button type and a six-row window.
            screen<Options_ControllerMapping>( build_controller_mapping );
            screen<Options_MapButton_Popup>( go => { } );
            screen<Options_MapAxis_Popup>( go => { } );
            screen<Intro_WheelSetup>( go => { } );
            screen<Common_MachAdjustSettings_Popup>( go => { } );
            // The season standings and the playoff grid: a title, the list's rows made from a row
            // prefab under a header, prompts with their texts.
            void standings( GameObject go, string title )
            {
                label( go, title );
                var screen = go.GetComponent<DORNEMEX.UI.MachUI.AMachScreen>();
                // Every call makes a new ResultsRow prefab as a root object, so the two standings
                // screens do not share a row prefab.
                SerializedFields.Set( screen, "m_button_prefab", make( "ResultsRow", r => r.AddComponent<MachVerticalResultsVisualElement>() ).GetComponent<MachVerticalResultsVisualElement>() );
                // Ten rows are visible at a time, compared with eight on the race results screen.
                SerializedFields.Set( field<MachResultsVerticalMenuController>( go, "m_list_controller" ), "m_visible_list_size", 10 );
                // The header text is put on the attach point itself, so the rows placed under it
                // share its object.
                label( field<Transform>( go, "m_button_attach_point" ).gameObject, "POS | DRIVER | PTS | WINS | PLAYOFF PTS" );
            }
            void prompt( GameObject go, string name, string text )
            {
                var button = field<MUI_ButtonPrompt>( go, name );
                button.buttonPromptText = text;
                // UpdateData is called right after the text is set, so the prompt shows the new
                // text rather than its previous one.
                button.UpdateData();
            }
            MachVerticalResultsVisualElement_Short[] needs_panel( GameObject go, string title )
            {
                // A labelled panel under the screen. Its two slots are created as its children, so
                // a slot's parent is always the panel.
                var panel = make( title, p => label( p, title ), go.transform );
                // Returns the two Short result elements in slot order, 1 then 2.
                return Array.ConvertAll( new[] { 1, 2 }, i => make( "Slot" + i, s => s.AddComponent<MachVerticalResultsVisualElement_Short>(), panel.transform ).GetComponent<MachVerticalResultsVisualElement_Short>() );
            }
            screen<DORNEMEX.UI.Screens.Common_SeasonStandings_Points.Common_SeasonStandings_Points>( go =>
            {
                // The points screen has two prompts; the chase screen has one prompt plus the need
                // panels.
                standings( go, "POINTS STANDINGS" );
                prompt( go, "m_chase_standings_button", "VIEW CHASE" );
                prompt( go, "m_league_button", "SERIES" );
            } );
            screen<DORNEMEX.UI.Screens.Common_SeasonStandings_Chase.Common_SeasonStandings_Chase>( go =>
            {
                standings( go, "CHASE STANDINGS" );
                prompt( go, "m_league_toggle_button", "SERIES" );
                var screen = go.GetComponent<DORNEMEX.UI.MachUI.AMachScreen>();
                // Two panels, each with two slots. Their order here decides the order in
                // m_side_displays below.
                var points = needs_panel( go, "POINTS NEEDED" );
                var wins = needs_panel( go, "WINS NEEDED" );
                SerializedFields.Set( screen, "m_needs_points", points );
                SerializedFields.Set( screen, "m_needs_wins", wins );
                // points[0].transform.parent is the POINTS NEEDED panel and wins[0]'s parent is
                // the WINS NEEDED panel, so the side displays are exactly the two panels.
                SerializedFields.Set( screen, "m_side_displays", new[] { points[0].transform.parent.gameObject, wins[0].transform.parent.gameObject } );
            } );
            screen<DORNEMEX.UI.Screens.Common_PlayoffGrid.Common_PlayoffGrid>( go =>
            {
                label( go, "PLAYOFF GRID" );
                prompt( go, "m_league_button", "SERIES" );
                // The card prefab goes on the chase list controller itself, not on the screen as
                // with the row prefabs.
                SerializedFields.Set( field<MachPlayoffHorizontalListController>( go, "m_chase_list" ), "m_card_prefab", make( "PlayoffCard", c => c.AddComponent<MachPlayoffCardVisualElement>() ).GetComponent<MachPlayoffCardVisualElement>() );
            } );
            // The career's popups: the words of their art are labels; the texts their handlers fill,
            // a guest drive's prompts, the tweet's text panel with its body, the incentive cards.
            screen<DORNEMEX.UI.Screens.Popups.Career_EventHotSeat_Popup.Career_EventHotSeat_Popup>( go =>
                label( go, "HOT SEAT: A TEAM IN ANOTHER SERIES MAY NEED A DRIVER THIS WEEK" ) );
            screen<DORNEMEX.UI.Screens.Popups.Career_CheckingOffer_Popup.Career_CheckingOffer_Popup>( go =>
            {
                // The dots get a label of their own under the m_dots field's object.
                label( go, "CHECKING FOR OFFERS" );
                label( field<GameObject>( go, "m_dots" ), "..." );
            } );
            screen<DORNEMEX.UI.Screens.Popups.Career_HotSeatInfo_Popup.Career_HotSeatInfo_Popup>( go => label( go, "HOT SEAT" ) );
            // Only the title text's size changes: 600 by 80.
            screen<DORNEMEX.UI.Screens.Popups.Career_SimResult_Popup.Career_SimResult_Popup>( go =>
                field<Text>( go, "m_title_text" ).rectTransform.sizeDelta = new Vector2( 600f, 80f ) );
            // Two page objects, children of the screen, given to m_displays as GameObjects in page
            // order.
            screen<DORNEMEX.UI.Screens.Popups.Career_IncentiveExplanation_Popup.Career_IncentiveExplanation_Popup>( go =>
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_displays", new[]
                {
                    make( "Page1", p => label( p, "INCENTIVE CONTRACTS\nYour team will pay a bonus if you meet its goals over the next races." ), go.transform ),
                    make( "Page2", p => label( p, "CHOOSE A CONTRACT\nEasy, normal or challenging: the harder the goals, the bigger the payout." ), go.transform ),
                } ) );
            screen<DORNEMEX.UI.Screens.Popups.Career_IncentiveSelection_Popup.Career_IncentiveSelection_Popup>( go =>
            {
                label( go, "SELECT AN INCENTIVE CONTRACT" );
                // The incentive card prefab is a separate root object assigned to the list
                // controller.
                SerializedFields.Set( field<IncentiveContractSelectionHorizontalListController>( go, "m_list_controller" ), "m_card_prefab",
                    make( "IncentiveCard", c => c.AddComponent<IncentiveContractButton>() ).GetComponent<IncentiveContractButton>() );
                // Makes a labelled caption object under the screen with a single Value child.
                // Because the caption's label is a component on the object itself, the Value
                // object is child 0, and its Text is what gets returned.
                Text captioned( string caption ) => make( caption, c =>
                {
                    label( c, caption );
                    make( "Value", v => v.AddComponent<Text>(), c.transform );
                }, go.transform ).transform.GetChild( 0 ).GetComponent<Text>();
                var screen = go.GetComponent<MonoBehaviour>();
                // The current place field gets the Value text, not the caption.
                SerializedFields.Set( screen, "m_current_place", captioned( "CURRENT PLACE" ) );
                var better = captioned( "FINISH HIGHER FOR A BIGGER PAYOUT" );
                SerializedFields.Set( screen, "m_higher_place_requirement", better );
                // better.transform.parent is the caption object, so this entry covers both the
                // caption and its value text.
                SerializedFields.Set( screen, "m_better_display_items", new[] { better.transform.parent.gameObject } );
            } );
            screen<DORNEMEX.UI.Screens.Popups.Career_IncentiveComplete_Popup.Career_IncentiveComplete_Popup>( go => label( go, "INCENTIVE CONTRACT COMPLETE" ) );
            screen<DORNEMEX.UI.Screens.Popups.Career_IncentiveCompleteFailure_Popup.Career_IncentiveCompleteFailure_Popup>( go => label( go, "INCENTIVE CONTRACT FAILED" ) );
            screen<DORNEMEX.UI.Screens.Popups.Career_Tweet_Popup.Career_Tweet_Popup>( go =>
            {
                // The body Text is made under the text display object that the screen already
                // holds in m_text_display.
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_text_body_text",
                    make( "Body", b => b.AddComponent<Text>(), field<GameObject>( go, "m_text_display" ).transform ).GetComponent<Text>() );
                label( field<GameObject>( go, "m_video_display" ), "VIDEO MESSAGE" );
                // The back prompt is filled through prompt, so UpdateData runs.
                prompt( go, "m_back_button", "Back" );
            } );
            screen<DORNEMEX.UI.Screens.Popups.Career_RivalExplanation_Popup.Career_RivalExplanation_Popup>( go =>
                label( go, "RIVALS\nTrade paint with a driver too often and he becomes your rival: rivals race you harder, and the fans love it." ) );
            screen<DORNEMEX.UI.Screens.Popups.Career_BKMessage.Career_BKMessage>( go => label( go, "TEAM MESSAGE" ) );
            // Seven tiles, one per day in order from MON to SUN. Each tile's WeekdayTile has its
            // m_weekday_title text set to that day. The tiles are children of the screen, and the
            // array keeps the same order.
            screen<DORNEMEX.UI.Screens.Career_Event.Career_Event>( go => SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_weekday_tiles",
                Array.ConvertAll( new[] { "MON", "TUE", "WED", "THU", "FRI", "SAT", "SUN" }, day => make( day, t =>
                    label( field<Text>( t.AddComponent<DORNEMEX.UI.Screens.Career_Event.WeekdayTile>().gameObject, "m_weekday_title" ).gameObject, day ), go.transform )
                    .GetComponent<DORNEMEX.UI.Screens.Career_Event.WeekdayTile>() ) ) );
            // The store: its rows made from a row prefab, five to the window; the products' pictures
            // as the game's Resources folder holds them (one too small, for the stand-in graphic).
            foreach ( var (app_id, width, height) in new[] { ( 3100010, 460, 215 ), ( 3100020, 200, 200 ), ( 3100030, 460, 215 ) } )
            {
                // foreach gives each iteration its own width and height, so each registered
                // factory builds a texture with its own size. The texture is only made when
                // Store/<id> is loaded.
                Resources.Register( "Store/" + app_id, () => new Texture2D { width = width, height = height } );
            }
            screen<DORNEMEX.UI.Screens.Common_Store.Common_Store>( go =>
            {
                label( go, "STORE" );
                // Five store rows are visible at a time. The row prefab is a new root StoreButton
                // per build.
                SerializedFields.Set( field<MachStoreVerticalMenuController>( go, "m_vertical_menu" ), "m_visible_list_size", 5 );
                SerializedFields.Set( go.GetComponent<MonoBehaviour>(), "m_button_prefab", make( "StoreButton", b => b.AddComponent<Mach_DLCButton>() ).GetComponent<Mach_DLCButton>() );
            } );
            screen<MachPopup>( go => { } );
            // Two displays, Player1 and Player2, each under the screen. verified_name runs on
            // each, while its object is still inactive.
            screen<DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate.SplitScreen_RollingSeasonUpdate>( go => SerializedFields.Set( go.GetComponent<DORNEMEX.UI.MachUI.AMachScreen>(), "m_season_displays", Array.ConvertAll( new[] { "Player1", "Player2" }, n => make( n, p => verified_name( p.AddComponent<RollingSeasonPointsDisplay>() ), go.transform ).GetComponent<RollingSeasonPointsDisplay>() ) ) );
            // The text goes on the main text field's GameObject.
            screen<Intro_UnknownController>( go => label( field<Text>( go, "m_main_text" ).gameObject,
                "UNKNOWN CONTROLLER. A PROFILE FOR IT WAS WRITTEN TO:" ) );
        }

        /// <summary>A screen's prefab, named by its type's full name as the window manager looks it up.</summary>
        static void screen<T>( Action<GameObject> setup ) where T : Component
        {
            // The key is the type's full name, including its namespace, while the object is named
            // with the short name. The factory builds a new prefab object on every load.
            Resources.Register( typeof( T ).ToString(), () => make( typeof( T ).Name, go =>
            {
                // The screen component is added first, before anything else, so it is the first
                // MonoBehaviour on the object, which is the one field reads from.
                go.AddComponent<T>();
                // setup runs while the object is still inactive, so the screen component's Awake
                // sees the values setup puts in its fields.
                setup( go );
            } ) );
        }

        /// <summary>
        /// Reads a serialized field from the first MonoBehaviour on the object. It returns null
        /// when the object has no MonoBehaviour, and the cast throws if the value held is not a T.
        /// </summary>
        static T field<T>( GameObject go, string name ) where T : class
        {
            foreach ( Component c in go.GetComponents<Component>() )
            {
                // Only the first MonoBehaviour is read. On a screen that is the screen component,
                // because screen adds it first.
                if ( c is MonoBehaviour ) { return (T)SerializedFields.Get( c, name ); }
            }
            return null;
        }

        /// <summary>
        /// Reuses an existing Text when there is one, so labelling an object twice replaces the
        /// text.
        /// </summary>
        static void label( GameObject go, string text )
        {
            ( go.GetComponent<Text>() ?? go.AddComponent<Text>() ).text = text;
        }

        static void build_title( GameObject go )
        {
            // All three title fields are labelled through their GameObjects, each of which gains a
            // Text.
            label( field<GameObject>( go, "m_accept_button" ), "PRESS ACCEPT TO START" );
            label( field<GameObject>( go, "m_exit_button" ), "BACK TO QUIT" );
            label( field<GameObject>( go, "m_no_valid_controller_msg" ), "NO CONTROLLER CONNECTED" );
        }

        /// <summary>A menu screen: its buttons are made from a button prefab under the menu's container.</summary>
        static void build_menu( GameObject go )
        {
            // The button prefab is a separate root object, made active before it is assigned.
            var button = make( "MenuButton", b => b.AddComponent<MachVerticalMenuButtonVisualElement>() );
            var screen = go.GetComponent<DORNEMEX.UI.MachUI.AMachScreen>();
            var menu = field<MachBasicVerticalMenuController>( go, "m_vertical_menu" );
            SerializedFields.Set( screen, "m_button_prefab", button.GetComponent<MachVerticalMenuButtonVisualElement>() );
            // The attach point is read from the vertical menu's m_button_container, so the buttons
            // land in the menu's container.
            SerializedFields.Set( screen, "m_button_attach_point", SerializedFields.Get( menu, "m_button_container" ) );
        }

        static void build_controller_mapping( GameObject go )
        {
            // Mapping rows use ControllerMappingButton, with six visible at a time. No attach
            // point is set here, unlike build_menu.
            var button = make( "MappingButton", b => b.AddComponent<ControllerMappingButton>() );
            var screen = go.GetComponent<Options_ControllerMapping>();
            SerializedFields.Set( field<ControllerMappingVerticalMenuController>( go, "m_vertical_menu" ), "m_visible_list_size", 6 );
            SerializedFields.Set( screen, "m_button_prefab", button.GetComponent<ControllerMappingButton>() );
        }

        /// <summary>Makes an object inactive, lets setup fill it, then activates it, so Awake sees the values.</summary>
        static GameObject make( string name, Action<GameObject> setup, Transform parent = null )
        {
            // new GameObject starts active, so it is deactivated before any component is added.
            var go = new GameObject( name );
            go.SetActive( false );
            // The parent is set while the object is inactive. If the parent is also inactive, as
            // inside another make's setup, the child stays inactive in the hierarchy until the
            // outer object activates.
            if ( parent != null ) { go.transform.SetParent( parent ); }
            setup( go );
            // Activation comes after setup, so Awake runs only now, with the serialized values
            // already in place.
            go.SetActive( true );
            return go;
        }

        static void build_boot()
        {
            // The four managers share one object in the boot scene.
            make( "AppManager", go =>
            {
                go.AddComponent<AppManager>();
                go.AddComponent<MessageRelay>();
                go.AddComponent<DORNEMEXAudioMixerManager>();
                go.AddComponent<LeagueManager>();
            } );
            // The loader's field is given START, which is the next step of the scene chain.
            make( "Loader", go => SerializedFields.Set( go.AddComponent<LoadAfterAppManagerInits>(), "m_startUiScene", START ) );
            // The shadow presets are built in the boot scene, next to the managers.
            build_shadow_quality();
        }

        static void build_start()
        {
            // The start scene's loader is pointed at INTRO.
            make( "StartSceneLoader", go => SerializedFields.Set( go.AddComponent<StartSceneLoader>(), "m_sceneName", INTRO ) );
        }

        static void build_intro()
        {
            make( "Intro", go =>
            {
                var movie = go.AddComponent<PlayIntroMovie>();
                var ui_init = go.AddComponent<UIInit>();
                var loader = go.AddComponent<LoadUIScene>();
                // demo is read here, when the intro scene is built, and not when RegisterAll runs.
                SerializedFields.Set( loader, "m_sceneName", demo ? DEMO : UI );
                SerializedFields.Set( loader, "m_movie_play", movie );
                // The loader holds the movie and UI init components, which sit on the same object
                // as the loader itself.
                SerializedFields.Set( loader, "m_uiinit", ui_init );
            } );
        }

        static void build_movie_player()
        {
            make( "MoviePlayer", go =>
            {
                var renderer = go.AddComponent<PCMoviePlayerRenderer>();
                // The VideoPlayer is added to the same object and handed to the renderer's
                // m_video.
                SerializedFields.Set( renderer, "m_video", go.AddComponent<VideoPlayer>() );
            } );
        }

        static void build_demo()
        {
            make( "UI", go =>
            {
                go.AddComponent<UISceneWrangler>();
                go.AddComponent<UIW_UIWorld>();
                // Unlike build_ui, the world gets no build_world setup, and the state machine's
                // m_demo is set to true.
                SerializedFields.Set( go.AddComponent<MachUIStateMachine>(), "m_demo", true );
            } );
            // A LoadingListener is present in the demo scene.
            make( "LoadingListener", go => go.AddComponent<DORNEMEX.UI.IntroScreen.LoadingListener>() );
        }

        /// <summary>The demo's three races: a driver, an event and the AI strength the prompts name; and its exit.</summary>
        static void build_demo_screen( GameObject go )
        {
            // Each entry is a persona id, an event id and a speed rating. The array order decides
            // the order of the demo's info options and of its prompts.
            var options = new[] { ( "CUP_01", "CHARLOTTE_DAY", 90 ), ( "XFINITY_01", "DOVER_DOWNS_DAY", 95 ), ( "TRUCK_01", "TALLADEGA_DAY", 100 ) };
            var screen = go.GetComponent<DORNEMEX.UI.Screens.Common_Demo.Common_Demo>();
            // GameDataProvider.loaded is read when the prefab is built. List.Find returns null
            // when no event matches, so an unknown event id leaves eventInfo null.
            SerializedFields.Set( screen, "m_demo_info_options", Array.ConvertAll( options, o => new DORNEMEX.UI.Screens.Common_Demo.DemoInfo
            {
                persona = DORNEMEX.GameState.GameDataProvider.loaded.GetPersona( new PersonaId( o.Item1 ) ),
                eventInfo = DORNEMEX.GameState.GameDataProvider.loaded.eventList.Find( e => e.id == new EventId( o.Item2 ) ),
                speedRating = o.Item3,
            } ) );
            // One prompt per option, three in all, made under the screen.
            SerializedFields.Set( screen, "m_button_prompts", Array.ConvertAll( options, o => make( "Prompt", p => p.AddComponent<MUI_ButtonPrompt>(), go.transform ).GetComponent<MUI_ButtonPrompt>() ) );
            make( "ExitButton", b => label( b, "EXIT" ), go.transform );
        }

        static void build_ui()
        {
            make( "UI", go =>
            {
                go.AddComponent<UISceneWrangler>();
                // build_world runs right after the world component is added, while the UI object
                // is still inactive, so the world's Awake sees the hidden group and arrow.
                build_world( go.AddComponent<UIW_UIWorld>() );
                go.AddComponent<MachUIStateMachine>();
            } );
            make( "Trackers", go =>
            {
                var disabler = go.AddComponent<DORNEMEXTrackerDisabler>();
                // Both trackers are empty child objects, with nothing added in their setups.
                SerializedFields.Set( disabler, "m_fpsTracker", make( "FPSTracker", t => { }, go.transform ) );
                SerializedFields.Set( disabler, "m_memTracker", make( "MemTracker", t => { }, go.transform ) );
            } );
            // The shared fonts; the button prompts' images, a set per platform (PS4 and the rest),
            // in CONTROLLER_BUTTONS order; the car on show in the paint kit, which wears the paint.
            make( "FontProvider", go =>
            {
                var fonts = go.AddComponent<DORNEMEXFontProvider>();
                // Ten font fields. Each font is named after its field without the m_ prefix, so
                // m_light becomes light.
                foreach ( string f in new[] { "m_light", "m_light_small", "m_mononumber", "m_mononumber_large", "m_mononumber_small",
                    "m_mononumber_light", "m_mononumber_light_small", "m_regular", "m_regular_large", "m_regular_small" } )
                {
                    SerializedFields.Set( fonts, f, new Font { name = f.Substring( 2 ) } );
                }
                // Three colors, set as RGBA components from 0 to 1. Light grey is 0.75 in each
                // colour channel.
                SerializedFields.Set( fonts, "regular_white", new Color( 1f, 1f, 1f, 1f ) );
                SerializedFields.Set( fonts, "light_grey", new Color( 0.75f, 0.75f, 0.75f, 1f ) );
                SerializedFields.Set( fonts, "regular_black", new Color( 0f, 0f, 0f, 1f ) );
            } );
            make( "ButtonPromptImageLibrary", go =>
            {
                var library = go.AddComponent<DORNEMEXButtonPromptImageLibrary>();
                // Each library gets four sprites in the same face-button order, with names
                // prefixed per library.
                SerializedFields.Set( library, "m_xbone_image_lib", Array.ConvertAll( new[] { "A", "B", "X", "Y" }, n => new Sprite { name = "XBONE_" + n } ) );
                SerializedFields.Set( library, "m_ps4_image_lib", Array.ConvertAll( new[] { "CROSS", "CIRCLE", "SQUARE", "TRIANGLE" }, n => new Sprite { name = "PS4_" + n } ) );
            } );
            make( "PaintKitCar", go =>
            {
                // Two materials, body then glass, in that order on the renderer. The
                // TextureSwapper is added after the renderer is in place.
                go.AddComponent<Renderer>().sharedMaterials = new[] { new Material { name = "MAT_Body" }, new Material { name = "MAT_Glass" } };
                go.AddComponent<DORNEMEX.Utility.TextureSwapper>();
            } );
        }

        /// <summary>The display's user name: a text with the verified badge, which shows "[VERIFIED]", made beside it.</summary>
        static void verified_name( RollingSeasonPointsDisplay display )
        {
            // The name field must hold a DORNEMEXVerifiedAccountText; the cast throws otherwise.
            var name = (DORNEMEXVerifiedAccountText)SerializedFields.Get( display, "m_player_name" );
            // A Text is added to the name's own object and given a 32-point font.
            var text = name.gameObject.AddComponent<Text>();
            text.font = new Font { name = "regular" };
            text.fontSize = 32;
            ( (RectTransform)name.transform ).sizeDelta = new Vector2( 300f, 40f );
            // The badge prefab is read from the name component, given an Image and a label, and
            // then deactivated.
            var badge = (GameObject)SerializedFields.Get( name, "m_verified_icon_prefab" );
            badge.AddComponent<Image>();
            label( badge, "[VERIFIED]" );
            badge.SetActive( false );
        }

        /// <summary>The profile's speed points start faded out, and the arrow the intro points them out with hidden.</summary>
        static void build_world( UIW_UIWorld world )
        {
            // The group starts fully transparent and inactive.
            var group = (CanvasGroup)SerializedFields.Get( world, "m_profile_speed_points_group" );
            group.alpha = 0f;
            group.gameObject.SetActive( false );
            // The arrow gets its label and then starts inactive as well.
            var arrow = (GameObject)SerializedFields.Get( world, "m_profile_speed_points_arrow" );
            label( arrow, "^ SPEED POINTS" );
            arrow.SetActive( false );
        }

        /// <summary>Once the track scene is in, the loader hides the UI, stops the music and brings in the race camera.</summary>
        static void build_race_loader()
        {
            make( "RaceLoader", go =>
            {
                // The configurator is handed the loader on the same object through m_loader.
                var loader = go.AddComponent<AssetBundleAdditiveSceneLoader>();
                SerializedFields.Set( go.AddComponent<RaceLoaderConfigurator>(), "m_loader", loader );
                // The UnityEvent read from m_on_loaded gets three runtime listeners, one from each
                // of the three components added on this object.
                var on_loaded = (UnityEvent)SerializedFields.Get( loader, "m_on_loaded" );
                on_loaded.AddListener( go.AddComponent<UIDisabler>().DisableUI );
                on_loaded.AddListener( go.AddComponent<MusicStopper>().StopMusic );
                on_loaded.AddListener( go.AddComponent<LoadPhysCam>().LoadPhysCamToScene );
            } );
        }

        /// <summary>
        /// Bundle name shared by the pit-scene materials and war wagons that register_tracks
        /// registers.
        /// </summary>
        const string PITSCENE_BUNDLE = "pitscene.rab";

        /// <summary>The shadow presets for each shadow quality, and the one split screen uses; the boot scene keeps them for the app's life.</summary>
        static void build_shadow_quality()
        {
            make( "ShadowQuality", go =>
            {
                var presets = go.AddComponent<DORNEMEXShadowQualitySettings>();
                // Low, medium and high use 60, 100 and 150 as base distances, with 1, 2 and 4
                // cascades.
                SerializedFields.Set( presets, "m_low", shadow_profile( "Low", DORNEMEXQualitySettings.DORNEMEXShadowResolution.LOW, 60f, 1 ) );
                SerializedFields.Set( presets, "m_medium", shadow_profile( "Medium", DORNEMEXQualitySettings.DORNEMEXShadowResolution.MEDIUM, 100f, 2 ) );
                SerializedFields.Set( presets, "m_high", shadow_profile( "High", DORNEMEXQualitySettings.DORNEMEXShadowResolution.HIGH, 150f, 4 ) );
                // Split screen uses low resolution, a base distance of 50 and one cascade.
                SerializedFields.Set( presets, "m_splitscreen", shadow_profile( "SplitScreen", DORNEMEXQualitySettings.DORNEMEXShadowResolution.LOW, 50f, 1 ) );
            } );
        }

        /// <summary>A profile whose chase views see shadows to distance; the TV camera twice as far, the pit box camera half.</summary>
        static DORNEMEXQualitySettings shadow_profile( string name, DORNEMEXQualitySettings.DORNEMEXShadowResolution res, float distance, int cascades )
        {
            // Every settings object gets the same projection, resolution, near plane of 2, cascade
            // count and split values; only the distance varies.
            DORNEMEXQualitySettings.ShadowSettings settings( float d ) => new DORNEMEXQualitySettings.ShadowSettings
            {
                shadowProjection = ShadowProjection.StableFit, shadowResolution = res, shadowDistance = d, shadowNearPlane = 2f,
                shadowCascades = cascades, shadowCascade2Split = 0.25f, shadowCascade4Split = new Vector3( 0.1f, 0.25f, 0.5f ),
            };
            // CreateInstance builds a new ScriptableObject per profile, so the four presets are
            // separate objects.
            var profile = ScriptableObject.CreateInstance<DORNEMEXQualitySettings>();
            profile.name = "ShadowQuality_" + name;
            // Worked example for Medium with distance 100: default and near chase get 100, the TV
            // camera gets 200 and the pit box gets 50.
            profile.defaultShadowSettings = settings( distance );
            profile.nearChaseShadowSettings = settings( distance );
            profile.tvCamShadowSettings = settings( distance * 2f );
            profile.pitboxShadowSettings = settings( distance / 2f );
            return profile;
        }

        /// <summary>
        /// Each track's scene, in the bundle the game data names ("Tracks/" + its day assets' bundle):
        /// the race's message relayer and the pit box loader, whose bundle holds a war wagon for each
        /// make (three levels of detail, each drawn with the make's paint and logo materials).
        /// </summary>
        static void register_tracks()
        {
            // The asset names are built with "0" + n, giving 01, 02 and 03. For n of 2 that gives
            // MAT_WarWagon_Generic_02, MAT_WarWagon_Generic_Logo_02 and WarWagon_02.
            for ( int n = 1; n <= 3; ++n )
            {
                // These strings are declared inside the loop body, so each factory below captures
                // the names for its own n rather than the shared loop counter.
                string paint = "MAT_WarWagon_Generic_0" + n, logo = "MAT_WarWagon_Generic_Logo_0" + n, wagon = "WarWagon_0" + n;
                // Each asset is registered as a factory, so nothing is created until the bundle
                // asset is loaded.
                AssetBundle.RegisterAsset( PITSCENE_BUNDLE, paint, () => new Material() );
                AssetBundle.RegisterAsset( PITSCENE_BUNDLE, logo, () => new Material() );
                AssetBundle.RegisterAsset( PITSCENE_BUNDLE, wagon, () => make( wagon, go =>
                {
                    foreach ( string lod in new[] { "LOD0", "LOD1", "LOD2" } )
                    {
                        make( wagon + "_" + lod, l =>
                        {
                            // Each LOD's mesh carries the same name as its object, such as
                            // WarWagon_02_LOD1.
                            l.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = wagon + "_" + lod };
                            // Three new materials in the order paint, logo, tires. They carry the
                            // registered names, and the tire material's name is the same for every
                            // make.
                            l.AddComponent<MeshRenderer>().sharedMaterials = new[]
                            {
                                new Material { name = paint }, new Material { name = logo }, new Material { name = "MAT_WarWagon_Tires" },
                            };
                        }, go.transform );
                    }
                } ) );
            }
            // The track list is read and parsed immediately, at registration, with the game data's
            // serializer options.
            string json = Resources.Load<TextAsset>( "GameData/Tracks" ).text;
            foreach ( TrackInfo track in JsonSerializer.Deserialize<List<TrackInfo>>( json, GameDataProvider.OPTIONS ) )
            {
                // Each track's day scene name is tied to the bundle "Tracks/" plus the bundle
                // named in its day assets.
                string scene = track.dayAssets.sceneName;
                AssetBundle.Register( "Tracks/" + track.dayAssets.assetBundle, scene );
                // The scene builder makes a root named after the scene, with the relayer and the
                // pit box loader as its children.
                SceneManager.Register( scene, () => make( scene, go =>
                {
                    make( "RaceMessageRelayer", r => r.AddComponent<DORNEMEXRaceMessageRelayer>(), go.transform );
                    make( "PitboxLoader", p => p.AddComponent<PitboxLoader>(), go.transform );
                } ) );
            }
        }
    }
}
