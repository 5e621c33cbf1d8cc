/*
 * Waits one frame at a time until accept is pressed, then sets an empty return value and ends. The
 * return type carries no data, so the only outcome is that the popup was acknowledged.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Intro_MachShowDriverLicense
{
	public class Intro_MachShowDriverLicenseReturn : HandlerReturn
	{
	}

	public class Intro_MachShowDriverLicenseHandler : AMachScreenHandler< Intro_MachShowDriverLicenseReturn >
	{
		public Intro_MachShowDriverLicenseHandler()
			: base (typeof(Intro_MachShowDriverLicense).ToString())
		{}

		protected override IEnumerator mach_update()
		{
			bool should_exit = false;
			while( !should_exit )
			{
				if( m_input_state.ACCEPT_BTN )
				{
					SetReturnValue( new Intro_MachShowDriverLicenseReturn() );
					should_exit = true;
				}
				else
				{
					yield return null;
				}
			}
		}

		public override Intro_MachShowDriverLicenseReturn GetExitValue() 
		{
			return new Intro_MachShowDriverLicenseReturn(); 
		}
	}
}
