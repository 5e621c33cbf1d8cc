using System.Collections;
using DORNEMEX.Platform;
using DORNEMEX.Platform.PC;
using UnityEngine.SceneManagement;

namespace DORNEMEX.Utility
{
	public enum MoviePlaybackFlags
	{
		NONE,
		ALLOW_SKIP,
	}

	/// <summary>
	/// Plays movies through the platform's movie player.
	/// </summary>
	public static class MoviePlayer
	{
		static readonly IPlatMoviePlayer s_player = new PCMoviePlayer();

		public static bool MovieExists(string name)
		{
			return s_player.DoesMovieExist(name);
		}

		/// <summary>
		/// Plays the movie to its end (or until skipped); a movie that doesn't exist plays nothing.
		/// The platform player's scene is loaded first if it isn't yet.
		/// </summary>
		public static IEnumerator PlayMovieFrontEnd(string name, MoviePlaybackFlags flags)
		{
			if (!MovieExists(name))
			{
				yield break;
			}
			if (!SceneManager.GetSceneByName(s_player.GetSceneName()).isLoaded)
			{
				SceneManager.LoadScene(s_player.GetSceneName(), LoadSceneMode.Additive);
				yield return null;
			}
			yield return s_player.PlayMovie(name, flags);
		}
	}
}
