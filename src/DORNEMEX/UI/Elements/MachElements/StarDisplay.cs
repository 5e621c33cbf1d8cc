using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A team's ranking in stars, out of five, beside the player's own rank in the series.
	/// </summary>
	public class StarDisplay : MonoBehaviour
	{
		[SerializeField]
		Text m_stars;

		[SerializeField]
		Text m_player_rank;

		const int MAX_STARS = 5;

		public void SetStars(int stars, int player_rank)
		{
			m_stars.text = make_stars(stars);
			m_player_rank.text = "YOUR RANK " + make_stars(player_rank);
		}

		/// <summary>
		/// The team's stars alone, where the player's rank is not shown.
		/// </summary>
		public void SetStars(int stars)
		{
			m_stars.text = make_stars(stars);
		}

		static string make_stars(int stars)
		{
			stars = System.Math.Min(System.Math.Max(stars, 0), MAX_STARS);
			return new string('*', stars) + new string('-', MAX_STARS - stars);
		}
	}
}
