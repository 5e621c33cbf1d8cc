// Stand-in for Unity's asset bundles: a bundle is a scene that the host registers under the
// bundle's path (relative to the streaming assets); that scene loads only while its bundle is loaded.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, string> s_scenes = new Dictionary<string, string>();
        static readonly HashSet<string> s_loaded = new HashSet<string>();
        string m_path;

        /// <summary>Host side: the bundle at this path holds the scene registered under scene_name.</summary>
        public static void Register( string path, string scene_name ) { s_scenes[path] = scene_name; }

        /// <summary>The bundle, or a request without one when no bundle is registered at the path.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync( string path )
        {
            string key = Path.GetRelativePath( Application.streamingAssetsPath, path ).Replace( '\\', '/' );
            if ( !s_scenes.ContainsKey( key ) ) { return new AssetBundleCreateRequest(); }
            s_loaded.Add( key );
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = key, m_path = key } };
        }

        public void Unload( bool unload_all_loaded_objects )
        {
            s_loaded.Remove( m_path );
            m_destroyed = true;
        }

        internal static bool scene_available( string scene_name )
        {
            bool bundled = false;
            foreach ( var pair in s_scenes )
            {
                if ( pair.Value != scene_name ) { continue; }
                if ( s_loaded.Contains( pair.Key ) ) { return true; }
                bundled = true;
            }
            return !bundled;
        }

        internal static void reset()
        {
            s_scenes.Clear();
            s_loaded.Clear();
        }
    }
}
