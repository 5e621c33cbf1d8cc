using UnityEngine;

namespace DORNEMEX.UI
{
	/// <summary>
	/// The front end's short sounds, each played once over whatever else plays.
	/// </summary>
	public static class UISoundPlayer
	{
		const string WARNING_CLIP = "Audio/UI_Warning";

		static AudioSource s_source;

		public static void PlayWarning() { play(WARNING_CLIP); }

		/// <summary>
		/// A clip that is not there plays nothing.
		/// </summary>
		static void play(string path)
		{
			AudioClip clip = Resources.Load<AudioClip>(path);
			if (clip == null)
			{
				return;
			}
			if (s_source == null)
			{
				var go = new GameObject("UISoundPlayer");
				Object.DontDestroyOnLoad(go);
				s_source = go.AddComponent<AudioSource>();
			}
			s_source.PlayOneShot(clip);
		}
	}
}
