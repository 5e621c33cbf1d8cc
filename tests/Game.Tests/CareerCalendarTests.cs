/*
 * Drives a truck-series career from start to finish using key presses, and checks both the
 * rendered screen text and the CareerProgress object installed in GSProxy.gameState. open_calendar
 * signs the player and takes the preselected incentive contract. continue_career walks from the
 * title screen to CONTINUE CAREER, and both tests use it after a restart. The first test races the
 * player's days and lets the other days be simulated until the career reaches POST_SEASON. It then
 * restarts and signs a new truck team for season 2. The second test keeps a guest-drive offer for
 * later, restarts, and races it. Both restarts check that the career state and money read back
 * unchanged.
 */
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using UnityEngine;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class CareerCalendarTests : Host
    {
        /// <summary>A career signed with the truck series' Harbor team, its season not begun, the calendar opened from the main menu and its easy incentive contract taken.</summary>
        CareerProgress open_calendar()
        {
            BootToTitle();
            var career = new CareerProgress();
            // Single throws unless exactly one league has the TRUCK type, and Last() takes the
            // final team in the loaded data, which this career treats as Harbor.
            LeagueInfo trucks = GSProxy.gameState.GetGameDataProvider().leagues.Single( l => l.leagueType == LeagueType.TRUCK );
            TeamDisplay harbor = trucks.teams.Last();
            // The driver at memberIds[0] gives up the seat, and the car appearance id is that
            // member's id with "_A" appended. The first test later looks up this same member to
            // check that they are absent from the standings.
            career.JoinTeam( harbor, harbor.memberIds[0], new CarAppearanceId( harbor.memberIds[0].value + "_A" ) );
            career.StartSeason();
            // The career is installed before continuing so that the CONTINUE CAREER menus act on
            // this object.
            GSProxy.gameState.career = career;
            continue_career();
            UntilStill( "NEXT RACE" );
            // Escape from NEXT RACE leads to the incentive explanation. The first Return turns to
            // its CHOOSE A CONTRACT page and the second closes it. The selection then shows
            // CHALLENGING among the three contracts, and the third Return takes the preselected
            // EASY one.
            Press( KeyCode.Escape );
            UntilStill( "INCENTIVE CONTRACTS" );
            Press( KeyCode.Return );
            Press( KeyCode.Return );
            UntilStill( "CHALLENGING" );
            Press( KeyCode.Return );
            UntilStill( "Race" );
            return career;
        }

        /// <summary>From the title: CAREER, then CONTINUE CAREER.</summary>
        void continue_career()
        {
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            // The main menu opens on QUICK RACE, and CAREER sits three entries below it.
            for ( int i = 0; i < 3; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "CONTINUE CAREER" );
            Press( KeyCode.Return );
        }

        [Fact]
        public void The_calendar_races_the_players_days_simulates_the_others_and_ends_the_season()
        {
            CareerProgress career = open_calendar();
            // The season opens on a Friday, and the EASY contract starts at 0 of its 3 races with
            // its single TOP 6 goal not yet met.
            Assert.Contains( "FRI\n[Weekday_Today]", PlayerLoop.Screen() );
            Assert.Contains( "EASY: TOP 6 Finish 0/1 (0 OF 3 RACES)", PlayerLoop.Screen() );

            // LeftControl is held from here through the first race and the whole season loop
            // below, and is released only once POST_SEASON is reached.
            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            // The race is confirmed from the "[race]" line written to Output rather than from the
            // screen, and the RunUntil result is asserted so that a race that never starts fails
            // here.
            Assert.True( PlayerLoop.RunUntil( () => Output.Exists( l => l.StartsWith( "[race] ELDORA_DAY" ) ) ) );
            UntilStill( "YOU" );
            // One finished event moves the truck season's current index from 0 to 1.
            Assert.Equal( 1, career.GetSeasonProgressByLeague( LeagueType.TRUCK ).GetCurrentEventIdx() );
            Assert.True( career.GetCareerPlayerState().GetFans() > 0 );
            // Flat out the player wins: no car ahead, and the gap to the second at the line.
            ICareerPlayerState player = career.GetCareerPlayerState();
            Assert.Equal( -1f, player.GetRecentPosUpRaceTimeDelta() );
            // GetGapBehind(0) is the first-place car's gap to second, so it equals the player's
            // down-delta only because the player won.
            Assert.Equal( DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler().GetGapBehind( 0 ), player.GetRecentPosDownRaceTimeDelta() );
            Assert.True( player.GetRecentPosDownRaceTimeDelta() > 0f );
            // A close-win post whose margin every win's gap is within shows on the calendar, once no earlier post takes its turn.
            TweetList tweets = TweetManager.Instance.tweetList;
            ( (TweetInfo)Enumerable.Range( 0, tweets.Count ).Select( i => tweets[i] ).Single( t => t.id == 24 ) ).closeWinFactor = 1000f;

            // The standings hold the drivers who race, not the one whose seat the player took.
            Press( KeyCode.Return );
            UntilStill( "POINTS STANDINGS" );
            LeagueInfo trucks = GSProxy.gameState.GetGameDataProvider().leagues.Single( l => l.leagueType == LeagueType.TRUCK );
            // The persona is looked up by the same memberIds[0] that was replaced at signing.
            Persona taken = GameDataProvider.loaded.GetPersona( trucks.teams.Last().memberIds[0] );
            Assert.DoesNotContain( taken.driverName, PlayerLoop.Screen() );
            Assert.All( trucks.personas.Where( p => p != taken ), p => Assert.Contains( p.driverName, PlayerLoop.Screen() ) );

            // Every day on: the player's races, the days simulated, popups and screens, to the season's end.
            for ( int i = 0; i < 1000 && career.GetCurrentState() != CareerProgressState.POST_SEASON; ++i )
            {
                // The loop ends at POST_SEASON or after 1000 presses. The PLAYOFF GRID screen is
                // left with Escape, and every other screen is advanced with Return.
                Press( PlayerLoop.Screen().Contains( "PLAYOFF GRID" ) ? KeyCode.Escape : KeyCode.Return );
            }
            UInput.KeyUp( KeyCode.LeftControl );
            Assert.Equal( CareerProgressState.POST_SEASON, career.GetCurrentState() );
            Assert.All( new[] { LeagueType.CUP, LeagueType.XFINITY, LeagueType.TRUCK }, l => Assert.True( career.GetSeasonProgressByLeague( l ).IsSeasonFinished() ) );
            Assert.Contains( Output, l => l.StartsWith( "[race] NORTH_CAROLINA_DAY" ) );
            Assert.DoesNotContain( Output, l => l.StartsWith( "[race] NEW_HAMPSHIRE_DAY" ) );
            Assert.Contains( Output, l => l.Contains( "Held me off" ) );
            // At POST_SEASON the count already reads 2, while the screen still reports season 1 as
            // finished.
            Assert.Equal( 2, career.GetCurrentSeasonCount() );
            // The incentive contract counted race by race, ended with its popup, and a new one came with the next race.
            int complete = Output.FindIndex( l => l.Contains( "INCENTIVE CONTRACT COMPLETE" ) );
            Assert.Contains( Output.Take( complete ), l => l.Contains( "(2 OF 3 RACES)" ) );
            Assert.Contains( Output.Skip( complete ), l => l.Contains( "(0 OF 3 RACES)" ) );
            UntilStill( "SEASON 1 FINISHED" );
            Press( KeyCode.Return );
            UntilStill( "SIGNED WITH Harbor Motorsports" );
            // The money is recorded here and compared after the restart to prove it was kept.
            int money = career.GetCareerPlayerState().GetMoney();
            Assert.True( money > 0 );

            // Resetting the loop, re-registering the scenes and booting again stand in for a fresh
            // start. From here the career is read from GSProxy.gameState, not from the local
            // variable.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            Assert.Equal( CareerProgressState.POST_SEASON, GSProxy.gameState.career.GetCurrentState() );
            Assert.Equal( money, GSProxy.gameState.career.GetCareerPlayerState().GetMoney() );

            // Continued, the finished season goes to the contracts; another truck team leads into season 2, whose news reads last season's team.
            UntilStill( "PRESS ACCEPT TO START" );
            continue_career();
            UntilStill( "Finished" );
            Press( KeyCode.Escape );
            UntilStill( "AVAILABLE CONTRACTS" );
            // Down moves from the open series to the signed truck entry. Return raises SIGN
            // DIFFERENT CONTRACT, and accepting that opens the team list.
            Press( KeyCode.DownArrow );
            Press( KeyCode.Return );
            UntilStill( "SIGN DIFFERENT CONTRACT" );
            Press( KeyCode.Return );
            UntilStill( "RIDGELINE RACING" );
            Press( KeyCode.Return );
            UntilStill( "CONFIRM SEASON 2 TRUCK SERIES CONTRACT" );
            Press( KeyCode.Return );
            UntilStill( "SELECT AN INCENTIVE CONTRACT" );
            // TRUCK_RIDGE is the team id behind the RIDGELINE RACING entry chosen above.
            Assert.Equal( "TRUCK_RIDGE", GSProxy.gameState.career.GetCareerPlayerState().GetJoinedTeamByLeague( LeagueType.TRUCK ).id.value );
            Press( KeyCode.Return );
            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            // Up to ten Returns are allowed to reach the season-2 news post, and the assert after
            // the loop fails if it never showed.
            for ( int i = 0; i < 10 && !PlayerLoop.Screen().Contains( "New season, new team." ); ++i ) { Press( KeyCode.Return ); }
            Assert.Contains( "New season, new team.", PlayerLoop.Screen() );
        }

        [Fact]
        public void A_guest_drive_kept_for_later_is_raced_after_a_restart_and_pays_out_by_its_goal()
        {
            CareerProgress career = open_calendar();
            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            UntilStill( "YOU" );
            UInput.KeyUp( KeyCode.LeftControl );
            // After the first race, up to twenty Returns pass the results and popups until an
            // offer appears. Escape on it picks Race Later, which leaves the offer active.
            for ( int i = 0; i < 20 && !PlayerLoop.Screen().Contains( "OFFER RECEIVED" ); ++i ) { Press( KeyCode.Return ); }
            UntilStill( "Race Later" );
            Press( KeyCode.Escape );
            Assert.NotNull( career.GetCareerPlayerState().GetActiveHotSeat() );
            // The money before the guest drive, as the base for the payout check.
            int money = career.GetCareerPlayerState().GetMoney();

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            UntilStill( "PRESS ACCEPT TO START" );
            continue_career();
            UntilStill( "NEXT RACE" );
            Press( KeyCode.Escape );
            // After the restart, Escape from NEXT RACE reaches the kept offer.
            UntilStill( "GUEST DRIVE" );
            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            // The kept drive is raced on the Iowa day, as confirmed by its "[race]" line.
            Assert.True( PlayerLoop.RunUntil( () => Output.Exists( l => l.StartsWith( "[race] IOWA_DAY" ) ) ) );
            UntilStill( "YOU" );
            UInput.KeyUp( KeyCode.LeftControl );
            for ( int i = 0; i < 10 && !PlayerLoop.Screen().Contains( "Payout: $80,000" ); ++i ) { Press( KeyCode.Return ); }
            Assert.Contains( "Payout: $80,000", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            ICareerPlayerState player = GSProxy.gameState.career.GetCareerPlayerState();
            Assert.Null( player.GetActiveHotSeat() );
            // The check allows more than the 80,000 payout on top of the earlier money.
            Assert.True( player.GetMoney() >= money + 80000 );
        }
    }
}
