using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.Utility.MemCard;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TweetTests : Host
    {
        /// <summary>A career in its first season, the player in the truck team given, the trucks' day under way.</summary>
        static CareerProgress truck_career( string team )
        {
            var career = new CareerProgress();
            GSProxy.gameState.career = career;
            career.StartSeason();
            career.JoinTeam( CareerPlayerState.find_team( LeagueType.TRUCK, new TeamId( team ) ), CustomPlayerPersona.CUSTOM_PERSONA_ID, CarAppearanceId.CAREER_ID );
            LeagueManager.Instance.SetCurrentLeague( LeagueType.TRUCK ).MoveNext();
            return career;
        }

        /// <summary>A truck race with the player at the 0-based place, the series' drivers in their order around it.</summary>
        static void truck_race( CareerProgress career, int place )
        {
            var order = new List<string> { "TRUCK_01", "TRUCK_02", "TRUCK_03", "TRUCK_04", "TRUCK_05", "TRUCK_06" };
            order.Insert( place, SeasonProgress.PLAYER );
            ( (SeasonProgress)career.GetSeasonProgressByLeague( LeagueType.TRUCK ) ).finishes.Add( order );
        }

        /// <summary>Every tweet the check gives now, in the order given.</summary>
        static int[] all_tweets()
        {
            var ids = new List<int>();
            for ( ITweetInfo tweet = TweetManager.CheckForTweet(); tweet != null; tweet = TweetManager.CheckForTweet() )
            {
                ids.Add( tweet.id );
            }
            return ids.ToArray();
        }

        [Fact]
        public void The_check_gives_the_first_unseen_tweet_whose_conditions_hold_marks_it_viewed_and_finds_its_video()
        {
            BootToUI();
            CareerProgress career = truck_career( "TRUCK_HARBOR" );
            truck_race( career, 3 );

            // Welcome to the trucks, Harbor's team message after a race, a top five.
            ITweetInfo tweet = TweetManager.CheckForTweet();
            Assert.Equal( ( 1, true ), ( tweet.id, tweet.isTweet ) );
            Assert.Equal( new[] { 1 }, GSProxy.playerState.GetViewedTweets() );
            ITweetInfo message = TweetManager.CheckForTweet();
            Assert.Equal( ( 3, false ), ( message.id, message.isTweet ) );
            Assert.Equal( 11, TweetManager.CheckForTweet().id );
            Assert.Null( TweetManager.CheckForTweet() );
            Assert.Equal( new[] { 1, 3, 11 }, GSProxy.playerState.GetViewedTweets() );

            Assert.False( TweetManager.CheckForVideo( tweet ) );
            Assert.False( TweetManager.CheckForVideo( message ) );
            string movie = Path.Combine( Application.streamingAssetsPath, "PC", "Movies", "Tweets", "harbor_debrief.mp4" );
            Directory.CreateDirectory( Path.GetDirectoryName( movie ) );
            File.WriteAllBytes( movie, new byte[0] );
            Assert.True( TweetManager.CheckForVideo( message ) );
        }

        [Fact]
        public void League_team_and_season_conditions_pick_tweets_in_priority_order_and_a_viewed_one_never_comes_again_after_a_restart()
        {
            BootToUI();
            CareerProgress career = truck_career( "TRUCK_RIDGE" );
            truck_race( career, 0 );
            truck_race( career, 0 );
            truck_race( career, 0 );

            // Ridgeline's message (4), not Harbor's (3); 152 after two truck races; the win, two wins, three in
            // a row, top three after three races; not a top five (11): a win is not one.
            Assert.Equal( new[] { 1, 4, 152, 10, 12, 13, 16 }, all_tweets() );
            Assert.Empty( all_tweets() );

            MessageRelay.Instance.StartCoroutine( MemCardSystem.Save() );
            PlayerLoop.RunFrames( 3 );
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            career = GSProxy.gameState.career;
            LeagueManager.Instance.SetCurrentLeague( LeagueType.TRUCK ).MoveNext();
            Assert.Empty( all_tweets() );

            // Sixth: a top ten, but the Xfinity one (2) is not for a truck race; the chase begins with the player in it.
            truck_race( career, 5 );
            Assert.Equal( new[] { 18 }, all_tweets() );
            Assert.Equal( new[] { 1, 4, 152, 10, 12, 13, 16, 18 }, GSProxy.playerState.GetViewedTweets() );
        }
    }
}
