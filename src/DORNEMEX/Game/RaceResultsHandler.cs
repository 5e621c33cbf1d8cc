using System.Collections.Generic;
using DORNEMEX.GameState;

namespace DORNEMEX.Game
{
	/// <summary>
	/// The results of one race: the cars in the order they finished, with their race times and best
	/// laps in seconds, and what the race did to player 0's record at the track.
	/// </summary>
	public class RaceResultsHandler
	{
		struct Finish
		{
			public int player;
			public PersonaId driver;
			public float time;
			public float best_lap;
		}

		public TrackId TrackId;
		public EventId EventId;
		TrackRecord m_track_record;
		readonly List<Finish> m_finishes = new List<Finish>();
		PlayerRaceResult m_player_result;

		public RaceResultsHandler(TrackId track_id, EventId event_id, TrackRecord track_record)
		{
			TrackId = track_id;
			EventId = event_id;
			m_track_record = track_record;
		}

		/// <summary>
		/// The physics calls this as each car takes the flag; player is -1 for an AI car.
		/// </summary>
		public void OnCarFinished(int player, PersonaId driver, float time, float best_lap)
		{
			m_finishes.Add(new Finish { player = player, driver = driver, time = time, best_lap = best_lap });
		}

		/// <summary>
		/// Once every car is in: player 0's race goes into the track record. Each car beaten is a
		/// rating point, a win a win badge, and a lap faster than the record's the fastest lap.
		/// </summary>
		public void OnRaceOver()
		{
			float best_lap = GetBestLap(0);
			if (m_track_record.fastest_lap <= 0f || best_lap < m_track_record.fastest_lap)
			{
				m_track_record.fastest_lap = best_lap;
			}
			int rating_increase = m_finishes.Count - GetPlace(0);
			m_track_record.rating += rating_increase;
			m_track_record.races += 1;
			if (GetPlace(0) == 1)
			{
				m_track_record.win_badge_count += 1;
			}
			m_player_result = new PlayerRaceResult(m_track_record.rating, rating_increase, 1);
		}

		public bool IsRaceOver() { return m_player_result != null; }

		/// <summary>
		/// Player 0's result; null until the race is over.
		/// </summary>
		public PlayerRaceResult GetPlayerResult() { return m_player_result; }

		/// <summary>
		/// The cars in the order they finished: each one's player (-1 for an AI car) and driver.
		/// </summary>
		public List<(int player, PersonaId driver)> GetFinishOrder() { return m_finishes.ConvertAll(f => (f.player, f.driver)); }

		/// <summary>
		/// 1 for the winner.
		/// </summary>
		public int GetPlace(int player)
		{
			return m_finishes.FindIndex(f => f.player == player) + 1;
		}

		/// <summary>
		/// The player's fastest lap of this race, in seconds.
		/// </summary>
		public float GetBestLap(int player) { return m_finishes[GetPlace(player) - 1].best_lap; }

		/// <summary>
		/// The seconds the player finished behind the car just ahead; -1 for the winner.
		/// </summary>
		public float GetGapAhead(int player)
		{
			int i = GetPlace(player) - 1;
			return i > 0 ? m_finishes[i].time - m_finishes[i - 1].time : -1f;
		}

		/// <summary>
		/// The seconds the player finished ahead of the car just behind; -1 for the last.
		/// </summary>
		public float GetGapBehind(int player)
		{
			int i = GetPlace(player) - 1;
			return i + 1 < m_finishes.Count ? m_finishes[i + 1].time - m_finishes[i].time : -1f;
		}

		/// <summary>
		/// As the Cup series counts them: 40 for a win, 35 for second, then one fewer a place
		/// down to 1.
		/// </summary>
		public int GetPoints(int player)
		{
			int place = GetPlace(player);
			return place == 1 ? 40 : System.Math.Max(1, 37 - place);
		}
	}
}
