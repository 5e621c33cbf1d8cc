/*
 * Switches off the frame-rate and memory tracker objects when Policy reports a release build. A
 * tracker left unassigned in the inspector is skipped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DORNEMEX
{
    public class DORNEMEXTrackerDisabler : MonoBehaviour
    {
        [SerializeField]
        GameObject m_fpsTracker;

        [SerializeField]
        GameObject m_memTracker;

        bool should_disable()
        {
            return Policy.IsReleaseBuild();
        }

        /// <summary>
        /// The check runs once, in Start. A tracker that is activated later is not switched off
        /// again.
        /// </summary>
        void Start()
        {
            if(should_disable())
            {
                if ( m_fpsTracker != null )
                {
                    m_fpsTracker.SetActive( false );
                }

                if ( m_memTracker != null )
                {
                    m_memTracker.SetActive( false );
                }
            }
        } // void Start()
    } // public class DORNEMEXTrackerDisabler : MonoBehaviour
} // namespace DORNEMEX
