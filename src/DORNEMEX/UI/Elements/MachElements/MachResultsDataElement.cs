using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A driver's row of a results list: the driver, the position and points as shown, the car
	/// number, and whether the driver is the player. Position and driver together are its id.
	/// </summary>
	public class MachResultsDataElement : IMachMenuButtonDisplayable
	{
		public readonly string driverName;
		public readonly string position;
		public readonly string points;
		public readonly Sprite driverNumberImg;
		public readonly bool isPlayer;

		public MachResultsDataElement(string driver_name, string position, string points, Sprite driver_number_img, bool is_player)
		{
			driverName = driver_name;
			this.position = position;
			this.points = points;
			driverNumberImg = driver_number_img;
			isPlayer = is_player;
		}

		public string GetId() { return position + " " + driverName; }
		public string GetLabel() { return driverName; }
	}
}
