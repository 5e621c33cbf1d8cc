using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachDriverSelection
{
	public class Common_MachDriverSelectionReturn : HandlerReturn
	{
		public enum ReturnValue
		{
			NONE,
			FORWARD,
		}

		/// <summary>
		/// NONE unless the driver was accepted.
		/// </summary>
		public ReturnValue selection = ReturnValue.NONE;
	}
}
