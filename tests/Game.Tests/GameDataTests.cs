/*
 * Checks that league, event, track, team, persona and car appearance data are available after
 * boot, and that the player's driver choice and track records survive a save and a second boot.
 * restart rebuilds the loop, scenes and both state objects but keeps the Host's data folder. The
 * second boot therefore reads the save the first one wrote. The other test writes a bare save with
 * empty player and game state before booting, so the defaults show through.
 */
using System.Linq;
using D2DConvertedDataWarehouse;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.Platform.PC;
using DORNEMEX.Utility.MemCard;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameDataTests : Host
    {
        void restart()
        {
            // Application.persistentDataPath is not touched here, so the save written earlier in
            // the test is still found by the next boot.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            GSProxy.playerState = new PlayerState();
            GSProxy.gameState = new GameState();
            BootToUI();
        }

        [Fact]
        public void Game_data_comes_from_the_resources_and_the_players_choices_are_kept_after_a_restart()
        {
            BootToUI();
            ILeagueManager leagues = LeagueManager.Instance;
            // Short names come back in CUP, XFINITY, TRUCK order.
            Assert.Equal( new[] { "CUP", "XFINITY", "TRUCK" }, new[] { LeagueType.CUP, LeagueType.XFINITY, LeagueType.TRUCK }.Select( l => leagues.GetLeagueInfo( l ).shortName ) );
            GameDataProvider data = GSProxy.gameState.GetGameDataProvider();
            // Every listed event's track id must resolve in the track lookup.
            Assert.All( data.eventList, e => Assert.NotNull( TrackDataLookup.Get( e.track.id ) ) );
            Assert.Equal( "Iowa", EventListUtil.GetEventInfo( new EventId( "IOWA_NIGHT" ) ).track.trackName );

            ISeasonInfo season = data.leagues.Single( l => l.leagueType == LeagueType.TRUCK ).season;
            Assert.True( season.hasChase );
            Assert.Equal( "Eldora", season.seasonEventList[0].eventInfo.track.trackName );
            // The bracket of the season's last event allows 2 chase drivers.
            Assert.Equal( 2, season.seasonBracketList[season.seasonEventList.Last().seasonBracketIdx].numChaseDrivers );
            TeamDisplay team = data.leagues[0].teams.Last();
            Assert.Equal( LeagueType.CUP, team.league );
            // The resolved members match memberIds one for one, in the same order.
            Assert.Equal( team.memberIds, team.members.Select( m => m.id ) );
            IPersona driver = leagues.GetPersonaFromAnyLeagueByPersonaId( new PersonaId( "TRUCK_03" ) );
            Assert.Equal( "Oz Orwell", driver.driverName );
            var schemes = CarAppearanceManager.GetCarAppearancesForPersona( driver.id );
            Assert.Equal( 2, schemes.Count );
            Assert.Equal( DORNEMEX.CarManager.CarModel.TOYOTA, CarAppearanceManager.GetCarAppearance( schemes[1] ).model );

            Assert.Equal( new PersonaId( "CUP_01" ), GSProxy.gameState.GetSelectedDrivers()[1].base_persona_id );
            // Slot 0 takes the TRUCK_03 persona with its second scheme, and its track record is
            // given 3 races; both are checked after the restart.
            GSProxy.gameState.GetSelectedDrivers().Set( 0, driver.id, schemes[1] );
            GSProxy.playerState.GetTrackRecord( LeagueType.TRUCK, new TrackId( "Eldora" ), TrackRecordIDs.RACE ).races = 3;
            MessageRelay.Instance.StartCoroutine( MemCardSystem.Save() );
            // Three frames let the save coroutine run before restart throws the state away.
            PlayerLoop.RunFrames( 3 );

            restart();
            Assert.Equal( schemes[1], GSProxy.gameState.GetSelectedDrivers()[0].appearance_id );
            // The count written under RACE reads back under record id 0.
            Assert.Equal( 3, GSProxy.playerState.GetTrackRecord( LeagueType.TRUCK, new TrackId( "Eldora" ), 0 ).races );
            // Records are kept per league, so CUP at the same track is still 0.
            Assert.Equal( 0, GSProxy.playerState.GetTrackRecord( LeagueType.CUP, new TrackId( "Eldora" ), 0 ).races );
        }

        [Fact]
        public void A_save_from_before_the_game_data_loads_with_no_records_and_the_first_driver()
        {
            // The save enumerator is drained here so the file exists before boot reads it.
            var write = new PCMemCardTransport().Save( 0, "{\"version\":1,\"playerState\":{},\"gameState\":{}}" );
            while ( write.MoveNext() ) { }
            BootToUI();
            // The empty player state loads with no viewed tweets, and driver slot 0 defaults to
            // CUP_01 with appearance CUP_01_A.
            Assert.Empty( GSProxy.playerState.GetViewedTweets() );
            ISelectedDriverInfo player = GSProxy.gameState.GetSelectedDrivers()[0];
            Assert.Equal( new PersonaId( "CUP_01" ), player.base_persona_id );
            Assert.Equal( new CarAppearanceId( "CUP_01_A" ), player.appearance_id );
        }
    }
}
