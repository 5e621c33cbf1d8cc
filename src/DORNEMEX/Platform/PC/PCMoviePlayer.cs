/*
 * Plays movies from the platform-specific streaming assets folder through a PCMoviePlayerRenderer
 * in the PCMoviePlayer scene. PlayMovie starts a named coroutine that searches that scene's root
 * objects, plays the movie on the first renderer it finds and waits until it finishes. m_player is
 * set only during that wait, so StopMovie has an effect only while a movie is playing.
 */
using System.Collections;
using DORNEMEX;
using UnityEngine;
using System.IO;
using DORNEMEX.Platform;
using UnityEngine.SceneManagement;
using DORNEMEX.Utility;
using DORNEMEX.Utility.Coroutines;

namespace DORNEMEX.Platform.PC
{
	public class PCMoviePlayer : IPlatMoviePlayer
	{
		const string SCENE_NAME = "PCMoviePlayer";
		private PCMoviePlayerRenderer m_player;

		/// <summary>
		/// For the name "intro" this gives &lt;platform streaming path&gt;/Movies/intro.mp4, and
		/// DoesMovieExist checks that same path.
		/// </summary>
		private static string get_movie_path(string name)
		{
			string theora_extension = ".mp4";
			return Path.Combine(PlatformStreamingAssetsHelper.GetPath(PlatformStreamingAssetsHelper.Location.PlatformSpecific),
					"Movies/" + name + theora_extension);
		}

		private IEnumerator internal_play_movie_file(string name, MoviePlaybackFlags flags)
		{
			Scene movie_player_scene = SceneManager.GetSceneByName(SCENE_NAME);
			GameObject[] movie_player_objects = movie_player_scene.GetRootGameObjects();

			// If no root object has a renderer in its children, the loop ends and the coroutine
			// finishes without playing anything.
			for (int i = 0; i < movie_player_objects.Length; ++i)
			{
				// Movie texture objects
				PCMoviePlayerRenderer movie_texture_player = movie_player_objects[i].GetComponentInChildren<PCMoviePlayerRenderer>();
				if (movie_texture_player != null)
				{
					m_player = movie_texture_player;
					yield return movie_texture_player.PlayMovie(get_movie_path(name), flags);
					m_player = null;
					break;
				}
			}
		}

		public static string GetMoviePath(string name)
		{
			return get_movie_path(name);
		}

		string IPlatMoviePlayer.GetSceneName() { return SCENE_NAME; }

		bool IPlatMoviePlayer.DoesMovieExist(string movieName)
		{
			return File.Exists(get_movie_path(movieName));
		}

		UnityEngine.Coroutine IPlatMoviePlayer.PlayMovie(string name, MoviePlaybackFlags flags)
		{
			var coro = DORNEMEXCoroutine<DORNEMEXCoroutineNoReturnVal>.Start(
				"PC_Movie", internal_play_movie_file(name, flags));
			return coro.theCoroutine;
		}

		void IPlatMoviePlayer.StopMovie()
		{
			if (m_player != null)
			{
				m_player.Stop();
			}
		}
	}
}
