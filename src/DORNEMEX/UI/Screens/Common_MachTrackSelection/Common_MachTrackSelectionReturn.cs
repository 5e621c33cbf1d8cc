/*
 * Carries the track selection result: next state (BACK unless set), chosen event, and challenge
 * scenario index (-1 if none).
 */
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachTrackSelection
{
	public class Common_MachTrackSelectionReturn : HandlerReturn
	{
		public enum STATE
		{
			NONE,
			BACK,
			ACCEPT,
			SETTINGS,
			TIME,
			CHALLENGE,
		}

		public EventId eventID;
		public STATE next_state = STATE.BACK;
		public int scenarioIdx = -1;
	}
}
