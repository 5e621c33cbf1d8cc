/*
 * Checks per-track data reached through TrackDataLookup by track id: skill tables, per-series
 * tweakers, physics, AI and player setup. The tests show that a tweaker changes and returns the
 * very object it is given, and that a tweak made on physics from one lookup does not reach the
 * next lookup's. They also show that a tweaker works only on its own track's data types.
 */
using System;
using D2DConvertedDataWarehouse;
using DORNEMEX;
using Xunit;

namespace Game.Tests
{
    public class TrackDataTests
    {
        /// <summary>
        /// Wraps the name in a TrackId. A name with no track data gives null, as Daytona shows.
        /// </summary>
        static ID2DConvertedTrackData track( string name ) { return TrackDataLookup.Get( new TrackId( name ) ); }

        [Fact]
        public void Track_data_per_track_and_series_comes_from_the_lookup()
        {
            var iowa = track( "Iowa" );
            var easy = iowa.GetSkillTable( Skill.Easy );
            Assert.Equal( ( 0.802f, 0.900f ), ( easy.Min, easy.Max ) );

            // Talladega's Cup tweaker builds a Hard table from the one given, here Iowa's Easy
            // table.
            var hard = track( "Talladega" ).GetTweaker( LeagueType.CUP ).TweakSkillTable( Skill.Hard, easy );
            Assert.Equal( ( 0.99555117f, 1.00296f, 1.02f ), ( hard.Min, hard.Max, hard.DraftSkillF ) );
            // Not every series has a tweaker: MAX gives null for Iowa.
            Assert.Null( iowa.GetTweaker( LeagueType.MAX ) );

            // A tweak on one call's physics leaves the next call's at the base value.
            var physics = (Iowa.Physics)iowa.GetPhysicsTrackInfo();
            iowa.GetTweaker( LeagueType.TRUCK ).TweakPhysics( physics );
            Assert.Equal( 1.09f, physics.sim_lite_fuel_factor );
            // A second lookup's physics still holds 1.24, so the tweak changed only the instance
            // it was given.
            Assert.Equal( 1.24f, ( (Iowa.Physics)track( "Iowa" ).GetPhysicsTrackInfo() ).sim_lite_fuel_factor );

            foreach ( string name in new[] { "Charlotte", "Chicagoland", "Dover_Downs", "Eldora", "Iowa", "Kansas_City", "Michigan",
                "MidOhio", "New_Hampshire", "North_Carolina", "Richmond", "RoadAmerica", "Sears_Point", "Talladega" } )
            {
                // Each listed name maps to a data class of the same name.
                Assert.Equal( name, track( name ).GetType().Name );
            }
            Assert.Null( track( "Daytona" ) );
        }

        [Fact]
        public void A_tweaker_changes_what_it_is_given_and_takes_only_its_own_tracks_data()
        {
            var kansas = track( "Kansas_City" );
            var tweaker = kansas.GetTweaker( LeagueType.CUP );
            var setup = kansas.GetPlayerSetup();
            // Tweak methods return the same object they were given.
            Assert.Same( setup, tweaker.TweakPlayerSetup( setup ) );
            Assert.Equal( 0.35f, setup.front.spoiler );
            var ai = kansas.GetAITrackInfo();
            Assert.Same( ai, tweaker.TweakAI( ai ) );

            // Iowa's tweaker cannot take Kansas City's AI data and throws on the cast.
            Assert.Throws<InvalidCastException>( () => track( "Iowa" ).GetTweaker( LeagueType.CUP ).TweakAI( ai ) );
        }

        [Fact]
        public void Power_values_are_their_base_scaled_by_the_argument()
        {
            // Dover Downs takes its fade base from PowerHelper; its Cup tweaker writes 7 at 1.4.
            var dover = track( "Dover_Downs" );
            var ai = (Dover_Downs.AI)dover.GetAITrackInfo();
            Assert.Equal( ( 10f, 1.04f ), ( ai.power_fade_interval, ai.start_power_factor ) );
            dover.GetTweaker( LeagueType.CUP ).TweakAI( ai );
            // Compared to 5 decimal places, since the scaled float is not exactly 9.8.
            Assert.Equal( 9.8f, ai.power_fade_interval, 5 );
            Assert.Equal( 0.96f * 0.97f, ai.start_power_factor );
        }
    }
}
