/*
 * Sets the app run mode to the game project in Awake. Then each frame it waits for AppManager to
 * report that it is initialised, and loads the start UI scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using DORNEMEX.Globals;

public class LoadAfterAppManagerInits : MonoBehaviour
{
    [SerializeField]
    string m_startUiScene;

    void Awake()
    {
        AppManager.SetAppRunMode( AppManager.AppRunModeType.GAME_PROJECT );
    } // void Awake()

    void Update()
    {
        if ( AppManager.IsInited() )
        {
            SceneManager.LoadScene( m_startUiScene );
        }
    } // void Update()
} // public class LoadAfterAppManagerInits : MonoBehaviour
