// Stand-in for Unity's static engine services: Time, Screen, Debug, Application, Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Fixed 1/60 s frames, so runs and tests are repeatable.</summary>
    public static class Time
    {
        public const float FRAME = 1f / 60f;

        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// Fixed at one 1/60 s step, where Unity's varies with each frame's real length.
        /// </summary>
        public static float deltaTime { get { return FRAME; } }
        /// <summary>
        /// Game time, not the wall clock as in Unity, so a realtime wait lasts a fixed number of
        /// frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }

        internal static void advance() { frameCount++; time = (float)( frameCount / 60.0 ); }
        internal static void reset() { frameCount = 0; time = 0; }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public override string ToString() { return width + "x" + height; }
    }

    public static class Screen
    {
        static readonly Resolution[] DEFAULT_RESOLUTIONS =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 },
        };

        /// <summary>The display's modes, smallest first; the host may set them.</summary>
        public static Resolution[] resolutions = DEFAULT_RESOLUTIONS;
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }

        public static void SetResolution( int w, int h, bool full_screen )
        {
            // Applied at once here; Unity applies a resolution change when the current frame ends.
            width = w;
            height = h;
            fullScreen = full_screen;
            PlayerLoop.Output( "[screen] resolution " + w + "x" + h + ( full_screen ? " full screen" : " windowed" ) );
        }

        internal static void reset()
        {
            resolutions = DEFAULT_RESOLUTIONS;
            width = 1280;
            height = 720;
            fullScreen = false;
        }
    }

    public static class Debug
    {
        /// <summary>True in a development build; the host chooses.</summary>
        public static bool isDebugBuild = true;

        public static void Log( object message ) { Console.Error.WriteLine( "[log] " + message ); }
        public static void LogWarning( object message ) { Console.Error.WriteLine( "[warning] " + message ); }
        public static void LogError( object message ) { Console.Error.WriteLine( "[error] " + message ); }
        public static void LogFormat( string format, params object[] args ) { Log( string.Format( format, args ) ); }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }

        /// <summary>Where saves go; the host chooses a folder outside the repo.</summary>
        public static string persistentDataPath = Path.Combine(
            Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ), ".local", "share", "DORNEMEX" );

        public static string streamingAssetsPath = Path.Combine( AppContext.BaseDirectory, "StreamingAssets" );

        public static void Quit() { PlayerLoop.QuitAtEndOfFrame(); }
    }
}
