using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A driver's row of a results or standings list, as the texts it shows: a race result has no
	/// wins or playoff points, and a side panel's row only the driver and one figure (the points or
	/// the wins the driver needs). The player's row is marked.
	/// </summary>
	public class MachResultsDataElement : IMachMenuButtonDisplayable
	{
		public readonly string driverName;
		public readonly string position;
		public readonly string points;
		public readonly string wins;
		public readonly string playoffPoints;
		public readonly Sprite driverNumberImg;
		public readonly bool isPlayer;

		public MachResultsDataElement(string driver_name, string position, string points, string wins, string playoff_points, Sprite driver_number_img, bool is_player)
		{
			driverName = driver_name;
			this.position = position;
			this.points = points;
			this.wins = wins;
			playoffPoints = playoff_points;
			driverNumberImg = driver_number_img;
			isPlayer = is_player;
		}

		public MachResultsDataElement(string driver_name, string position, string points, Sprite driver_number_img, bool is_player)
			: this(driver_name, position, points, null, null, driver_number_img, is_player) { }

		public MachResultsDataElement(string driver_name, string figure, Sprite driver_number_img, bool is_player)
			: this(driver_name, null, figure, null, null, driver_number_img, is_player) { }

		/// <summary>
		/// A list's rows differ by position; a panel's rows by driver.
		/// </summary>
		public string GetId() { return position == null ? driverName : position + " " + driverName; }
		public string GetLabel() { return driverName; }
	}
}
