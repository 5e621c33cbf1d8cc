using DORNEMEX.Globals;
using DORNEMEX.Input;

namespace DORNEMEX
{
	public static class InputSys
	{
		static IInputSystem s_input;
		static MessageRelay s_relay;

		/// <summary>
		/// The one input system. It runs on the relay's update events, so a new relay (a new run
		/// of the app) gets a new input system.
		/// </summary>
		public static IInputSystem Global()
		{
			if (s_input == null || s_relay != MessageRelay.Instance)
			{
				s_relay = MessageRelay.Instance;
				s_input = new DORNEMEXInput2();
			}
			return s_input;
		}
	}
}
