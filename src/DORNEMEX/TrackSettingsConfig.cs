using DORNEMEX.GameState;
using UnityEngine;

namespace DORNEMEX
{
	/// <summary>
	/// The choices a race can be set up with.
	/// </summary>
	public class TrackSettingsConfig
	{
		/// <summary>
		/// Race length as a share of the real race distance.
		/// </summary>
		public enum RaceLengthType
		{
			PERCENT_2,
			PERCENT_3,
			PERCENT_4,
			PERCENT_7,
			PERCENT_13,
			PERCENT_25,
			PERCENT_50,
			PERCENT_100,
		}

		public enum FlagSettingsType
		{
			NO_FLAGS,
			BLACK_FLAGS,
			ALL_FLAGS,
		}

		public enum EnableStagesType
		{
			DISABLED,
			ENABLED,
		}

		public enum WearFactorType
		{
			WEAR_1X,
		}

		// The share of the full race, in percent, of each RaceLengthType in its order.
		static readonly int[] RACE_LENGTH_PERCENT = { 2, 3, 4, 7, 13, 25, 50, 100 };

		/// <summary>
		/// A race length: a share of an event's full race.
		/// </summary>
		public class RaceLengthInfo
		{
			// The game data holds no lap counts: an event's full race is taken as 400 miles, the
			// length of a usual Cup race, at the event's track.
			const float FULL_RACE_MILES = 400f;

			readonly int m_percent;

			public RaceLengthInfo(int percent) { m_percent = percent; }

			/// <summary>
			/// At least one lap.
			/// </summary>
			public int GetLapCountForEvent(EventId id)
			{
				float track_length = EventListUtil.GetEventInfo(id).track.trackLength;
				return Mathf.Max(1, Mathf.RoundToInt(FULL_RACE_MILES * m_percent / 100f / track_length));
			}
		}

		public static RaceLengthInfo GetRaceLengthInfo(RaceLengthType t)
		{
			return new RaceLengthInfo(RACE_LENGTH_PERCENT[(int)t]);
		}
	}
}
