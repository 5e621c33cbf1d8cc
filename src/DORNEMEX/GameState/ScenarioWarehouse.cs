using System.Collections.Generic;

namespace DORNEMEX.GameState
{
	public interface IScenarioPack
	{
		DORNEMEXScenario GetScenario(int idx);
		void UnlockScenario(int idx);
	}

	/// <summary>
	/// The challenges of the game data; which of them the player has unlocked is kept in the
	/// player's state.
	/// </summary>
	public class ScenarioPack : IScenarioPack
	{
		public DORNEMEXScenario GetScenario(int idx) { return GameDataProvider.loaded.scenarioList[idx]; }

		public void UnlockScenario(int idx)
		{
			List<int> unlocked = GSProxy.playerState.unlockedScenarios;
			if (!unlocked.Contains(idx))
			{
				unlocked.Add(idx);
			}
		}
	}

	public static class ScenarioWarehouse
	{
		static readonly IScenarioPack s_default_pack = new ScenarioPack();

		public static IScenarioPack GetDefaultPack() { return s_default_pack; }
	}
}
