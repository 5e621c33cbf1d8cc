using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A driver's line in one race's results; positions are 0-based.
	/// </summary>
	public class SPParticipantResultDisplayRow
	{
		public ParticipantId participantId;
		public string driverName;
		public Sprite driverNumberImg;
		public int finishPos;
		public int pointsThisEvent;
	}

	/// <summary>
	/// A driver's line in the season standings; positions are 0-based, bracketPos -1 for a driver
	/// out of the chase.
	/// </summary>
	public class SPParticipantStandingsDisplayRow
	{
		public ParticipantId participantId;
		public string driverName;
		public Sprite driverNumberImg;
		public int pointsPos;
		public int bracketPos;
		public int championshipPoints;
		public int winTotal;
		public int playoffPoints;
		public bool playoffPointEligible;
	}

	/// <summary>
	/// What a driver outside the cut needs to make it.
	/// </summary>
	public class SPParticipantCriteriaNeededDisplayRow
	{
		public ParticipantId participantId;
		public string driverName;
		public Sprite driverNumberImg;
		public int pointsNeeded;
		public int winsNeeded;
	}
}
