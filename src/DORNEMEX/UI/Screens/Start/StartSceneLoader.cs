/*
 * Polls AppManager every frame and loads the scene named in the inspector as soon as
 * initialisation is reported. Until then the current scene stays.
 */
using DORNEMEX.Globals;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace DORNEMEX.UI.Screens.Start
{
    public class StartSceneLoader : MonoBehaviour
    {
        [SerializeField]
        string m_sceneName;

        void Update()
        {
            if ( AppManager.IsInited() )
            {
                SceneManager.LoadScene( m_sceneName );
            }
        } // void Update()
    } // public class StartSceneLoader : MonoBehaviour
} // namespace DORNEMEX.UI.Screens.Start
