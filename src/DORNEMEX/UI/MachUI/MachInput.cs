/*
 * Holds one frame of UI presses as flags. Read overwrites every flag from the player's button
 * hits, so nothing carries over from an earlier read, and Clear sets them all false so a screen
 * not on top reads no press.
 */
using DORNEMEX.Input;

namespace DORNEMEX.UI.MachUI
{
	/// <summary>
	/// The focused player's UI presses this frame.
	/// </summary>
	public class MachInput
	{
		public bool ACCEPT_BTN;
		public bool CANCEL_BTN;
		public bool ALT1_BTN;
		public bool ALT2_BTN;
		public bool UP;
		public bool DOWN;
		public bool LEFT;
		public bool RIGHT;
		public bool LEFT_BUMPER;
		public bool RIGHT_BUMPER;
		public bool START;

		internal void Read(IPlayerControls p)
		{
			ACCEPT_BTN = p.ButtonHit(GameDigitalControlType.UI_ACCEPT);
			CANCEL_BTN = p.ButtonHit(GameDigitalControlType.UI_CANCEL);
			ALT1_BTN = p.ButtonHit(GameDigitalControlType.UI_ALT_1);
			ALT2_BTN = p.ButtonHit(GameDigitalControlType.UI_ALT_2);
			UP = p.ButtonHit(GameDigitalControlType.UI_UP);
			DOWN = p.ButtonHit(GameDigitalControlType.UI_DOWN);
			LEFT = p.ButtonHit(GameDigitalControlType.UI_LEFT);
			RIGHT = p.ButtonHit(GameDigitalControlType.UI_RIGHT);
			// The bumper flags come from the previous-page and next-page controls.
			LEFT_BUMPER = p.ButtonHit(GameDigitalControlType.UI_PREV_PAGE);
			RIGHT_BUMPER = p.ButtonHit(GameDigitalControlType.UI_NEXT_PAGE);
			START = p.ButtonHit(GameDigitalControlType.UI_START);
		}

		internal void Clear()
		{
			ACCEPT_BTN = CANCEL_BTN = ALT1_BTN = ALT2_BTN = false;
			UP = DOWN = LEFT = RIGHT = false;
			LEFT_BUMPER = RIGHT_BUMPER = START = false;
		}
	}
}
