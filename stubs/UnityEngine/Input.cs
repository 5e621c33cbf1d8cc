// Stand-in for Unity's keyboard input: the host (the example or a test) presses the keys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftBracket = 91, RightBracket = 93,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        PageUp = 280, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_now = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_before = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> s_release_at = new Dictionary<KeyCode, int>();

        /// <summary>Host side: holds the key down from the next frame on.</summary>
        public static void KeyDown( KeyCode key ) { s_held.Add( key ); s_release_at.Remove( key ); }

        /// <summary>Host side: lets the key go from the next frame on.</summary>
        public static void KeyUp( KeyCode key ) { s_held.Remove( key ); }

        /// <summary>Host side: a press held for the given number of frames, starting with the next one.</summary>
        public static void Press( KeyCode key, int frames = 3 )
        {
            s_held.Add( key );
            s_release_at[key] = Time.frameCount + frames;
        }

        public static bool GetKey( KeyCode key ) { return s_now.Contains( key ); }
        public static bool GetKeyDown( KeyCode key ) { return s_now.Contains( key ) && !s_before.Contains( key ); }
        public static bool GetKeyUp( KeyCode key ) { return !s_now.Contains( key ) && s_before.Contains( key ); }
        public static bool anyKey { get { return s_now.Count > 0; } }
        public static bool anyKeyDown { get { return s_now.Any( k => !s_before.Contains( k ) ); } }

        internal static void advance()
        {
            foreach ( var release in s_release_at.Where( r => r.Value < Time.frameCount ).ToList() )
            {
                s_held.Remove( release.Key );
                s_release_at.Remove( release.Key );
            }
            s_before = s_now;
            s_now = new HashSet<KeyCode>( s_held );
        }

        internal static void reset()
        {
            s_held.Clear();
            s_release_at.Clear();
            s_now = new HashSet<KeyCode>();
            s_before = new HashSet<KeyCode>();
        }
    }
}
