// Stand-in for Unity's video player: movie playback is a device. A movie "plays" for a short
// fixed time; it renders nothing.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public const float PLAY_SECONDS = 2f;

        public string url = "";
        float m_stop_at = -1f;

        public bool isPlaying { get { return m_stop_at >= 0f && Time.time < m_stop_at; } }

        public void Play()
        {
            m_stop_at = Time.time + PLAY_SECONDS;
            PlayerLoop.Output( "[movie] playing " + System.IO.Path.GetFileName( url ) );
        }

        public void Stop() { m_stop_at = -1f; }

        internal override string screen_line() { return isPlaying ? "[movie " + System.IO.Path.GetFileName( url ) + "]" : null; }
    }
}
