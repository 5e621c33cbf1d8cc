using System;
using System.Collections.Generic;
using DORNEMEX.GameState;

namespace DORNEMEX.Utility
{
	public static class MultiplayerUtil
	{
		/// <summary>
		/// The user playing on this machine; null when the list holds none.
		/// </summary>
		public static INetUser FindLocalUser(IList<INetUser> users)
		{
			if (users == null)
			{
				return null;
			}
			foreach (INetUser user in users)
			{
				if (user is NetUser && ((NetUser)user).isLocal)
				{
					return user;
				}
			}
			return null;
		}

		/// <summary>
		/// The set of any series with that id; null when there is none.
		/// </summary>
		public static MultiplayerEventSet FindEventSetGivenId(EventSetId id)
		{
			foreach (LeagueType league in new[] { LeagueType.CUP, LeagueType.XFINITY, LeagueType.TRUCK })
			{
				MultiplayerLeagueData data = GameDataManager.GetLeagueData(league);
				MultiplayerEventSet set = data == null ? null : Array.Find(data.multiplayerEventSets, s => s.id == id);
				if (set != null)
				{
					return set;
				}
			}
			return null;
		}

		/// <summary>
		/// The event's laps at that race length, as single player counts them.
		/// </summary>
		public static int GetLapCount(IEventInfo event_info, TrackSettingsConfig.RaceLengthType race_length)
		{
			return TrackSettingsConfig.GetRaceLengthInfo(race_length).GetLapCountForEvent(event_info.id);
		}
	}
}
