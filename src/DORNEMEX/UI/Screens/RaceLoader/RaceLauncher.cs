using System.Collections;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Types;
using DORNEMEX.Utility.MemCard;
using UnityEngine.SceneManagement;

namespace DORNEMEX.UI.Screens.RaceLoader
{
    /// <summary>
    /// Runs the race that the options hub is set up for, from the front end.
    /// </summary>
    public static class RaceLauncher
    {
        // Holds the RaceLoaderConfigurator and the track scene's loader.
        public const string RACE_LOADER_SCENE = "RaceLoader";

        /// <summary>
        /// Loads the race-loader scene next to the UI scene, which loads the event's track and
        /// hides the UI; when the race is over the race scenes unload, the UI shows again and the
        /// track record is saved. The hub's results handler then holds this race's results.
        /// </summary>
        public static IEnumerator RunRace()
        {
            DORNEMEXOptionsHub options_hub = DORNEMEXOptionsHub.GetGlobal();
            // The race loader puts this race's results handler, and its scenario if any, in the hub.
            options_hub.SetRaceResultsHandler( null );
            options_hub.SetScenario( null );
            int scene_count = SceneManager.sceneCount;

            yield return SceneManager.LoadSceneAsync( RACE_LOADER_SCENE, LoadSceneMode.Additive );
            while ( options_hub.GetRaceResultsHandler() == null || !options_hub.GetRaceResultsHandler().IsRaceOver() )
            {
                yield return null;
            }

            yield return SceneManager.UnloadSceneAsync( RACE_LOADER_SCENE );
            // The track scene goes with its loader.
            while ( SceneManager.sceneCount > scene_count )
            {
                yield return null;
            }
            MonoLazySingleton<UISceneWrangler>.Instance.EnableScene();
            yield return MemCardSystem.Save();
        }
    }
}
