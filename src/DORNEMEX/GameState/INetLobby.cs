using DORNEMEX.Types;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// The race rules of an online lobby.
	/// </summary>
	public interface INetLobby
	{
		TrackSettingsConfig.FlagSettingsType flagSetting { get; }
		TrackSettingsConfig.WearFactorType wearFactor { get; }
		int numLaps { get; }
		string drivingBackwardsRule { get; }
		PhysType.StageConfiguration stageCfg { get; }
	}
}
