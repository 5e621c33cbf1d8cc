/*
 * Defines the game's actions, apart from physical buttons, and holds one player's values for them.
 * GameControllerState keeps a bool per digital action and a float per analog action, in two arrays
 * indexed by the enum values and sized by the NUM_ entries. Clear zeroes both arrays, Copy
 * overwrites both from another state, and the getters and setters each touch a single slot.
 */
using System;

namespace DORNEMEX.Input
{
	/// <summary>
	/// Game actions. Every UI control sits from UI_UP to the end, so hits and repeats are tracked
	/// for them alone.
	/// </summary>
	public enum GameDigitalControlType
	{
		PAUSE,
		TOGGLE_MIRROR,
		RACE_INFO,
		CAR_INFO,
		CHANGE_VIEW,
		SHIFT_UP,
		SHIFT_DOWN,
		HELP,
		FREE_SHIFT_R,
		FREE_SHIFT_1,
		FREE_SHIFT_2,
		FREE_SHIFT_3,
		FREE_SHIFT_4,
		FREE_SHIFT_5,
		BLIMP_R_BUMPER,
		BLIMP_DPAD_LEFT,
		BLIMP_DPAD_RIGHT,
		BLIMP_DPAD_UP,
		BLIMP_DPAD_DOWN,
		REPLAY_FF,
		REPLAY_REW,
		REPLAY_PAUSE,
		UI_UP,
		UI_DOWN,
		UI_LEFT,
		UI_RIGHT,
		UI_ANALOG_UP,
		UI_ANALOG_DOWN,
		UI_ANALOG_LEFT,
		UI_ANALOG_RIGHT,
		UI_DIGITAL_UP,
		UI_DIGITAL_DOWN,
		UI_DIGITAL_LEFT,
		UI_DIGITAL_RIGHT,
		UI_ACCEPT,
		UI_CANCEL,
		UI_ALT_1,
		UI_ALT_2,
		UI_START,
		UI_SELECT,
		UI_NEXT_PAGE,
		UI_PREV_PAGE,
		UI_SCROLL_UP,
		UI_SCROLL_DOWN,
		UI_SKIP_ANIMATION,
		/// <summary>
		/// Must stay last, since its value is the count that sizes m_buttons, so a new action goes
		/// above it.
		/// </summary>
		NUM_GAME_DIGITAL_CONTROLS,
	}

	public enum GameAnalogControlType
	{
		STEER,
		STEER_LEFT,
		STEER_RIGHT,
		THROTTLE,
		BRAKE,
		CLUTCH,
		LOOK,
		LOOK_LEFT,
		LOOK_RIGHT,
		BLIMP_R_TRIGGER,
		BLIMP_L_STICK_X,
		BLIMP_L_STICK_Y,
		BLIMP_R_STICK_X,
		BLIMP_R_STICK_Y,
		REPLAY_SHUTTLE,
		/// <summary>
		/// Plays the same role for m_analogs; new analog actions go above it.
		/// </summary>
		NUM_GAME_ANALOG_CONTROLS,
	}

	public interface IGameControllerState
	{
		/// <summary>
		/// Only analog reads are exposed here; reading buttons needs GameControllerState itself.
		/// </summary>
		float GetAnalog(GameAnalogControlType c);
	}

	/// <summary>
	/// The game actions of one player for one update.
	/// </summary>
	public class GameControllerState : IGameControllerState
	{
		readonly bool[] m_buttons = new bool[(int)GameDigitalControlType.NUM_GAME_DIGITAL_CONTROLS];
		readonly float[] m_analogs = new float[(int)GameAnalogControlType.NUM_GAME_ANALOG_CONTROLS];

		public void Clear()
		{
			Array.Clear(m_buttons, 0, m_buttons.Length);
			Array.Clear(m_analogs, 0, m_analogs.Length);
		}

		public void Copy(GameControllerState s)
		{
			Array.Copy(s.m_buttons, m_buttons, m_buttons.Length);
			Array.Copy(s.m_analogs, m_analogs, m_analogs.Length);
		}

		/// <summary>
		/// Passing a NUM_ value indexes one past the end and throws IndexOutOfRangeException.
		/// </summary>
		public bool GetButton(GameDigitalControlType c) { return m_buttons[(int)c]; }
		public void SetButton(GameDigitalControlType c, bool down) { m_buttons[(int)c] = down; }
		public float GetAnalog(GameAnalogControlType c) { return m_analogs[(int)c]; }
		public void SetAnalog(GameAnalogControlType c, float value) { m_analogs[(int)c] = value; }
	}
}
