using System.Text.Json;
using UnityEngine;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// A voice that calls the race from the spotter's stand.
	/// </summary>
	public interface ISpotterInfo
	{
		string spotterName { get; set; }
	}

	public class SpotterInfo : ISpotterInfo
	{
		public string spotterName { get; set; }
	}

	/// <summary>
	/// The spotters the game has (the "Spotters" data), and the one the player's settings name.
	/// </summary>
	public static class SpotterManager
	{
		const string RESOURCE = "Spotters";

		public static ISpotterInfo[] GetAllSpotters()
		{
			return JsonSerializer.Deserialize<SpotterInfo[]>(Resources.Load<TextAsset>(RESOURCE).text);
		}

		/// <summary>
		/// The spotter the settings name, or the first one when they name none that exists.
		/// </summary>
		public static ISpotterInfo GetCurrentSpotter()
		{
			ISpotterInfo[] spotters = GetAllSpotters();
			string name = GSProxy.playerState.GetSettingsData().spotter;
			foreach (ISpotterInfo spotter in spotters)
			{
				if (spotter.spotterName == name)
				{
					return spotter;
				}
			}
			return spotters[0];
		}
	}
}
