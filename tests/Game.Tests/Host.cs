using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Game.Tests
{
    /// <summary>A fresh program for each test: the example's scenes, a private save folder, the output kept.</summary>
    public abstract class Host : IDisposable
    {
        protected readonly List<string> Output = new List<string>();
        protected readonly string DataDir = Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) );

        protected Host()
        {
            PlayerLoop.Reset();
            PlayerLoop.Output = Output.Add;
            UnityEngine.Debug.isDebugBuild = true;
            Application.persistentDataPath = DataDir;
            Application.streamingAssetsPath = Path.Combine( DataDir, "StreamingAssets" );
            Example.Scenes.demo = false;
            Example.Scenes.RegisterAll();
            DORNEMEX.GameState.GSProxy.playerState = new DORNEMEX.GameState.PlayerState();
            DORNEMEX.Platform.PC.DirectInputFFImport.DevicesPresent = 0;
            DORNEMEX.UI.MachUI.MachUIWindowManager.SetFocusPlayer( 0 );
        }

        protected void Boot() { SceneManager.LoadScene( Example.Scenes.BOOT ); }

        protected bool RunUntilLoaded( string scene ) { return PlayerLoop.RunUntil( () => SceneManager.GetSceneByName( scene ).isLoaded ); }

        /// <summary>Boots the program until the UI scene is up and the app has inited.</summary>
        protected void BootToUI()
        {
            Boot();
            Assert.True( RunUntilLoaded( Example.Scenes.UI ) );
            PlayerLoop.RunFrames( 2 );
        }

        protected bool RunUntilScreen( string text, int max_frames = 6000 )
        {
            return PlayerLoop.RunUntil( () => PlayerLoop.Screen().Contains( text ), max_frames );
        }

        /// <summary>Until the text shows and the screen is still, so that the next press is read.</summary>
        protected void UntilStill( string text )
        {
            Assert.True( RunUntilScreen( text ) );
            PlayerLoop.RunUntil( () => UnityEngine.Time.frameCount - PlayerLoop.lastChangeFrame >= 20 );
        }

        /// <summary>Presses the key and lets the program take it: at least the given frames, then until the screen is still.</summary>
        protected void Press( UnityEngine.KeyCode key, int frames_after = 30 )
        {
            UnityEngine.Input.Press( key );
            PlayerLoop.RunFrames( frames_after );
            PlayerLoop.RunUntil( () => UnityEngine.Time.frameCount - PlayerLoop.lastChangeFrame >= 20, 600 );
        }

        /// <summary>As a player who has played before: a save is there, so the title leads to the main menu.</summary>
        protected void BootToTitle()
        {
            if ( !DORNEMEX.Utility.MemCard.MemCardSystem.SaveExists() )
            {
                var write = new DORNEMEX.Platform.PC.PCMemCardTransport().Save( 0, "{\"version\":1,\"playerState\":{},\"gameState\":{}}" );
                while ( write.MoveNext() ) { }
            }
            BootToUI();
            Assert.True( RunUntilScreen( "PRESS ACCEPT TO START" ) );
            PlayerLoop.RunFrames( 30 );
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            PlayerLoop.Output = Console.WriteLine;
            UnityEngine.Debug.isDebugBuild = true;
            if ( Directory.Exists( DataDir ) ) { Directory.Delete( DataDir, true ); }
        }
    }
}
