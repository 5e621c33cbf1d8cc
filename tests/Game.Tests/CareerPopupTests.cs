/*
 * Opens each career popup on its own over the main menu with hand-built display data, then checks
 * its rendered text, its return value and how it closes. career() installs a truck-series career
 * in GSProxy.gameState, so popups that read the career, such as the incentive ones, see the fields
 * the tests set on it. open starts MachUIWindowManager.DoScreen in a coroutine and waits for the
 * given text. m_done turns true only after DoScreen has finished, which lets closes_on_accept_only
 * prove that Escape leaves the popup up and Return closes it. hot_seat and incentive build the
 * offer and contract data the popups display.
 */
using System.Collections;
using System.IO;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.Career_BKMessage;
using DORNEMEX.UI.Screens.Popups.Career_CheckingOffer_Popup;
using DORNEMEX.UI.Screens.Popups.Career_EventHotSeat_Popup;
using DORNEMEX.UI.Screens.Popups.Career_HotSeatInfo_Popup;
using DORNEMEX.UI.Screens.Popups.Career_IncentiveComplete_Popup;
using DORNEMEX.UI.Screens.Popups.Career_IncentiveCompleteFailure_Popup;
using DORNEMEX.UI.Screens.Popups.Career_IncentiveExplanation_Popup;
using DORNEMEX.UI.Screens.Popups.Career_IncentiveSelection_Popup;
using DORNEMEX.UI.Screens.Popups.Career_RivalExplanation_Popup;
using DORNEMEX.UI.Screens.Popups.Career_SimResult_Popup;
using DORNEMEX.UI.Screens.Popups.Career_Tweet_Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CareerPopupTests : Host
    {
        /// <summary>
        /// Reset to false by each open and set by that call's coroutine when DoScreen ends. Every
        /// check that a popup has gone reads this field.
        /// </summary>
        bool m_done;

        /// <summary>The main menu, then a season begun in the trucks with Harbor Motorsports.</summary>
        CareerProgress career()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            var career = new CareerProgress();
            GSProxy.gameState.career = career;
            career.StartSeason();
            // The team is joined after StartSeason, with the custom persona as the replaced driver
            // and the career car appearance.
            career.JoinTeam( career.GetAvailableTeams( LeagueType.TRUCK )[0], CustomPlayerPersona.CUSTOM_PERSONA_ID, CarAppearanceId.CAREER_ID );
            return career;
        }

        /// <summary>Opens the popup over the main menu as the program does; m_done once it has gone.</summary>
        void open( IScreenHandler handler, string text )
        {
            m_done = false;
            // The coroutine runs on MessageRelay.Instance. The local iterator captures handler, so
            // one open call serves any popup.
            MessageRelay.Instance.StartCoroutine( run() );
            UntilStill( text );
            IEnumerator run()
            {
                yield return MachUIWindowManager.DoScreen( handler );
                m_done = true;
            }
        }

        /// <summary>Back does nothing; accept closes the popup.</summary>
        void closes_on_accept_only()
        {
            Press( KeyCode.Escape );
            // This is checked straight after the press: Escape must not have ended DoScreen.
            Assert.False( m_done );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
        }

        /// <summary>
        /// Finds the first loaded TScreen and reads its serialized field by name, cast to T. A
        /// field holding another type throws InvalidCastException.
        /// </summary>
        static T field<TScreen, T>( string name ) where TScreen : Object { return (T)SerializedFields.Get( Object.FindObjectOfType<TScreen>(), name ); }

        /// <summary>An Xfinity team's guest drive on the day: the #26 car at Iowa, $40,000 for a top 5.</summary>
        static HotSeatOfferDisplay hot_seat( HotSeatOfferType type, DayOfWeek day, bool success = false ) => new HotSeatOfferDisplay { offerType = type,
            leagueInfo = LeagueManager.Instance.GetLeagueInfo( LeagueType.XFINITY ), teamRating = 3, carNumber = 26, trackName = "Iowa", weekDay = day, finishPosGoal = 4, payout = 40000, success = success };

        /// <summary>A contract over 3 races whose goals are top N finishes (N 1-based), each once.</summary>
        static IncentiveDisplay incentive( string id, int payout, params int[] tops ) => new IncentiveDisplay { id = new IncentiveId( id ), numberOfRaces = 3, payout = payout,
            goals = System.Array.ConvertAll( tops, f => new IncentiveGoal { goalDescription = DORNEMEX.Utility.StringUtil.MakeGoalDescription( f - 1, true ), finishPos = f - 1, numberOfRaces = 1 } ) };

        [Fact]
        public void Offers_search_check_the_week_then_show_a_guest_drive_as_an_offer_or_a_result()
        {
            CareerProgress progress = career();
            // The truck season's first event. The popup must show this exact logo sprite instance.
            IEventInfo truck_event = progress.GetSeasonProgressByLeague( LeagueType.TRUCK ).GetSeasonInfo().seasonEventList[0].eventInfo;
            open( new Career_EventHotSeat_PopupHandler( truck_event ), "HOT SEAT: A TEAM IN ANOTHER SERIES" );
            Assert.Same( truck_event.eventLogo, field<Career_EventHotSeat_Popup, Image>( "m_event_logo" ).sprite );
            closes_on_accept_only();

            // The search runs 3 s, shows what it found for 2.5 s, and goes by itself.
            foreach ( bool found in new[] { true, false } )
            {
                // weekNumber 2 shows as "Week 2", and hasOffer chooses between the two result
                // lines. The waiting dots stay until the search ends.
                open( new Career_CheckingOffer_PopupHandler( new OfferDisplay { hasOffer = found, weekNumber = 2 } ), "CHECKING FOR OFFERS\nWeek 2\n...\n[Waiting]" );
                // At 120 frames the search is still running, so no colored result line has
                // appeared yet.
                PlayerLoop.RunFrames( 120 );
                Assert.DoesNotContain( "</color>", PlayerLoop.Screen() );
                UntilStill( "CHECKING FOR OFFERS\nWeek 2\n" + ( found ? "<color=#79B80FFF>OFFER RECEIVED</color>" : "<color=#C8C8C8FF>NO OFFER</color>" ) );
                Assert.DoesNotContain( "...", PlayerLoop.Screen() );
                // Once the result shows, the popup must close by itself within the 300 given to
                // RunUntil, with no key pressed.
                Assert.True( PlayerLoop.RunUntil( () => m_done, 300 ) );
            }

            // An offer for today: Race Now accepts, Race Later turns it down.
            foreach ( var key in new[] { KeyCode.Return, KeyCode.Escape } )
            {
                var handler = new Career_HotSeatInfo_PopupHandler( hot_seat( HotSeatOfferType.HST_OFFER, progress.GetCurrentDay() ) );
                open( handler, "HOT SEAT" );
                // finishPosGoal 4 is 0-based and shows as TOP 5. teamRating 3 shows as ***--. A
                // weekDay equal to the current day reads "this Friday".
                Assert.Contains( "\"We could use your help driving the #26 car at Iowa this Friday. Get a TOP 5 Finish and we might consider working with you in the future.\"\n"
                    + "$40,000 for a TOP 5 Finish\n***--\nRace Now\nRace Later", PlayerLoop.Screen() );
                Press( key );
                Assert.True( PlayerLoop.RunUntil( () => m_done ) );
                // The return value and the handler's retval field must agree, and accept is true
                // only for Return.
                Assert.Equal( key == KeyCode.Return, handler.GetReturnValue().accept && handler.retval.accept );
            }

            // The result: paid on success only, with accept alone.
            foreach ( bool success in new[] { true, false } )
            {
                // HST_RESULT offers a single Accept button. The success flag chooses the message
                // and the payout, $40,000 when met and $0 otherwise.
                open( new Career_HotSeatInfo_PopupHandler( hot_seat( HotSeatOfferType.HST_RESULT, progress.GetCurrentDay(), success ) ), "HOT SEAT" );
                Assert.Contains( ( success ? "\"Nice job with that TOP 5 Finish today. We'll keep you in mind for a ride next season.\"\nPayout: $40,000"
                    : "\"You missed out getting that TOP 5 Finish, but don't feel bad, Iowa's a tough track. Keep working hard and you'll get there.\"\nPayout: $0" ) + "\n***--\nAccept\n[TransitionOn]", PlayerLoop.Screen() );
                Press( KeyCode.Return );
                Assert.True( PlayerLoop.RunUntil( () => m_done ) );
            }
        }

        [Fact]
        public void Incentives_explain_offer_three_contracts_and_sum_up_one_met_or_failed()
        {
            CareerProgress progress = career();
            // The explanation has two pages: the first Return turns to CHOOSE A CONTRACT without
            // closing, and the second Return closes it.
            open( new Career_IncentiveExplanation_PopupHandler(), "INCENTIVE CONTRACTS\nYour team will pay a bonus" );
            Assert.DoesNotContain( "CHOOSE A CONTRACT", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            UntilStill( "CHOOSE A CONTRACT" );
            Assert.False( m_done || PlayerLoop.Screen().Contains( "Your team will pay a bonus" ) );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );

            // Two truck races are left of the season: the subtitle lists those two.
            MessageRelay.Instance.StartCoroutine( LeagueManager.Instance.SetCurrentLeague( LeagueType.TRUCK ) );
            SeasonProgress trucks = progress.seasons.Find( s => s.league == LeagueType.TRUCK );
            // Four finishes mark the first four truck events as raced, so the upcoming tracks
            // start at the fifth event.
            for ( int i = 0; i < 4; ++i ) { trucks.finishes.Add( trucks.participants ); }
            // Goals are given 1-based: incentive("EASY", 1000, 7) stores finishPos 6 and shows TOP
            // 7 Finish. currentStandingsPos 2 shows as 3rd Place and nextUpgradeStandingsPos 1 as
            // 2nd Place, since both are 0-based.
            progress.incentiveOffer = new IncentiveOfferDisplay { easyIncentive = incentive( "EASY", 1000, 7 ), mediumIncentive = incentive( "NORMAL", 2500, 4, 7 ),
                hardIncentive = incentive( "CHALLENGING", 5000, 1, 4 ), currentStandingsPos = 2, canUpgradePayout = true, nextUpgradeStandingsPos = 1 };
            var selection = new Career_IncentiveSelection_PopupHandler();
            open( selection, "SELECT AN INCENTIVE CONTRACT\nUpcoming Tracks:  Kansas City, Talladega\n" );
            // EASY starts selected and NORMAL unselected, and each contract's goals are listed in
            // the order given.
            Assert.Contains( "EASY\n3 Race Incentive Contract\nPayout $1,000\nRaces 3\nTOP 7 Finish x1\n[Selected]\nNORMAL", PlayerLoop.Screen() );
            Assert.Contains( "TOP 4 Finish x1\nTOP 7 Finish x1\n[Unselected]\nCHALLENGING", PlayerLoop.Screen() );
            Assert.Contains( "CURRENT PLACE\n3rd Place\nFINISH HIGHER FOR A BIGGER PAYOUT\n2nd Place", PlayerLoop.Screen() );
            // From EASY, Right reaches NORMAL and then CHALLENGING, the third Right stays there,
            // and Left comes back to NORMAL. The row stops at its ends instead of wrapping.
            foreach ( var key in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.LeftArrow } ) { Press( key ); }
            Assert.Contains( "NORMAL\n3 Race Incentive Contract\nPayout $2,500\nRaces 3\nTOP 4 Finish x1\nTOP 7 Finish x1\n[Selected]", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
            // Return gives the id of the contract in focus.
            Assert.Equal( new IncentiveId( "NORMAL" ), selection.GetReturnValue().selectedIncentive );

            // The contract is over: met pays it in full, missed pays nothing.
            foreach ( bool met in new[] { true, false } )
            {
                // Each goal line reads successes/numberOfRaces followed by MET or MISSED. The met
                // flag changes only the TOP 4 goal's successes, 1 or 0, and the success flag. That
                // flag sets the payout line to $2,500 or $0, while the contract's own payout stays
                // $2,500.
                progress.incentiveResult = new IncentiveResultDisplay { id = new IncentiveId( "NORMAL" ), numberOfRaces = 3, currentNumberOfRacesCompleted = 3, payout = 2500, complete = true, success = met,
                    goals = new[] { new IncentiveGoalResult { currentGoal = new IncentiveGoal { goalDescription = "TOP 4 Finish", numberOfRaces = 1, successes = met ? 1 : 0 } },
                        new IncentiveGoalResult { currentGoal = new IncentiveGoal { goalDescription = "TOP 7 Finish", numberOfRaces = 2, successes = 2 } } } };
                open( new Career_IncentiveComplete_PopupHandler(), "INCENTIVE CONTRACT COMPLETE" );
                Assert.Contains( ( met ? "\"You have successfully completed all incentive contract goals. Keep up the good work out there!\"\nCONTRACT PAYOUT $2,500"
                    : "\"Unfortunately you didn't complete all incentive contract goals. Better luck next time.\"\nCONTRACT PAYOUT $0" ) + "\n$2,500\n"
                    + "3 Race Incentive Contract\nPayout $2,500\nRaces 3/3\nTOP 4 Finish " + ( met ? "1/1 MET" : "0/1 MISSED" ) + "\nTOP 7 Finish 2/2 MET", PlayerLoop.Screen() );
                closes_on_accept_only();
            }
            // The failure popup must show this exact Sprite instance, assigned on the career's
            // incentiveResult, as its title image.
            progress.incentiveResult.teamLogo = new Sprite();
            open( new Career_IncentiveCompleteFailure_PopupHandler(), "INCENTIVE CONTRACT FAILED" );
            Assert.Same( progress.incentiveResult.teamLogo, field<Career_IncentiveCompleteFailure_Popup, Image>( "m_title_image" ).sprite );
            closes_on_accept_only();
        }

        [Fact]
        public void A_tweet_shows_its_text_or_plays_its_video_and_the_rival_explanation_and_team_message_close_on_accept()
        {
            career();
            // "Player_1" in a message is replaced by this name, and an @ mention of it is wrapped
            // in a color tag. The persona id CUP_01 supplies the displayed name and handle.
            string name = GSProxy.GetPlayerName( 0 );
            open( new Career_Tweet_PopupHandler( new TweetInfo { personaId = new PersonaId( "CUP_01" ), message = "Good race @Player_1, Player_1 drove well." } ), "Ace Ashford" );
            Assert.Contains( "Ace Ashford\naceashford\nGood race <color=#0d84cfff>@" + name + "</color>, " + name + " drove well.\n@" + name + "\nContinue\n[TransitionOn]", PlayerLoop.Screen() );
            closes_on_accept_only();

            // A video that exists plays on accept, and the popup goes once it is over.
            string movies = Path.Combine( Application.streamingAssetsPath, "PC", "Movies", "Tweets" );
            // An empty win.mp4 under StreamingAssets/PC/Movies/Tweets is enough for videoName
            // "win" to be found.
            Directory.CreateDirectory( movies );
            File.WriteAllText( Path.Combine( movies, "win.mp4" ), "" );
            // With a video, the popup shows VIDEO MESSAGE with Play and Back instead of the
            // message text.
            open( new Career_Tweet_PopupHandler( new TweetInfo { personaId = new PersonaId( "CUP_01" ), message = "Watch this", videoName = "win" }, false ), "VIDEO MESSAGE" );
            Assert.Contains( "VIDEO MESSAGE\n@" + name + "\nPlay\nBack\n", PlayerLoop.Screen() );
            Assert.DoesNotContain( "Watch this", PlayerLoop.Screen() );
            Press( KeyCode.Return, 5 );
            Assert.Contains( "[movie win.mp4]", PlayerLoop.Screen() );
            // The popup stays open while the movie plays, then closes after it ends without
            // another key.
            Assert.False( m_done );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );

            open( new Career_RivalExplanation_PopupHandler( true ), "RIVALS\nTrade paint" );
            closes_on_accept_only();

            // A message that is not a tweet shows as TEAM MESSAGE with its text. With a video, the
            // text is hidden and the same movie file plays on accept.
            open( new Career_BKMessageHandler( new TweetInfo { isTweet = false, message = "Team meeting: the sponsors want a top ten." } ), "TEAM MESSAGE\nTeam meeting: the sponsors want a top ten." );
            closes_on_accept_only();
            open( new Career_BKMessageHandler( new TweetInfo { isTweet = false, message = "Watch this", videoName = "win" }, true ), "TEAM MESSAGE" );
            Assert.DoesNotContain( "Watch this", PlayerLoop.Screen() );
            Press( KeyCode.Return, 5 );
            Assert.Contains( "[movie win.mp4]", PlayerLoop.Screen() );
            Assert.True( PlayerLoop.RunUntil( () => m_done ) );
        }

        [Fact]
        public void A_simulated_race_shows_its_series_winner_track_and_date()
        {
            CareerProgress progress = career();
            // The CUP season's second event, which the data places at Talladega on Mar 8.
            SeasonEvent talladega = progress.GetSeasonProgressByLeague( LeagueType.CUP ).GetSeasonInfo().seasonEventList[1];
            var result = new SimResultDisplay { league = LeagueManager.Instance.GetLeagueInfo( LeagueType.CUP ), seasonEvent = talladega, winnerName = "Ace Ashford" };
            open( new Career_SimResult_PopupHandler( result ), "CUP RACE WINNER" );
            Assert.Contains( "CUP RACE WINNER\nAce Ashford\nTalladega\nMar 8\n[TransitionOn]", PlayerLoop.Screen() );
            // The title's Text component must have font size 14 once the popup is shown.
            Assert.Equal( 14, field<Career_SimResult_Popup, Text>( "m_title_text" ).fontSize );
            closes_on_accept_only();
        }
    }
}
