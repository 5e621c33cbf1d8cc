/*
 * Plays looping front-end music through one AudioSource that is made on first use and kept across
 * scenes. StartMusic starts it silent and fades to full volume, and StopMusic fades it to zero and
 * then stops it. Each fade takes a new id, and an older fade quits once the id has moved on.
 */
using System.Collections;
using DORNEMEX.Utility.Coroutines;
using UnityEngine;

namespace DORNEMEX
{
	/// <summary>
	/// The front end's music: it fades in when started and fades out before it stops.
	/// </summary>
	public static class MusicPlayer
	{
		static AudioSource s_source;
		static int s_fade_id;

		public static bool IsPlaying() { return s_source != null && s_source.isPlaying; }

		public static float GetVolume() { return s_source == null ? 0f : s_source.volume; }

		public static void StartMusic(float fade_seconds)
		{
			AudioSource source = get_source();
			if (!source.isPlaying)
			{
				source.volume = 0f;
				source.Play();
			}
			DORNEMEXCoroutine.StartCoroutine(fade(1f, fade_seconds));
		}

		public static void StopMusic(float fade_seconds)
		{
			if (IsPlaying())
			{
				DORNEMEXCoroutine.StartCoroutine(fade(0f, fade_seconds));
			}
		}

		/// <summary>
		/// A later fade takes over from one still running.
		/// </summary>
		static IEnumerator fade(float to, float seconds)
		{
			int id = ++s_fade_id;
			float from = s_source.volume;
			// When seconds is zero or less, the loop is skipped and the target volume is set at
			// once.
			for (float t = 0f; t < seconds; t += Time.deltaTime)
			{
				if (id != s_fade_id || s_source == null)
				{
					yield break;
				}
				// The fade is linear: from 0.2 to 1 over 2 seconds, at t = 1 the volume is 0.6.
				s_source.volume = from + (to - from) * (t / seconds);
				yield return null;
			}
			if (id == s_fade_id && s_source != null)
			{
				s_source.volume = to;
				if (to == 0f)
				{
					s_source.Stop();
				}
			}
		}

		static AudioSource get_source()
		{
			if (s_source == null)
			{
				var go = new GameObject("MusicPlayer");
				Object.DontDestroyOnLoad(go);
				s_source = go.AddComponent<AudioSource>();
				s_source.loop = true;
			}
			return s_source;
		}
	}
}
