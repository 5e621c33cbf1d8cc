/*
 * Waits for AppManager to initialise, then resets the screen to the last listed resolution in full
 * screen if the command line asks for it. Each frame it checks the intro movie and the UI init
 * components, and loads the configured scene once both report done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using DORNEMEX.Globals;

namespace DORNEMEX.UI
{
    public class LoadUIScene : MonoBehaviour
    {
        [SerializeField]
        string m_sceneName;

        [SerializeField]
        PlayIntroMovie m_movie_play;

        [SerializeField]
        UIInit m_uiinit;

        IEnumerator Start()
        {
            // Polls once per frame. The resolution step waits for initialisation because it reads
            // the platform's command-line parameters.
            while ( !AppManager.IsInited() )
            {
                yield return null;
            }

            // Force the platform to re-init the resolution according to initial settings.
            if ( PlatformProxy.platformFeatures.GetCommandLineParams().ShouldResetGraphics() )
            {
                Resolution[] r = Screen.resolutions;
                var loaded_res = r.Length - 1;
                Screen.SetResolution( r[loaded_res].width, r[loaded_res].height, true );
            }
        }

        void Update()
        {
            if ( m_movie_play.IsMovieDone() && m_uiinit.IsInited() )
            {
                SceneManager.LoadScene( m_sceneName );
            }
        }
    }
}
