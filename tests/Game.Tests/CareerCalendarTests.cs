using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using UnityEngine;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class CareerCalendarTests : Host
    {
        /// <summary>A career signed with the truck series' Harbor team, its season not begun, and the calendar opened from the main menu.</summary>
        CareerProgress open_calendar()
        {
            BootToTitle();
            var career = new CareerProgress();
            LeagueInfo trucks = GSProxy.gameState.GetGameDataProvider().leagues.Single( l => l.leagueType == LeagueType.TRUCK );
            TeamDisplay harbor = trucks.teams.Last();
            career.JoinTeam( harbor, harbor.memberIds[0], new CarAppearanceId( harbor.memberIds[0].value + "_A" ) );
            career.StartSeason();
            GSProxy.gameState.career = career;
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            for ( int i = 0; i < 3; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "CONTINUE CAREER" );
            Press( KeyCode.Return );
            UntilStill( "NEXT RACE" );
            Press( KeyCode.Escape );
            return career;
        }

        [Fact]
        public void The_calendar_races_the_players_days_simulates_the_others_and_ends_the_season()
        {
            CareerProgress career = open_calendar();
            UntilStill( "INCENTIVE CONTRACTS" );
            Press( KeyCode.Return );
            Press( KeyCode.Return );
            UntilStill( "CHALLENGING" );
            Press( KeyCode.Return );
            UntilStill( "Race" );
            Assert.Contains( "FRI\n[Weekday_Today]", PlayerLoop.Screen() );
            Assert.Contains( "EASY: TOP 6 Finish 0/1 (0 OF 3 RACES)", PlayerLoop.Screen() );

            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => Output.Exists( l => l.StartsWith( "[race] ELDORA_DAY" ) ) ) );
            UntilStill( "YOU" );
            Assert.Equal( 1, career.GetSeasonProgressByLeague( LeagueType.TRUCK ).GetCurrentEventIdx() );
            Assert.True( career.GetCareerPlayerState().GetFans() > 0 );

            // Every day on: the player's races, the days simulated, popups and screens, to the season's end.
            for ( int i = 0; i < 1000 && career.GetCurrentState() != CareerProgressState.POST_SEASON; ++i )
            {
                Press( PlayerLoop.Screen().Contains( "PLAYOFF GRID" ) ? KeyCode.Escape : KeyCode.Return );
            }
            UInput.KeyUp( KeyCode.LeftControl );
            Assert.Equal( CareerProgressState.POST_SEASON, career.GetCurrentState() );
            Assert.All( new[] { LeagueType.CUP, LeagueType.XFINITY, LeagueType.TRUCK }, l => Assert.True( career.GetSeasonProgressByLeague( l ).IsSeasonFinished() ) );
            Assert.Contains( Output, l => l.StartsWith( "[race] NORTH_CAROLINA_DAY" ) );
            Assert.DoesNotContain( Output, l => l.StartsWith( "[race] NEW_HAMPSHIRE_DAY" ) );
            Assert.Equal( 2, career.GetCurrentSeasonCount() );
            UntilStill( "SEASON 1 FINISHED" );
            Press( KeyCode.Return );
            UntilStill( "SIGNED WITH Harbor Motorsports" );
            int money = career.GetCareerPlayerState().GetMoney();
            Assert.True( money > 0 );

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            Assert.Equal( CareerProgressState.POST_SEASON, GSProxy.gameState.career.GetCurrentState() );
            Assert.Equal( money, GSProxy.gameState.career.GetCareerPlayerState().GetMoney() );
        }
    }
}
