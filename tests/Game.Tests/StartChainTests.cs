/*
 * Boots the game through its scene chain and checks the order of scene loads, the intro movie's
 * timing and skip, and a command line flag. It also checks when MessageRelay raises its events and
 * whether the tracker objects show in development and release builds. Most checks read log lines
 * that carry a bracketed tag, such as [scene], [movie] or [screen], and count frames with
 * Time.frameCount. The flag test runs Example.dll as a separate dotnet process on the test's data
 * folder and reads its standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DORNEMEX;
using DORNEMEX.Globals;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartChainTests : Host
    {
        [Fact]
        public void Boot_loads_the_scenes_in_order_once_the_app_has_inited()
        {
            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );

            // Only the [scene] lines are compared, so each scene must load exactly once and in
            // this order.
            Assert.Equal( new[] { "[scene] loaded Boot", "[scene] loaded Start", "[scene] loaded Intro", "[scene] loaded UI" },
                Output.Where( l => l.StartsWith( "[scene]" ) ) );
            Assert.True( AppManager.AppRunModeIsGameProject() );
            Assert.True( AppManager.IsInited() );
            Assert.True( SteamManager.Initialized );
        }

        [Fact]
        public void Intro_movie_plays_to_its_end_or_until_a_key_skips_it()
        {
            string movie = Path.Combine( Application.streamingAssetsPath, "PC", "Movies", "Intros", "GameIntro.mp4" );
            Directory.CreateDirectory( Path.GetDirectoryName( movie ) );
            // An empty file at the intro's path is enough for the movie to be played; the next
            // test, without the file, shows it skipped.
            File.WriteAllText( movie, "" );

            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.INTRO ) );
            // Frames are counted from the Intro scene's load.
            int start = Time.frameCount;
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );
            Assert.Contains( "[movie] playing GameIntro.mp4", Output );
            // The UI scene waits for at least PLAY_SECONDS' worth of frames at the fixed frame
            // time.
            Assert.True( Time.frameCount - start >= UnityEngine.Video.VideoPlayer.PLAY_SECONDS / Time.FRAME );

            // The movie file written above is still in place for this second boot, which tests the
            // skip.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.INTRO ) );
            start = Time.frameCount;
            PlayerLoop.RunFrames( 10 );
            // Return, ten frames into the movie, ends it, so UI follows within 30 frames of Intro.
            UnityEngine.Input.Press( KeyCode.Return );
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );
            Assert.True( Time.frameCount - start < 30 );
        }

        [Fact]
        public void Without_a_movie_file_the_UI_scene_follows_at_once()
        {
            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.INTRO ) );
            int start = Time.frameCount;
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );
            Assert.DoesNotContain( Output, l => l.StartsWith( "[movie]" ) );
            // Without the file, UI follows within 10 frames.
            Assert.True( Time.frameCount - start < 10 );
        }

        [Fact]
        public void Reset_graphics_flag_applies_the_largest_resolution_full_screen_only_when_given_exactly()
        {
            Assert.Contains( "[screen] resolution 2560x1440 full screen", run_example( "-DORNEMEX-reset-graphics-settings" ) );
            // The flag is matched case-sensitively: the lower-case spelling logs no [screen] line.
            Assert.DoesNotContain( "[screen]", run_example( "-dornemex-reset-graphics-settings" ) );

            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );
            // A normal boot without the flag changes no resolution.
            Assert.DoesNotContain( Output, l => l.StartsWith( "[screen]" ) );
        }

        string run_example( string arg )
        {
            var info = new ProcessStartInfo( "dotnet" ) { RedirectStandardOutput = true, RedirectStandardError = true };
            info.ArgumentList.Add( Path.Combine( AppContext.BaseDirectory, "Example.dll" ) );
            info.ArgumentList.Add( "--data" );
            info.ArgumentList.Add( DataDir );
            info.ArgumentList.Add( arg );
            using var process = Process.Start( info );
            // Standard output is read to its end before waiting for exit; standard error is
            // redirected but not read.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void MessageRelay_drops_updates_until_inited_and_ends_in_order()
        {
            Boot();
            // Handlers are attached one frame after boot, while the app is not yet inited.
            PlayerLoop.RunFrames( 1 );
            int updates = 0;
            var order = new System.Collections.Generic.List<string>();
            MessageRelay.Instance.e_OnUpdate += () => updates++;
            MessageRelay.Instance.e_OnTrueApplicationQuit += () => order.Add( "true quit" );
            MessageRelay.Instance.e_OnDestroy += () => order.Add( "destroy" );
            Assert.False( AppManager.IsInited() );
            PlayerLoop.RunFrames( 1 );
            // A frame before init raises no e_OnUpdate.
            Assert.Equal( 0, updates );

            Assert.True( PlayerLoop.RunUntil( AppManager.IsInited ) );
            PlayerLoop.RunFrames( 3 );
            // After init each frame raises it once: three frames, three updates.
            Assert.Equal( 3, updates );

            UnityEngine.Object.Destroy( MessageRelay.Instance.gameObject );
            // Destroying the relay's object raises both events during the call, e_OnDestroy first.
            Assert.Equal( new[] { "destroy", "true quit" }, order );
        }

        [Theory]
        [InlineData( true, true )]
        [InlineData( false, false )]
        public void Trackers_are_hidden_in_a_release_build_only( bool development_build, bool shown )
        {
            // Set before Boot so the tracker disabler sees the build kind from the start.
            UnityEngine.Debug.isDebugBuild = development_build;
            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );
            PlayerLoop.RunFrames( 2 );

            var disabler = UnityEngine.Object.FindObjectOfType<DORNEMEXTrackerDisabler>();
            // The trackers are read from the disabler's serialized fields; shown follows
            // development_build in both cases.
            Assert.Equal( shown, ( (GameObject)SerializedFields.Get( disabler, "m_fpsTracker" ) ).activeSelf );
            Assert.Equal( shown, ( (GameObject)SerializedFields.Get( disabler, "m_memTracker" ) ).activeSelf );
        }
    }
}
