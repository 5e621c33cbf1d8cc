using System;

namespace DORNEMEX.Input
{
	/// <summary>
	/// The buttons of a controller, by where they sit rather than what they do.
	/// </summary>
	public enum ControllerDigitalControlType
	{
		SOUTH,
		EAST,
		WEST,
		NORTH,
		DPAD_UP,
		DPAD_DOWN,
		DPAD_LEFT,
		DPAD_RIGHT,
		L_BUMPER,
		R_BUMPER,
		START,
		SELECT,
		SHIFT_1,
		SHIFT_2,
		SHIFT_3,
		SHIFT_4,
		SHIFT_5,
		SHIFT_R,
		NUM_CONTROLLER_DIGITAL_CONTROLS,
	}

	public enum ControllerAnalogControlType
	{
		L_STICK_X,
		L_STICK_Y,
		R_STICK_X,
		R_STICK_Y,
		L_TRIGGER,
		R_TRIGGER,
		CLUTCH_PEDAL,
		NUM_CONTROLLER_ANALOG_CONTROLS,
	}

	/// <summary>
	/// A raw snapshot of one or more devices: buttons and axes.
	/// </summary>
	public class VirtualControllerState
	{
		readonly bool[] m_buttons = new bool[(int)ControllerDigitalControlType.NUM_CONTROLLER_DIGITAL_CONTROLS];
		readonly float[] m_analogs = new float[(int)ControllerAnalogControlType.NUM_CONTROLLER_ANALOG_CONTROLS];

		public void Clear()
		{
			Array.Clear(m_buttons, 0, m_buttons.Length);
			Array.Clear(m_analogs, 0, m_analogs.Length);
		}

		public void Copy(VirtualControllerState s)
		{
			Array.Copy(s.m_buttons, m_buttons, m_buttons.Length);
			Array.Copy(s.m_analogs, m_analogs, m_analogs.Length);
		}

		/// <summary>
		/// A button is down if it is down on either state; an axis takes whichever value is
		/// further from rest.
		/// </summary>
		public void Merge(VirtualControllerState s)
		{
			for (int i = 0; i < m_buttons.Length; ++i)
			{
				m_buttons[i] |= s.m_buttons[i];
			}
			for (int i = 0; i < m_analogs.Length; ++i)
			{
				if (Math.Abs(s.m_analogs[i]) > Math.Abs(m_analogs[i]))
				{
					m_analogs[i] = s.m_analogs[i];
				}
			}
		}

		public bool GetButton(ControllerDigitalControlType c) { return m_buttons[(int)c]; }
		public void SetButton(ControllerDigitalControlType c, bool down) { m_buttons[(int)c] = down; }
		public float GetAnalog(ControllerAnalogControlType c) { return m_analogs[(int)c]; }
		public void SetAnalog(ControllerAnalogControlType c, float value) { m_analogs[(int)c] = value; }
	}
}
