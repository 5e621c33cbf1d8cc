/*
 * Starts the intro movie coroutine on the first Update and sets a done flag when the coroutine
 * finishes. LoadUIScene polls that flag through IsMovieDone.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.Utility;

namespace DORNEMEX.UI
{
    public class PlayIntroMovie : MonoBehaviour
    {
        bool is_movie_done = false;
        bool has_started_movie = false;

        bool should_play_intro()
        {
            return true;
        }

        IEnumerator play_intro_movie()
        {
            if(should_play_intro())
            {
                yield return MoviePlayer.PlayMovieFrontEnd("Intros/GameIntro", MoviePlaybackFlags.ALLOW_SKIP);
            }
            // Waits one more frame before marking done, which also covers the case where no movie
            // is played.
            yield return null;
            is_movie_done = true;
        }

        void Update()
        {
            // has_started_movie makes sure the coroutine is started only once.
            if ( !has_started_movie )
            {
                has_started_movie = true;
                StartCoroutine( play_intro_movie() );
            }
        }

        public bool IsMovieDone() { return is_movie_done; }
    }
}
