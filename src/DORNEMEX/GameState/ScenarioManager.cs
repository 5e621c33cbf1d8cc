namespace DORNEMEX.GameState
{
	/// <summary>
	/// The challenge being played, if any. It is not saved.
	/// </summary>
	public class ScenarioManager
	{
		DORNEMEXScenario m_current_scenario;

		public DORNEMEXScenario GetCurrentScenario() { return m_current_scenario; }

		/// <summary>
		/// Null clears it.
		/// </summary>
		public void SetCurrentScenario(DORNEMEXScenario scenario) { m_current_scenario = scenario; }
	}
}
