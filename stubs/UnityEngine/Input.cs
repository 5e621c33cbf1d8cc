// Stand-in for Unity's keyboard and joystick input: the host (the example or a test) presses the keys and plugs the joysticks in.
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
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11,
        Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17,
        Joystick1Button18, Joystick1Button19,
        Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5,
        Joystick2Button6, Joystick2Button7, Joystick2Button8, Joystick2Button9, Joystick2Button10, Joystick2Button11,
        Joystick2Button12, Joystick2Button13, Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17,
        Joystick2Button18, Joystick2Button19,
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

        static readonly List<string> s_joystick_names = new List<string>();
        static readonly Dictionary<(int, int), bool> s_joystick_buttons = new Dictionary<(int, int), bool>();
        static readonly Dictionary<(int, int), float> s_joystick_axes = new Dictionary<(int, int), float>();

        // The axes a device reports at 1 when let go, by its name: the Thrustmaster TX wheel's ("B669")
        // brake, throttle and clutch pedals. Other axes rest at 0.
        static readonly Dictionary<string, int[]> s_released_at_one = new Dictionary<string, int[]> { { "B669", new[] { 1, 2, 3 } } };

        /// <summary>Host side: plugs a joystick in, its axes at rest; gives its number (1 for the first slot).</summary>
        public static int ConnectJoystick( string name )
        {
            int slot = s_joystick_names.IndexOf( "" );
            if ( slot < 0 ) { slot = s_joystick_names.Count; s_joystick_names.Add( name ); }
            else { s_joystick_names[slot] = name; }
            foreach ( int axis in s_released_at_one.GetValueOrDefault( name, new int[0] ) ) { s_joystick_axes[( slot + 1, axis )] = 1f; }
            return slot + 1;
        }

        /// <summary>Host side: unplugs a joystick; its slot reads "" as in Unity.</summary>
        public static void DisconnectJoystick( int joystick )
        {
            s_joystick_names[joystick - 1] = "";
            foreach ( var k in s_joystick_buttons.Keys.Where( k => k.Item1 == joystick ).ToList() ) { s_joystick_buttons.Remove( k ); }
            foreach ( var k in s_joystick_axes.Keys.Where( k => k.Item1 == joystick ).ToList() ) { s_joystick_axes.Remove( k ); }
        }

        public static void SetJoystickButton( int joystick, int button, bool down ) { s_joystick_buttons[( joystick, button )] = down; }
        public static void SetJoystickAxis( int joystick, int axis, float value ) { s_joystick_axes[( joystick, axis )] = value; }

        public static string[] GetJoystickNames() { return s_joystick_names.ToArray(); }

        /// <summary>Reads "joystick N button M": set by the host, or pressed as its KeyCode (JoystickNButtonM).</summary>
        public static bool GetKey( string name )
        {
            var (joystick, index) = parse( name, "button" );
            return s_joystick_buttons.TryGetValue( ( joystick, index ), out bool down ) && down
                || index < 20 && s_now.Contains( KeyCode.Joystick1Button0 + ( joystick - 1 ) * 20 + index );
        }

        /// <summary>Reads "joystick N analog M".</summary>
        public static float GetAxisRaw( string name )
        {
            var (joystick, index) = parse( name, "analog" );
            return s_joystick_axes.TryGetValue( ( joystick, index ), out float value ) ? value : 0f;
        }

        static (int, int) parse( string name, string kind )
        {
            string[] parts = name.Split( ' ' );
            if ( parts.Length != 4 || parts[0] != "joystick" || parts[2] != kind ) { throw new ArgumentException( "Input " + name + " is not set up" ); }
            return ( int.Parse( parts[1] ), int.Parse( parts[3] ) );
        }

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
            s_joystick_names.Clear();
            s_joystick_buttons.Clear();
            s_joystick_axes.Clear();
            s_held.Clear();
            s_release_at.Clear();
            s_now = new HashSet<KeyCode>();
            s_before = new HashSet<KeyCode>();
        }
    }
}
