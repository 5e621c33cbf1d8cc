using System.Collections;
using DORNEMEX.Input;
using DORNEMEX.Utility;
using UnityEngine;
using UnityEngine.Video;

namespace DORNEMEX.Platform.PC
{
	/// <summary>
	/// Lives in the PCMoviePlayer scene: shows a movie file through its video player.
	/// </summary>
	public class PCMoviePlayerRenderer : MonoBehaviour
	{
		[SerializeField]
		VideoPlayer m_video;

		/// <summary>
		/// Plays to the end; with ALLOW_SKIP a press of accept on any device ends it early.
		/// </summary>
		public IEnumerator PlayMovie(string path, MoviePlaybackFlags flags)
		{
			m_video.url = path;
			m_video.Play();
			yield return null;
			while (m_video.isPlaying)
			{
				if (flags == MoviePlaybackFlags.ALLOW_SKIP && InputSys.Global().FindDevicePressingButton(ControllerDigitalControlType.SOUTH) != null)
				{
					Stop();
				}
				yield return null;
			}
		}

		public void Stop()
		{
			m_video.Stop();
		}
	}
}
