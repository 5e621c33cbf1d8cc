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
        static readonly List<(string, LoadSceneMode)> s_pending = new List<(string, LoadSceneMode)>();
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
        public static void LoadScene( string name, LoadSceneMode mode )
        {
            if ( !s_builders.ContainsKey( name ) ) { throw new ArgumentException( "Scene '" + name + "' is not registered" ); }
            s_pending.Add( ( name, mode ) );
        }

        public static Scene GetSceneByName( string name )
        {
            return new Scene { m_data = s_loaded.LastOrDefault( s => s.name == name ) };
        }

        public static Scene GetActiveScene() { return new Scene { m_data = s_loaded.FirstOrDefault() }; }

        internal static void process_pending_loads()
        {
            var pending = s_pending.ToList();
            s_pending.Clear();
            foreach ( var (name, mode) in pending )
            {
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
                PlayerLoop.Output( "[scene] loaded " + name + ( mode == LoadSceneMode.Additive ? " (additive)" : "" ) );
                SceneData outer = s_building;
                s_building = data;
                try { s_builders[name](); }
                finally { s_building = outer; }
            }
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
            s_persistent = new SceneData { name = "DontDestroyOnLoad" };
        }
    }
}
