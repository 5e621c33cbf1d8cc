/*
 * Checks what a race puts on screen: the pit box car models and their materials, the camera
 * sequence and depth of field in the replay, and the shadow settings applied for each case. race()
 * starts a 2% race through RaceLauncher with the throttle held, and calls an optional watch
 * callback on every frame until the launcher's coroutine ends. Each test gathers its evidence in
 * that callback and asserts on it after the race. The shadow test also reads Unity's
 * QualitySettings after races, and after a direct ApplyDaySettings call in scene-only mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.Pitboxes;
using DORNEMEX.UI.Screens.RaceLoader;
using RaceCameras;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RaceVisualsTests : Host
    {
        /// <summary>Runs a short race of the event from the UI, throttle held; each frame calls watch.</summary>
        void race( string event_id, int players = 1, Action watch = null )
        {
            // A 2% race keeps each run short; it is set on every call because tests run several
            // races in a row.
            GSProxy.gameState.GetTrackSettingsData().raceLength = TrackSettingsConfig.RaceLengthType.PERCENT_2;
            DORNEMEXOptionsHub hub = DORNEMEXOptionsHub.GetGlobal();
            hub.SetEventInfo( EventListUtil.GetEventInfo( new EventId( event_id ) ) );
            hub.SetLeague( LeagueType.CUP );
            hub.SetNumberPlayers( players );
            hub.SetAIDrivers( null );
            bool done = false;
            IEnumerator run()
            {
                yield return RaceLauncher.RunRace();
                done = true;
            }
            UnityEngine.Input.KeyDown( KeyCode.LeftControl );
            MessageRelay.Instance.StartCoroutine( run() );
            // watch runs before done is checked, so it also sees the frame on which the race ends.
            Assert.True( PlayerLoop.RunUntil( () => { watch?.Invoke(); return done; } ) );
            UnityEngine.Input.KeyUp( KeyCode.LeftControl );
        }

        [Fact]
        public void Each_car_gets_three_levels_of_detail_painted_as_its_own_and_the_race_waits_for_them()
        {
            BootToTitle();
            bool held = false, started_while_held = false;
            ICarAppearance appearance = null;
            PitboxGraphics graphics = null;
            race( "IOWA_DAY", watch: () =>
            {
                // The relayer exists only once the race is set up, so frames before that are
                // skipped.
                if ( !DORNEMEXRaceMessageRelayer.IsInstantiated ) { return; }
                bool allowed = DORNEMEXRaceMessageRelayer.Instance.MessagesAreAllowed();
                // Latches once messages are held back while the loading indicator shows.
                held |= !allowed && LoadingIndicator.IsLoading();
                // Latches if the race's summary line is logged while messages are still held back;
                // the test requires it to stay false.
                started_while_held |= !allowed && Output.Exists( l => l.StartsWith( "[race] IOWA_DAY" ) );
                // On the first frame that allows messages, loading must be over; car 0's pit box
                // graphics and appearance are captured then, and only once.
                if ( allowed && graphics == null )
                {
                    Assert.False( LoadingIndicator.IsLoading() );
                    graphics = DORNEMEXProviderManager.make_pit_goc().GetPitboxGraphics( 0 );
                    appearance = CarAppearanceManager.GetCarAppearance( CarList.GetGlobal()[0].passport.appearance_id );
                }
            } );

            Assert.True( held );
            Assert.False( started_while_held );
            Assert.Contains( "[race] pit boxes: 6 cars, 3 levels of detail each", Output );
            Assert.Equal( 3, graphics.lod_chain.Length );
            // The model's enum value plus one names the mesh: value 0 gives WarWagon_01, with the
            // LOD meshes running from WarWagon_01_LOD0 to WarWagon_01_LOD2.
            string wagon = "WarWagon_0" + ( (int)appearance.model + 1 );
            for ( int i = 0; i < 3; ++i )
            {
                PitboxLOD lod = graphics.lod_chain[i];
                Assert.Equal( wagon + "_LOD" + i, lod.mesh.name );
                // Copies of the make's paint and logo materials, carrying this car's textures; the tyres are shared.
                Assert.StartsWith( "MAT_WarWagon_Generic_0", lod.mats[0].name );
                Assert.Same( appearance.warWagonPrimary, lod.mats[0].mainTexture );
                Assert.StartsWith( "MAT_WarWagon_Generic_Logo_0", lod.mats[1].name );
                Assert.Same( appearance.warWagonLogo, lod.mats[1].mainTexture );
                // The third material carries no main texture.
                Assert.Null( lod.mats[2].mainTexture );
            }
            // Each level holds its own copy of the paint material, not a shared one.
            Assert.NotSame( graphics.lod_chain[0].mats[0], graphics.lod_chain[1].mats[0] );
        }

        /// <summary>Each change of the race's camera and depth of field, and whether the focus followed the player's car.</summary>
        List<string> replay_depth_of_field( int setting, out bool focused )
        {
            // The camera type is recorded with " DOF" appended while depth of field is on, and
            // only when it changes, so the list is the sequence of camera switches. on_car latches
            // if the focus target was ever car 0's rigidbody transform.
            GSProxy.playerState.GetSettingsData().replayDepthOfFieldEnabled = setting;
            var seen = new List<string>();
            bool on_car = false;
            race( "IOWA_DAY", watch: () =>
            {
                DORNEMEXGameMaster gm = DORNEMEXGameMaster.TryGlobal();
                if ( gm == null || RaceCameraPackage.Instance == null ) { return; }
                var beautify = RaceCameraPackage.Instance.GetCamera( 0 ).GetComponent<BeautifyEffect.Beautify>();
                string now = gm.GetCameraType( 0 ) + ( beautify.depthOfField ? " DOF" : "" );
                if ( seen.Count == 0 || seen[^1] != now ) { seen.Add( now ); }
                on_car |= beautify.depthOfFieldTargetFocus == DORNEMEXPhysXProvider.GetGlobal().GetRigidBody( 0 ).transform;
            } );
            focused = on_car;
            return seen;
        }

        [Fact]
        public void Replay_depth_of_field_shows_on_the_TV_camera_when_the_setting_is_on()
        {
            BootToTitle();
            // With the setting on, only the TV camera stretches get depth of field, and it focuses
            // on the player's car.
            Assert.Equal( new[] { "CAMERA_NEAR_CHASE", "CAMERA_TV DOF", "CAMERA_NEAR_CHASE", "CAMERA_TV DOF", "CAMERA_NEAR_CHASE" },
                replay_depth_of_field( 1, out bool focused ) );
            Assert.True( focused );

            // With the setting off, the same camera sequence has no depth of field and never
            // focuses on the car.
            Assert.Equal( new[] { "CAMERA_NEAR_CHASE", "CAMERA_TV", "CAMERA_NEAR_CHASE", "CAMERA_TV", "CAMERA_NEAR_CHASE" },
                replay_depth_of_field( 0, out focused ) );
            Assert.False( focused );
        }

        /// <summary>
        /// Compares Unity's live quality settings with a preset; the preset's resolution goes
        /// through the game's mapping to a Unity value first.
        /// </summary>
        static void assert_shadows( DORNEMEXQualitySettings.ShadowSettings expected )
        {
            Assert.Equal( DORNEMEXShadowQualitySettings.MapDORNEMEXResToUnityRes( expected.shadowResolution ), QualitySettings.shadowResolution );
            Assert.Equal( expected.shadowDistance, QualitySettings.shadowDistance );
            Assert.Equal( expected.shadowCascades, QualitySettings.shadowCascades );
        }

        [Fact]
        public void A_race_applies_the_shadow_preset_of_the_setting_camera_split_screen_and_time_of_day()
        {
            BootToTitle();
            DORNEMEXQualitySettings medium = DORNEMEXShadowQualitySettings.GetSpecificSettings( DORNEMEXShadowQuality.MEDIUM );
            GSProxy.playerState.GetSettingsData().shadowQuality = DORNEMEXShadowQuality.MEDIUM;
            bool tv_checked = false;
            race( "IOWA_DAY", watch: () =>
            {
                // Acts only on the first frame with the TV camera, then sets tv_checked so it
                // checks once.
                if ( tv_checked || DORNEMEXGameMaster.TryGlobal()?.GetCameraType( 0 ) != DORNEMEX.Types.PhysType.CameraTypeEnum.CAMERA_TV ) { return; }
                // The race starts on the chase camera; the replay's TV camera sets the TV's day presets.
                assert_shadows( medium.tvCamShadowSettings );
                tv_checked = true;
            } );
            Assert.True( tv_checked );

            GSProxy.playerState.GetSettingsData().shadowQuality = DORNEMEXShadowQuality.HIGH;
            race( "IOWA_DAY", players: 2 );
            // The split-screen preset sits in a private field, which is read through
            // SerializedFields.
            assert_shadows( ( (DORNEMEXQualitySettings)UnityEngine.SerializedFields.Get( DORNEMEXShadowQualitySettings.Instance, "m_splitscreen" ) ).defaultShadowSettings );

            // Night does not use the chosen preset's day distance of 150; it sets its own values.
            race( "IOWA_NIGHT" );
            Assert.Equal( ShadowResolution.VeryHigh, QualitySettings.shadowResolution );
            Assert.Equal( 0, QualitySettings.shadowCascades );
            Assert.Equal( 300f, QualitySettings.shadowDistance );
            Assert.Equal( 150f, DORNEMEXShadowQualitySettings.GetSpecificSettings( DORNEMEXShadowQuality.HIGH ).defaultShadowSettings.shadowDistance );

            // A scene run outside the game keeps its own settings by day.
            AppManager.SetAppRunMode( AppManager.AppRunModeType.SCENE_ONLY );
            // In scene-only mode, ApplyDaySettings leaves the night distance in place. The finally
            // restores the game mode even if the call throws.
            try { DORNEMEXShadowQualitySettings.ApplyDaySettings(); }
            finally { AppManager.SetAppRunMode( AppManager.AppRunModeType.GAME_PROJECT ); }
            Assert.Equal( 300f, QualitySettings.shadowDistance );
        }
    }
}
