using System;
using DORNEMEX;
using DORNEMEX.Globals;
using DORNEMEX.Platform.PC;
using DORNEMEX.UI;
using DORNEMEX.UI.Screens.Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// The game's scenes as its scene files would hold them: which objects, which components and
    /// which serialized values.
    /// </summary>
    public static class Scenes
    {
        public const string BOOT = "Boot";
        public const string START = "Start";
        public const string INTRO = "Intro";
        public const string UI = "UI";
        public const string MOVIE_PLAYER = "PCMoviePlayer";

        public static void RegisterAll()
        {
            SceneManager.Register( BOOT, build_boot );
            SceneManager.Register( START, build_start );
            SceneManager.Register( INTRO, build_intro );
            SceneManager.Register( MOVIE_PLAYER, build_movie_player );
            SceneManager.Register( UI, build_ui );
            Resources.Register( "InControl", () => make( "InControl", go => go.AddComponent<InControl.InControlManager>() ) );
        }

        /// <summary>Makes an object inactive, lets setup fill it, then activates it, so Awake sees the values.</summary>
        static GameObject make( string name, Action<GameObject> setup, Transform parent = null )
        {
            var go = new GameObject( name );
            go.SetActive( false );
            if ( parent != null ) { go.transform.SetParent( parent ); }
            setup( go );
            go.SetActive( true );
            return go;
        }

        static void build_boot()
        {
            make( "AppManager", go =>
            {
                go.AddComponent<AppManager>();
                go.AddComponent<MessageRelay>();
            } );
            make( "Loader", go => SerializedFields.Set( go.AddComponent<LoadAfterAppManagerInits>(), "m_startUiScene", START ) );
        }

        static void build_start()
        {
            make( "StartSceneLoader", go => SerializedFields.Set( go.AddComponent<StartSceneLoader>(), "m_sceneName", INTRO ) );
        }

        static void build_intro()
        {
            make( "Intro", go =>
            {
                var movie = go.AddComponent<PlayIntroMovie>();
                var ui_init = go.AddComponent<UIInit>();
                var loader = go.AddComponent<LoadUIScene>();
                SerializedFields.Set( loader, "m_sceneName", UI );
                SerializedFields.Set( loader, "m_movie_play", movie );
                SerializedFields.Set( loader, "m_uiinit", ui_init );
            } );
        }

        static void build_movie_player()
        {
            make( "MoviePlayer", go =>
            {
                var renderer = go.AddComponent<PCMoviePlayerRenderer>();
                SerializedFields.Set( renderer, "m_video", go.AddComponent<VideoPlayer>() );
            } );
        }

        static void build_ui()
        {
            make( "Trackers", go =>
            {
                var disabler = go.AddComponent<DORNEMEXTrackerDisabler>();
                SerializedFields.Set( disabler, "m_fpsTracker", make( "FPSTracker", t => { }, go.transform ) );
                SerializedFields.Set( disabler, "m_memTracker", make( "MemTracker", t => { }, go.transform ) );
            } );
        }
    }
}
