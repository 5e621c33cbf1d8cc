/*
 * Drives a popup that shows a tweet-style message. If the tweet has a video, the text is left
 * empty and the video plays once accept is pressed; otherwise the message text is shown and accept
 * just closes the popup. mach_init decides whether a video exists, and mach_transition_on reads
 * that result to choose the text. mach_update waits for accept, and mach_transition_off applies
 * the last-popup flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Popups.Career_BKMessage
{
    public class Career_BKMessageHandler : AMachScreenHandler<Career_BKMessageReturn>
    {
        public Career_BKMessageReturn retval = new Career_BKMessageReturn();
        private ITweetInfo m_tweet;
        private bool m_has_video;
        /// <summary>
        /// True unless the two-argument constructor replaces it with is_last_popup;
        /// mach_transition_off copies it into m_should_block_on_transtion_off.
        /// </summary>
        private bool m_close_darkener = true;

        public Career_BKMessageHandler(ITweetInfo tweet) : base(typeof(Career_BKMessage).ToString()) { m_tweet = tweet; }
        public Career_BKMessageHandler(ITweetInfo tweet, bool is_last_popup) : base(typeof(Career_BKMessage).ToString()) { m_tweet = tweet; m_close_darkener = is_last_popup; }
        protected override void mach_init()
        {
            base.mach_init();
            // Must run before mach_transition_on, which reads m_has_video to pick between an empty
            // string and the message text.
            m_has_video = TweetManager.CheckForVideo(m_tweet);

        }
        protected override IEnumerator mach_transition_on()
        {
            m_screen.DoImmediateAction("SetTextMessage", (m_has_video ? string.Empty : m_tweet.message));
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    if(m_has_video)
                    {
                        string video_path = "Tweets/" + m_tweet.videoName;
                        // The loop yields on the movie coroutine, so should_exit is only set after
                        // playback ends.
                        yield return MoviePlayer.PlayMovieFrontEnd(video_path, MoviePlaybackFlags.NONE);
                    }
                    should_exit = true;
                }
                yield return null;
            }
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            m_should_block_on_transtion_off = m_close_darkener;
            yield return base.mach_transition_off();
        }

        public override Career_BKMessageReturn GetExitValue()
        {
            return new Career_BKMessageReturn();
        }
    }
}
