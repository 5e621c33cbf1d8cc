// Stand-in for Unity's player loop: script messages, coroutines and fixed 1/60 s frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Calls a script's message (Awake, Update, …) as Unity does: by name, at any access level.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo find( Type type, string message )
        {
            if ( s_cache.TryGetValue( ( type, message ), out MethodInfo m ) ) { return m; }
            for ( Type t = type; m == null && t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
            {
                m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
                    .FirstOrDefault( x => x.Name == message );
            }
            s_cache[( type, message )] = m;
            return m;
        }

        internal static void send( Behaviour b, string message, params object[] args )
        {
            if ( !( b is MonoBehaviour mb ) ) { return; }
            MethodInfo m = find( b.GetType(), message );
            if ( m == null ) { return; }
            object r;
            try
            {
                r = m.Invoke( b, m.GetParameters().Length == 0 ? null : args );
            }
            catch ( TargetInvocationException e )
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
                throw;
            }
            if ( r is IEnumerator routine ) { mb.StartCoroutine( routine ); }
        }
    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds( float seconds ) { m_seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_until;
        public WaitForSecondsRealtime( float seconds ) { m_until = Time.realtimeSinceStartup + seconds; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_until; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }

    /// <summary>A running routine. Nested IEnumerators run inside it, as Unity runs them.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        readonly MonoBehaviour m_owner;
        Func<bool> m_wait;
        int m_last_tick_frame = -1;
        internal bool m_done;

        internal Coroutine( MonoBehaviour owner, IEnumerator routine )
        {
            m_owner = owner;
            m_stack.Push( routine );
        }

        internal void Stop() { m_done = true; m_stack.Clear(); }

        /// <summary>Runs the routine up to its next wait; false once it has ended.</summary>
        internal bool Tick()
        {
            if ( m_done ) { return false; }
            if ( m_last_tick_frame == Time.frameCount ) { return true; }
            if ( m_wait != null && !m_wait() ) { return true; }
            m_wait = null;
            m_last_tick_frame = Time.frameCount;
            while ( m_stack.Count > 0 )
            {
                IEnumerator top = m_stack.Peek();
                bool more = top.MoveNext();
                if ( m_done ) { return false; }
                if ( !more )
                {
                    m_stack.Pop();
                    if ( m_stack.Count == 0 ) { break; }
                    // As in Unity, the routine that waited on a nested one goes on the next frame.
                    m_wait = wait_for( null );
                    return true;
                }
                object y = top.Current;
                if ( y is IEnumerator nested && !( y is CustomYieldInstruction ) )
                {
                    m_stack.Push( nested );
                    continue;
                }
                m_wait = wait_for( y );
                if ( m_done ) { return false; }
                return true;
            }
            m_done = true;
            return false;
        }

        static Func<bool> wait_for( object y )
        {
            int frame = Time.frameCount;
            switch ( y )
            {
                case WaitForSeconds w:
                    float until = Time.time + w.m_seconds;
                    return () => Time.time >= until;
                case Coroutine c:
                    return () => c.m_done;
                case CustomYieldInstruction cy:
                    return () => !cy.keepWaiting;
                case AsyncOperation op:
                    return () => op.isDone;
                default:
                    return () => Time.frameCount > frame;
            }
        }

        internal MonoBehaviour owner { get { return m_owner; } }
    }

    /// <summary>
    /// The host's side of the player loop: the example and the tests run frames through it.
    /// Each frame: pending scene loads, Start, FixedUpdate, Update, coroutines, LateUpdate, then
    /// the screen is printed when what is visible changed.
    /// </summary>
    public static class PlayerLoop
    {
        public static Action<string> Output = Console.WriteLine;
        static string s_last_screen = "";

        public static bool quitRequested { get; internal set; }

        /// <summary>The last frame in which the screen changed, a scene loaded or a race ran.</summary>
        public static int lastChangeFrame { get; set; }

        /// <summary>Clears every scene, object, key and clock: a fresh start for a test.</summary>
        public static void Reset()
        {
            SceneManagement.SceneManager.reset();
            Time.reset();
            Input.reset();
            UnityEngine.Screen.reset();
            QualitySettings.reset();
            quitRequested = false;
            s_quit_at_end_of_frame = false;
            lastChangeFrame = 0;
            s_last_screen = "";
        }

        public static void RunFrames( int count )
        {
            for ( int i = 0; i < count && !quitRequested; ++i ) { Frame(); }
        }

        /// <summary>Runs frames until the condition holds; false if it did not within max frames.</summary>
        public static bool RunUntil( Func<bool> done, int max_frames = 6000 )
        {
            for ( int i = 0; i < max_frames; ++i )
            {
                if ( done() ) { return true; }
                if ( quitRequested ) { return false; }
                Frame();
            }
            return done();
        }

        public static void Frame()
        {
            SceneManagement.SceneManager.process_pending_loads();
            Time.advance();
            Input.advance();

            foreach ( MonoBehaviour b in behaviours() )
            {
                if ( !b.m_started && b.isActiveAndEnabled )
                {
                    b.m_started = true;
                    Messages.send( b, "Start" );
                }
            }
            send_all( "FixedUpdate" );
            send_all( "Update" );
            foreach ( MonoBehaviour b in behaviours() )
            {
                foreach ( Coroutine c in b.m_coroutines.ToList() )
                {
                    if ( !c.Tick() ) { b.m_coroutines.Remove( c ); }
                }
            }
            send_all( "LateUpdate" );
            print_screen();
            if ( s_quit_at_end_of_frame ) { Quit(); }
        }

        static bool s_quit_at_end_of_frame;

        /// <summary>As Unity does, Application.Quit ends the program at the end of the frame.</summary>
        internal static void QuitAtEndOfFrame() { s_quit_at_end_of_frame = true; }

        /// <summary>Ends the program as Unity does on quit: OnApplicationQuit, then every object is destroyed.</summary>
        public static void Quit()
        {
            s_quit_at_end_of_frame = false;
            Output( "[app] quit" );
            send_all( "OnApplicationQuit" );
            foreach ( GameObject go in SceneManagement.SceneManager.all_roots().ToList() ) { go.destroy(); }
            quitRequested = true;
        }

        static void send_all( string message )
        {
            foreach ( MonoBehaviour b in behaviours() )
            {
                if ( b.isActiveAndEnabled && b.m_started ) { Messages.send( b, message ); }
            }
        }

        static List<MonoBehaviour> behaviours()
        {
            return SceneManagement.SceneManager.all_objects().SelectMany( go => go.components.OfType<MonoBehaviour>() ).ToList();
        }

        /// <summary>What the screen shows now: active texts in hierarchy order, and active animators' states.</summary>
        public static string Screen()
        {
            var lines = new List<string>();
            foreach ( GameObject go in SceneManagement.SceneManager.all_objects() )
            {
                if ( !go.activeInHierarchy ) { continue; }
                foreach ( Component c in go.components )
                {
                    string line = ( c is Behaviour b && !b.enabled ) ? null : c.screen_line();
                    if ( !string.IsNullOrEmpty( line ) ) { lines.Add( line ); }
                }
            }
            return string.Join( "\n", lines );
        }

        static void print_screen()
        {
            string screen = Screen();
            if ( screen == s_last_screen ) { return; }
            s_last_screen = screen;
            lastChangeFrame = Time.frameCount;
            Output( "---- screen (frame " + Time.frameCount + ") ----" );
            if ( screen.Length > 0 ) { Output( screen ); }
        }
    }
}
