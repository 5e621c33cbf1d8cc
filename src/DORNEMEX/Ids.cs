using System;

namespace DORNEMEX
{
	/// <summary>
	/// A track, named as its track data class is (for example "Iowa").
	/// </summary>
	[Serializable]
	public class TrackId : BaseIdType<string, TrackId>
	{
		public TrackId() { }
		public TrackId(string value) : base(value) { }
	}

	[Serializable]
	public class EventId : BaseIdType<string, EventId>
	{
		public EventId() { }
		public EventId(string value) : base(value) { }
	}

	[Serializable]
	public class SeasonId : BaseIdType<string, SeasonId>
	{
		public SeasonId() { }
		public SeasonId(string value) : base(value) { }
	}

	[Serializable]
	public class PersonaId : BaseIdType<string, PersonaId>
	{
		public static readonly PersonaId INVALID_PERSONA_ID = new PersonaId("");

		public PersonaId() { }
		public PersonaId(string value) : base(value) { }
	}

	[Serializable]
	public class TeamId : BaseIdType<string, TeamId>
	{
		public static readonly TeamId NONE_TEAM_ID = new TeamId("");

		public TeamId() { }
		public TeamId(string value) : base(value) { }
	}

	/// <summary>
	/// A driver in one season's field.
	/// </summary>
	[Serializable]
	public class ParticipantId : BaseIdType<string, ParticipantId>
	{
		/// <summary>
		/// The players of a quick race, by player index.
		/// </summary>
		public static readonly ParticipantId[] QUICKRACE_PLAYER_ID = { new ParticipantId("PLAYER1"), new ParticipantId("PLAYER2") };

		public ParticipantId() { }
		public ParticipantId(string value) : base(value) { }
	}

	[Serializable]
	public class IncentiveId : BaseIdType<string, IncentiveId>
	{
		public IncentiveId() { }
		public IncentiveId(string value) : base(value) { }
	}

	/// <summary>
	/// A paint scheme: one of a driver's, the career car's, or the player's own per series.
	/// </summary>
	[Serializable]
	public class CarAppearanceId : BaseIdType<string, CarAppearanceId>
	{
		public static readonly CarAppearanceId INVALID_ID = new CarAppearanceId("");
		public static readonly CarAppearanceId CAREER_ID = new CarAppearanceId("CAREER");

		public CarAppearanceId() { }
		public CarAppearanceId(string value) : base(value) { }

		public static CarAppearanceId GetLocalCustomAppearanceId(LeagueType league)
		{
			return new CarAppearanceId("CUSTOM_" + league);
		}
	}
}
