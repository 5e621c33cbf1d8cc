/*
 * Runs whole races through RaceLauncher.RunRace, with the event, league and player count set on
 * the global options hub instead of through menus. One key stays held for the entire race, so the
 * player's car either drives flat out or brakes throughout. Checks read the one-line race summary
 * and the scene loads in Output, the RaceResultsHandler the hub holds afterwards, and the track
 * records. The track records are also checked after restart rebuilds the state from the save.
 */
using System.Collections;
using DORNEMEX;
using DORNEMEX.Game;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.UI.Screens.RaceLoader;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class RaceTests : Host
    {
        const string TITLE = "PRESS ACCEPT TO START";

        /// <summary>
        /// Set during race() once any frame has the track scene loaded without the title prompt,
        /// and never cleared; xUnit builds a new instance per test, so it starts false for each
        /// test.
        /// </summary>
        bool m_ui_hidden_in_race;

        /// <summary>
        /// Rebuilds the loop, the scenes and both state objects, so what follows comes from the
        /// save loaded at boot.
        /// </summary>
        void restart()
        {
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            GSProxy.playerState = new PlayerState();
            GSProxy.gameState = new GameState();
            BootToTitle();
        }

        static void set_race( string event_id, LeagueType league, int players = 1 )
        {
            DORNEMEXOptionsHub hub = DORNEMEXOptionsHub.GetGlobal();
            hub.SetEventInfo( EventListUtil.GetEventInfo( new EventId( event_id ) ) );
            hub.SetLeague( league );
            hub.SetNumberPlayers( players );
            hub.SetAIDrivers( null );
        }

        /// <summary>Runs the race from the UI with the key held down all through it.</summary>
        RaceResultsHandler race( KeyCode held, string track_scene )
        {
            bool done = false;
            // Wraps RunRace so that the frame loop can see when the launcher's coroutine has
            // ended.
            IEnumerator run()
            {
                yield return RaceLauncher.RunRace();
                done = true;
            }
            // The key goes down before the race starts and is released only after the race ends.
            UnityEngine.Input.KeyDown( held );
            MessageRelay.Instance.StartCoroutine( run() );
            Assert.True( PlayerLoop.RunUntil( () =>
            {
                m_ui_hidden_in_race |= SceneManager.GetSceneByName( track_scene ).isLoaded && !PlayerLoop.Screen().Contains( TITLE );
                return done;
            } ) );
            UnityEngine.Input.KeyUp( held );
            // Two more frames run before the hub's results handler is read.
            PlayerLoop.RunFrames( 2 );
            return DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler();
        }

        [Fact]
        public void A_race_loads_the_events_track_runs_on_the_players_pedals_and_saves_the_track_record()
        {
            BootToTitle();
            // 4% of a 400-mile race is 16 miles; at 0.875 mile a lap that is 18.3 laps, logged
            // below as 18 laps.
            GSProxy.gameState.GetTrackSettingsData().raceLength = TrackSettingsConfig.RaceLengthType.PERCENT_4;
            set_race( "IOWA_DAY", LeagueType.CUP );
            RaceResultsHandler throttle = race( KeyCode.LeftControl, "Iowa_Trk" );

            // 4% of a 400-mile race on Iowa's 0.875-mile track; the player and the other five Cup drivers.
            Assert.Contains( Output, l => l.StartsWith( "[race] IOWA_DAY: 18 laps, 6 cars, CUP AI Medium" ) );
            Assert.Contains( "[scene] loaded Iowa_Trk (additive)", Output );
            Assert.Contains( "[scene] unloaded Iowa_Trk", Output );
            Assert.Contains( "[scene] unloaded " + RaceLauncher.RACE_LOADER_SCENE, Output );
            Assert.True( m_ui_hidden_in_race );
            Assert.Contains( TITLE, PlayerLoop.Screen() );
            Assert.Equal( new EventId( "IOWA_DAY" ), throttle.EventId );
            Assert.Equal( 1, throttle.GetPlayerResult().GetRacesIncrease() );
            // The rating gain is six minus the place: a win adds 5, and sixth place adds 0.
            Assert.Equal( 6 - throttle.GetPlace( 0 ), throttle.GetPlayerResult().GetRatingIncrease() );
            int rating = throttle.GetPlayerResult().TrackRating;
            // Flat out at 200 mph, each lap of 0.875 miles takes 15.75 s.
            Assert.Equal( 15.75f, GSProxy.playerState.GetTrackRecord( LeagueType.CUP, new TrackId( "Iowa" ), TrackRecordIDs.RACE ).fastest_lap, 3 );

            // After the restart, the record comes back from the save with the same race count and
            // rating.
            restart();
            TrackRecord record = GSProxy.playerState.GetTrackRecord( LeagueType.CUP, new TrackId( "Iowa" ), TrackRecordIDs.RACE );
            Assert.Equal( 1, record.races );
            Assert.Equal( rating, record.rating );

            set_race( "IOWA_DAY", LeagueType.CUP );
            // Holding the brake all race finishes behind the flat-out run.
            RaceResultsHandler brake = race( KeyCode.LeftAlt, "Iowa_Trk" );
            Assert.True( brake.GetPlace( 0 ) > throttle.GetPlace( 0 ) );
            // The record object read before this race now counts 2 races, so the race updated that
            // object in place. The fastest lap stays at the flat-out time.
            Assert.Equal( 2, record.races );
            Assert.Equal( 15.75f, record.fastest_lap, 3 );
        }

        [Fact]
        public void The_race_runs_with_the_players_settings_and_two_players_split_the_screen()
        {
            BootToTitle();
            GSProxy.playerState.GetSettingsData().damage = DamageSettings.LIGHT_DAMAGE;
            GSProxy.playerState.GetSettingsData().experience = Experience.EXPERT;
            TrackSettings.Data settings = GSProxy.gameState.GetTrackSettingsData();
            settings.flag = TrackSettingsConfig.FlagSettingsType.BLACK_FLAGS;
            settings.enableStages = TrackSettingsConfig.EnableStagesType.DISABLED;
            GSProxy.gameState.GetGameStatePolicy().pqrSetting = PQRSetting.PRACTICE_QUICK_QUALIFY;
            // Two players make seven cars: the six of a one-player race plus the second player.
            set_race( "IOWA_DAY", LeagueType.CUP, 2 );
            RaceResultsHandler results = race( KeyCode.LeftControl, "Iowa_Trk" );

            // Every setting made above shows in the summary, along with SPLIT for two players.
            Assert.Contains( "[race] IOWA_DAY: 32 laps, 7 cars, CUP AI Hard, DMG_NORMAL, FLAGS_BLACK_ONLY, WEAR_1X, 0 stages, "
                + "practice on, QT_CLASSIC_2002_STYLE, SPLIT", Output );
            // Player 1 has no controller, so their car crawls in last: 37 - 7 points.
            Assert.Equal( 7, results.GetPlace( 1 ) );
            Assert.Equal( 30, results.GetPoints( 1 ) );
        }

        [Fact]
        public void A_challenge_replaces_the_race_settings_and_races_its_challenger()
        {
            BootToTitle();
            DORNEMEXScenario challenge = GSProxy.gameState.GetGameDataProvider().scenarioList[1];
            // The challenge is made current before the race, so its settings are in force when the
            // race launches.
            GSProxy.gameState.GetScenarioManager().SetCurrentScenario( challenge );
            // Full length is requested, yet the summary below shows the challenge's own laps and
            // settings.
            GSProxy.gameState.GetTrackSettingsData().raceLength = TrackSettingsConfig.RaceLengthType.PERCENT_100;
            set_race( "ELDORA_DAY", LeagueType.CUP );
            RaceResultsHandler results = race( KeyCode.LeftAlt, "Eldora_Trk" );

            // The other Cup drivers and the truck series' challenger.
            Assert.Contains( "[race] ELDORA_DAY: 20 laps, 7 cars, CUP AI Medium, DMG_OFF, FLAGS_NONE, WEAR_1X, 0 stages, "
                + "practice off, QT_DISABLED, SINGLE, challenge by TRUCK_01", Output );
            // The challenger races as a car with no player index, i.e. a negative one.
            Assert.Contains( results.GetFinishOrder(), f => f.player < 0 && f.driver == new PersonaId( "TRUCK_01" ) );
        }
    }
}
