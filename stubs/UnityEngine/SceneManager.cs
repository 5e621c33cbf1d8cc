// Stand-in for Unity's scene management: scenes are built by code that the host registers,
// as the game's scene files would hold them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        public string name;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal SceneData m_data;

        public string name { get { return m_data?.name; } }
        public bool isLoaded { get { return m_data != null && SceneManager.s_loaded.Contains( m_data ); } }
        public bool IsValid() { return m_data != null; }
        public GameObject[] GetRootGameObjects() { return m_data == null ? new GameObject[0] : m_data.roots.ToArray(); }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        // Loads and unloads (unload true), in the order they were asked for.
        static readonly List<(string name, LoadSceneMode mode, bool unload, AsyncOperation op)> s_pending = new List<(string, LoadSceneMode, bool, AsyncOperation)>();
        internal static readonly List<SceneData> s_loaded = new List<SceneData>();
        static SceneData s_persistent = new SceneData { name = "DontDestroyOnLoad" };
        static SceneData s_building;
        static readonly SceneData s_assets = new SceneData { name = "Assets" };

        /// <summary>Builds an asset (a prefab) outside every scene, so it never runs.</summary>
        internal static Object build_asset( Func<Object> build )
        {
            SceneData outer = s_building;
            s_building = s_assets;
            try { return build(); }
            finally { s_building = outer; }
        }

        /// <summary>Host side: what a scene file holds, built when the scene loads.</summary>
        public static void Register( string name, Action build ) { s_builders[name] = build; }

        public static void LoadScene( string name ) { LoadScene( name, LoadSceneMode.Single ); }

        /// <summary>As in Unity, the load happens at the start of the next frame.</summary>
        public static void LoadScene( string name, LoadSceneMode mode ) { LoadSceneAsync( name, mode ); }

        public static AsyncOperation LoadSceneAsync( string name, LoadSceneMode mode )
        {
            // An unregistered name throws here, whereas Unity logs an error and returns null.
            if ( !s_builders.ContainsKey( name ) ) { throw new ArgumentException( "Scene '" + name + "' is not registered" ); }
            if ( !AssetBundle.scene_available( name ) ) { throw new ArgumentException( "Scene '" + name + "' is in an asset bundle that is not loaded" ); }
            var op = new AsyncOperation { isDone = false };
            s_pending.Add( ( name, mode, false, op ) );
            return op;
        }

        /// <summary>As a load, the unload happens at the start of the next frame; its objects are destroyed.</summary>
        public static AsyncOperation UnloadSceneAsync( string name )
        {
            var op = new AsyncOperation { isDone = false };
            s_pending.Add( ( name, LoadSceneMode.Additive, true, op ) );
            return op;
        }

        public static int sceneCount { get { return s_loaded.Count; } }

        public static Scene GetSceneByName( string name )
        {
            return new Scene { m_data = s_loaded.LastOrDefault( s => s.name == name ) };
        }

        public static Scene GetActiveScene() { return new Scene { m_data = s_loaded.FirstOrDefault() }; }

        internal static void process_pending_loads()
        {
            var pending = s_pending.ToList();
            s_pending.Clear();
            foreach ( var (name, mode, unload, op) in pending )
            {
                op.isDone = true;
                if ( unload )
                {
                    unload_scene( name );
                    continue;
                }
                if ( mode == LoadSceneMode.Single )
                {
                    foreach ( SceneData s in s_loaded )
                    {
                        foreach ( GameObject go in s.roots.ToList() ) { go.destroy(); }
                    }
                    s_loaded.Clear();
                }
                var data = new SceneData { name = name };
                s_loaded.Add( data );
                PlayerLoop.lastChangeFrame = Time.frameCount;
                // Unity prints nothing when a scene loads; this stub writes a line to its output
                // for each load and unload.
                PlayerLoop.Output( "[scene] loaded " + name + ( mode == LoadSceneMode.Additive ? " (additive)" : "" ) );
                SceneData outer = s_building;
                s_building = data;
                try { s_builders[name](); }
                finally { s_building = outer; }
            }
        }

        static void unload_scene( string name )
        {
            SceneData data = s_loaded.LastOrDefault( s => s.name == name );
            if ( data == null ) { return; }
            foreach ( GameObject go in data.roots.ToList() ) { go.destroy(); }
            s_loaded.Remove( data );
            PlayerLoop.lastChangeFrame = Time.frameCount;
            PlayerLoop.Output( "[scene] unloaded " + name );
        }

        internal static Scene scene_for_new_objects()
        {
            if ( s_building != null ) { return new Scene { m_data = s_building }; }
            if ( s_loaded.Count == 0 ) { s_loaded.Add( new SceneData { name = "Untitled" } ); }
            return new Scene { m_data = s_loaded[0] };
        }

        internal static void move_to_persistent( GameObject root )
        {
            if ( root.m_scene.m_data == s_persistent ) { return; }
            root.m_scene.m_data.roots.Remove( root );
            root.m_scene = new Scene { m_data = s_persistent };
            s_persistent.roots.Add( root );
        }

        internal static IEnumerable<GameObject> all_roots()
        {
            return s_loaded.Append( s_persistent ).SelectMany( s => s.roots ).ToList();
        }

        /// <summary>Every live object, in hierarchy order.</summary>
        internal static IEnumerable<GameObject> all_objects()
        {
            var list = new List<GameObject>();
            foreach ( GameObject root in all_roots() ) { walk( root.transform, list ); }
            return list;
        }

        static void walk( Transform t, List<GameObject> list )
        {
            list.Add( t.gameObject );
            foreach ( Transform child in t.m_children.ToList() ) { walk( child, list ); }
        }

        internal static void reset()
        {
            foreach ( GameObject go in all_roots().ToList() ) { go.destroy(); }
            s_loaded.Clear();
            s_pending.Clear();
            s_builders.Clear();
            AssetBundle.reset();
            s_persistent = new SceneData { name = "DontDestroyOnLoad" };
        }
    }
}
