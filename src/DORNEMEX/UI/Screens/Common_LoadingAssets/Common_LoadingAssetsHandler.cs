using System.Collections;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_LoadingAssets
{
	public class Common_LoadingAssetsReturn : HandlerReturn
	{
	}

	/// <summary>
	/// Shows its text while the routine runs, and goes when it ends; it takes no input.
	/// </summary>
	public class Common_LoadingAssetsHandler : AMachScreenHandler<Common_LoadingAssetsReturn>
	{
		readonly IEnumerator m_routine;
		readonly string m_text;

		public Common_LoadingAssetsHandler(IEnumerator routine, string text) : base(typeof(Common_LoadingAssets).ToString())
		{
			m_routine = routine;
			m_text = text;
		}

		protected override void mach_init()
		{
			m_screen.DoImmediateAction("SetText", m_text);
		}

		protected override IEnumerator mach_update()
		{
			yield return m_routine;
		}

		public override Common_LoadingAssetsReturn GetExitValue()
		{
			return new Common_LoadingAssetsReturn();
		}
	}
}
