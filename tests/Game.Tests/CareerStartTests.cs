/*
 * Tests starting and resuming a career: the continue and reset menu, the series list for a new
 * career, the seat and contract screens, the available-contracts list, and the full path from the
 * main menu. That full path signs the player and, after a restart, offers to continue. career()
 * installs a fresh CareerProgress whose playerState.ranks are set per series. The series lists
 * shown here follow from those ranks. Screens open over the main menu through a coroutine, and
 * m_done turns true once DoScreen finishes.
 */
using System.Linq;
using System.Collections;
using System.IO;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Career_ContinueMenu;
using DORNEMEX.UI.Screens.Career_ContractConfirmation;
using DORNEMEX.UI.Screens.Career_ContractSelection;
using DORNEMEX.UI.Screens.Common_MachLeagueSelection;
using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CareerStartTests : Host
    {
        bool m_done;

        /// <summary>The main menu, then a new career whose ranks in CUP, XFINITY and TRUCK are given.</summary>
        CareerProgress career( int cup, int xfinity, int truck )
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            var career = new CareerProgress();
            // Index 0 is CUP, 1 is LeagueType.XFINITY and 2 is TRUCK. In the series lists below, a
            // rank of 0 leaves that series disabled.
            career.playerState.ranks = new System.Collections.Generic.List<int> { cup, xfinity, truck };
            GSProxy.gameState.career = career;
            return career;
        }

        /// <summary>Opens the screen over the main menu as the program does; m_done once it has gone.</summary>
        void open( IScreenHandler handler, string text )
        {
            m_done = false;
            MessageRelay.Instance.StartCoroutine( run( handler ) );
            UntilStill( text );
        }

        IEnumerator run( IScreenHandler handler )
        {
            yield return MachUIWindowManager.DoScreen( handler );
            m_done = true;
        }

        [Fact]
        public void Continue_goes_on_and_reset_asks_first_then_clears_the_career_once()
        {
            career( 0, 0, 2 );
            string save = Path.Combine( DataDir, "SaveData", "savedata.dat" );
            // The save file's bytes are captured so the checks can prove that backing out of the
            // reset writes nothing.
            byte[] before = File.ReadAllBytes( save );
            var handler = new Career_ContinueMenuHandler();
            open( handler, "CONTINUE CAREER" );
            Assert.Contains( "CONTINUE CAREER\n[Selected]\nRESET CAREER\n[Unselected]", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            // Continue closes with next_state true and keeps the career.
            Assert.True( PlayerLoop.RunUntil( () => m_done ) && handler.GetReturnValue().next_state && GSProxy.gameState.career != null );
            handler = new Career_ContinueMenuHandler();
            open( handler, "CONTINUE CAREER" );
            Press( KeyCode.DownArrow );
            Press( KeyCode.Return );
            UntilStill( "Would you like to reset your career" );
            // Escape at the question returns to the menu with RESET CAREER still selected. The
            // screen stays open, the career stays, and the save file is unchanged.
            Press( KeyCode.Escape );
            Assert.Contains( "RESET CAREER\n[Selected]\n[TransitionOn]\n[music]", PlayerLoop.Screen() );
            Assert.False( m_done || GSProxy.gameState.career == null || !File.ReadAllBytes( save ).SequenceEqual( before ) );
            Press( KeyCode.Return );
            UntilStill( "Would you like to reset your career" );
            Press( KeyCode.Return );
            // Confirming closes the menu with next_state true and removes the career.
            Assert.True( PlayerLoop.RunUntil( () => m_done ) && handler.GetReturnValue().next_state && GSProxy.gameState.career == null );
            // The reset's one save: written then, and not again once the menu has gone.
            Assert.False( File.ReadAllBytes( save ).SequenceEqual( before ) );
            // The save is deleted and 60 frames run. The file not coming back shows that nothing
            // wrote it again once the menu had gone.
            File.Delete( save );
            PlayerLoop.RunFrames( 60 );
            Assert.False( File.Exists( save ) );
        }

        [Fact]
        public void A_new_careers_series_list_the_interested_teams_first_and_the_rest_disabled_last()
        {
            // With ranks 0, 4 and 2, the series of rank 4 lists 2 interested teams and comes
            // first, TRUCK lists 1, and CUP is disabled at the end.
            career( 0, 4, 2 );
            var handler = new Career_TeamLeagueSelectionHandler();
            open( handler, "SELECT SERIES" );
            Assert.Contains( "2 TEAMS INTERESTED\n[Selected]\n1 TEAMS INTERESTED\n[Unselected]\n(NOT AVAILABLE)\n[Disabled]", PlayerLoop.Screen() );
            // Two Downs from the first entry stop on TRUCK, because the disabled entry cannot take
            // the selection.
            Press( KeyCode.DownArrow );
            Press( KeyCode.DownArrow );
            Assert.Contains( "1 TEAMS INTERESTED\n[Selected]", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
            Assert.Equal( Common_MachLeagueSelectionReturnValue.TRUCK, handler.GetReturnValue().selection );
        }

        [Fact]
        public void Contract_selection_cycles_the_seats_offers_the_custom_car_for_full_teams_and_returns_team_and_car()
        {
            career( 0, 0, 4 );
            // TRUCK is made current so that the selection lists truck seats.
            MessageRelay.Instance.StartCoroutine( LeagueManager.Instance.SetCurrentLeague( LeagueType.TRUCK ) );
            var handler = new Career_ContractSelectionHandler( new TeamJoinParams() );
            // An empty TeamJoinParams opens on the first seat, #43 of Ridgeline Racing.
            open( handler, "#43 CAR\nRIDGELINE RACING" );
            Assert.Contains( "SEASON 1\n$0\n0 FANS\n#43 CAR", PlayerLoop.Screen() );
            Assert.Contains( "$60,000 Per Race\nUSE CUSTOM CAR", PlayerLoop.Screen() );
            // Right steps through every seat in order, including Harbor's custom seat, and wraps
            // from the last seat back to #43.
            string[] seats = { "#46 CAR\nRIDGELINE", "#49 CAR", "#52 CAR", "#55 CAR\nHARBOR MOTORSPORTS", "#58 CAR", "CUSTOM\nHARBOR MOTORSPORTS", "#43 CAR" };
            foreach ( string seat in seats )
            {
                Press( KeyCode.RightArrow );
                Assert.Contains( seat, PlayerLoop.Screen() );
            }
            // Left from #43 returns to Harbor's custom seat. That seat offers no custom-car swap,
            // so Tab raises no question there.
            Press( KeyCode.LeftArrow );
            Assert.DoesNotContain( "USE CUSTOM CAR", PlayerLoop.Screen() );
            Press( KeyCode.Tab );
            Assert.DoesNotContain( "Would you like", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
            Career_ContractSelectionReturn ret = handler.GetReturnValue();
            // Only a FORWARD return carries the team. Any other return yields null, which fails
            // the check.
            Assert.Equal( "Harbor Motorsports", ret.selection == Career_ContractSelectionReturn.ReturnValue.FORWARD ? ret.selectedTeam.teamName : null );
            Assert.Equal( CustomPlayerPersona.CUSTOM_PERSONA_ID, ret.selectedTeamJoinParams.driver_to_replace );
            Assert.Equal( CarAppearanceId.CAREER_ID, ret.selectedCarAppearance );

            // A seat chosen before opens first; the custom car takes a full team's seat.
            handler = new Career_ContractSelectionHandler( new TeamJoinParams( new PersonaId( "TRUCK_02" ), new TeamId( "TRUCK_RIDGE" ), 0 ) );
            open( handler, "#46 CAR\nRIDGELINE RACING" );
            Press( KeyCode.Tab );
            UntilStill( "Would you like to replace the #46 car with your custom car?" );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
            ret = handler.GetReturnValue();
            // The join params come back unchanged, and the career car takes that seat's place.
            Assert.Equal( new TeamJoinParams( new PersonaId( "TRUCK_02" ), new TeamId( "TRUCK_RIDGE" ), 0 ), ret.selectedTeamJoinParams );
            Assert.Equal( CarAppearanceId.CAREER_ID, ret.selectedCarAppearance );
        }

        [Fact]
        public void Contract_confirmation_shows_the_season_series_payout_and_a_headshot_per_member()
        {
            // seasonCount 2 is shown as Season 2 in both the title and the body.
            career( 0, 0, 2 ).seasonCount = 2;
            TeamDisplay harbor = GSProxy.gameState.GetCareerProgress().GetAvailableTeams( LeagueType.TRUCK )[0];
            var handler = new Career_ContractConfirmationHandler( harbor, CustomPlayerPersona.CUSTOM_PERSONA_ID );
            open( handler, "CONFIRM SEASON 2 TRUCK SERIES CONTRACT" );
            // One [HEADSHOT] is shown per team member, two in this case.
            Assert.Contains( "CONTRACT\nA small team with a seat open for a new driver.\n$40,000 Per Race\nSeason 2\n**---\nYOUR RANK **---\n"
                + "[HEADSHOT]\n[HEADSHOT]\n[music]", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) && handler.GetReturnValue().accept );
        }

        [Fact]
        public void Available_contracts_list_signed_and_open_series_and_a_signed_one_asks_first()
        {
            CareerProgress progress = career( 0, 4, 2 );
            // The player signs with Harbor in TRUCK before the list opens.
            TeamDisplay harbor = progress.GetAvailableTeams( LeagueType.TRUCK )[0];
            progress.JoinTeam( harbor, CustomPlayerPersona.CUSTOM_PERSONA_ID, CarAppearanceId.CAREER_ID );
            var handler = new Career_ContractLeagueSelectionHandler();
            open( handler, "AVAILABLE CONTRACTS" );
            // The series of rank 4 has teams to offer, TRUCK shows the signed team, and CUP, with
            // rank 0, is disabled.
            Assert.Contains( "2 TEAMS AVAILABLE\n[Selected]\nSIGNED WITH Harbor Motorsports\n[Unselected]\n(NO CONTRACTS AVAILABLE)\n[Disabled]", PlayerLoop.Screen() );
            Press( KeyCode.DownArrow );
            Press( KeyCode.Return );
            UntilStill( "SIGN DIFFERENT CONTRACT" );
            // Escape on the question closes only the question and leaves the list open.
            Press( KeyCode.Escape );
            Assert.False( m_done || PlayerLoop.Screen().Contains( "SIGN DIFFERENT CONTRACT" ) );
            Press( KeyCode.Return );
            UntilStill( "SIGN DIFFERENT CONTRACT" );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
            // Accepting returns TRUCK, the series of the signed entry.
            Assert.Equal( Common_MachLeagueSelectionReturnValue.TRUCK, handler.GetReturnValue().selection );
        }

        [Fact]
        public void Career_from_the_main_menu_signs_the_player_with_a_team_and_after_a_restart_offers_to_continue()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            // CAREER is three entries below QUICK RACE. Each Return then takes the first option on
            // its screen, which ends with the player signed to Harbor for the TRUCK series in
            // season 1.
            for ( int i = 0; i < 3; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "TEAMS INTERESTED" );
            Press( KeyCode.Return );
            UntilStill( "SELECT CONTRACT" );
            Press( KeyCode.Return );
            UntilStill( "CONFIRM SEASON 1 TRUCK SERIES CONTRACT" );
            Press( KeyCode.Return );
            UntilStill( "NEXT RACE" );
            Assert.True( GSProxy.gameState.career.IsStarted() );
            Assert.Equal( "Harbor Motorsports", GSProxy.gameState.career.GetCareerPlayerState().GetJoinedTeamByLeague( LeagueType.TRUCK ).teamName );

            // After the restart, the started career is found, so the career entry leads to
            // CONTINUE CAREER.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            for ( int i = 0; i < 3; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "CONTINUE CAREER" );
        }
    }
}
