// Stand-in for Unity's asset bundles: a bundle is a scene, or assets, that the host registers under
// the bundle's path (relative to the streaming assets); that scene loads only while its bundle is
// loaded, and the assets are built (outside every scene, as prefabs) when they are first asked for.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, string> s_scenes = new Dictionary<string, string>();
        static readonly Dictionary<string, Dictionary<string, Func<Object>>> s_asset_builders = new Dictionary<string, Dictionary<string, Func<Object>>>();
        static readonly Dictionary<(string, string), Object> s_assets = new Dictionary<(string, string), Object>();
        static readonly HashSet<string> s_loaded = new HashSet<string>();
        string m_path;

        /// <summary>Host side: the bundle at this path holds the scene registered under scene_name.</summary>
        public static void Register( string path, string scene_name ) { s_scenes[path] = scene_name; }

        /// <summary>Host side: the bundle at this path holds an asset of this name, as build makes it.</summary>
        public static void RegisterAsset( string path, string asset_name, Func<Object> build )
        {
            if ( !s_asset_builders.ContainsKey( path ) ) { s_asset_builders[path] = new Dictionary<string, Func<Object>>(); }
            s_asset_builders[path][asset_name] = build;
            s_assets.Remove( ( path, asset_name ) );
        }

        /// <summary>The bundle, or a request without one when no bundle is registered at the path.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync( string path )
        {
            string key = Path.GetRelativePath( Application.streamingAssetsPath, path ).Replace( '\\', '/' );
            if ( !s_scenes.ContainsKey( key ) && !s_asset_builders.ContainsKey( key ) ) { return new AssetBundleCreateRequest(); }
            s_loaded.Add( key );
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = key, m_path = key } };
        }

        /// <summary>The asset of that name and type; a request without one when the bundle holds none.</summary>
        public AssetBundleRequest LoadAssetAsync<T>( string asset_name ) where T : Object
        {
            var request = new AssetBundleRequest();
            if ( m_destroyed || !s_asset_builders.TryGetValue( m_path, out var builders ) || !builders.TryGetValue( asset_name, out Func<Object> build ) ) { return request; }
            if ( !s_assets.TryGetValue( ( m_path, asset_name ), out Object asset ) )
            {
                asset = SceneManagement.SceneManager.build_asset( build );
                asset.name = asset_name;
                s_assets[( m_path, asset_name )] = asset;
            }
            request.asset = asset as T;
            return request;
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
            s_asset_builders.Clear();
            s_assets.Clear();
        }
    }
}
