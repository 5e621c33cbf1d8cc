using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Starts the game as Unity would: loads the boot scene and runs the player loop, pressing
    /// the keys given on the command line one at a time, each once the screen has settled.
    /// </summary>
    public static class Program
    {
        const int IDLE_FRAMES = 180;
        const int MAX_FRAMES = 60 * 60 * 10;

        public static int Main( string[] args )
        {
            var keys = new List<(KeyCode key, bool hold, string button)>();
            var joysticks = new List<string>();
            var buttons = new HashSet<string> { "TRACK1", "TRACK2", "TRACK3", "EXIT_GAME" };
            for ( int i = 0; i < args.Length; ++i )
            {
                if ( args[i] == "--data" && i + 1 < args.Length ) { Application.persistentDataPath = args[++i]; }
                else if ( args[i] == "--release" ) { UnityEngine.Debug.isDebugBuild = false; }
                else if ( args[i] == "--joystick" && i + 1 < args.Length ) { joysticks.Add( args[++i] ); }
                else if ( args[i] == "--demo" ) { Scenes.demo = true; }
                else if ( buttons.Contains( args[i] ) ) { keys.Add( ( KeyCode.None, false, args[i] ) ); }
                else if ( args[i].StartsWith( "-" ) ) { }
                else if ( Enum.TryParse( args[i].TrimStart( '+' ), out KeyCode key ) ) { keys.Add( ( key, args[i].StartsWith( "+" ), null ) ); }
                else
                {
                    Console.Error.WriteLine( "unknown key: " + args[i] );
                    return 2;
                }
            }

            Scenes.RegisterAll();
            SceneManager.LoadScene( Scenes.BOOT );
            if ( joysticks.Count > 0 )
            {
                // Plugged in at the title, as a player would.
                run_until_idle();
                foreach ( string name in joysticks ) { PlayerLoop.Output( "[joystick] " + Input.ConnectJoystick( name ) + " " + name ); }
            }
            foreach ( var (key, hold, button) in keys )
            {
                run_until_idle();
                if ( PlayerLoop.quitRequested ) { return 0; }
                if ( button != null )
                {
                    // A click on the demo screen's button of that id, once the screen is there.
                    PlayerLoop.RunUntil( () => UnityEngine.Object.FindObjectOfType<DORNEMEX.UI.Screens.StandardScreen>() != null, MAX_FRAMES );
                    PlayerLoop.Output( "[button] " + button );
                    UnityEngine.Object.FindObjectOfType<DORNEMEX.UI.Screens.StandardScreen>().HandleButton( button );
                    continue;
                }
                PlayerLoop.Output( ( hold ? "[hold] " : "[key] " ) + key );
                if ( hold ) { Input.KeyDown( key ); }
                else { Input.Press( key ); }
            }
            run_until_idle();
            if ( !PlayerLoop.quitRequested ) { PlayerLoop.Quit(); }
            return 0;
        }

        /// <summary>Runs until the screen has been still for IDLE_FRAMES, counting from now at the earliest.</summary>
        static void run_until_idle()
        {
            int start = Time.frameCount;
            PlayerLoop.RunUntil( () => Time.frameCount - Math.Max( start, PlayerLoop.lastChangeFrame ) >= IDLE_FRAMES, MAX_FRAMES );
        }
    }
}
