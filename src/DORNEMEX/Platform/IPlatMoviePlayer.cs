/*
 * A platform's movie player: checks that a movie exists, plays it as a yieldable coroutine, and
 * stops it.
 */
using DORNEMEX.Utility;

namespace DORNEMEX.Platform
{
	public interface IPlatMoviePlayer
	{
		string GetSceneName();
		bool DoesMovieExist(string movieName);
		UnityEngine.Coroutine PlayMovie(string name, MoviePlaybackFlags flags);
		void StopMovie();
	}
}
