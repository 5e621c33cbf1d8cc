/*
 * Keeps the welcome popup up until accept is pressed, checking once per frame, then returns an
 * empty value.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Intro_MachWelcome
{
	public class Intro_MachWelcomeReturn : HandlerReturn
	{
	}

	public class Intro_MachWelcomeHandler : AMachScreenHandler< Intro_MachWelcomeReturn >
	{
		public Intro_MachWelcomeHandler()
			: base (typeof(Intro_MachWelcome).ToString())
		{}

		protected override IEnumerator mach_update()
		{
			bool should_exit = false;
			while( !should_exit )
			{
				if( m_input_state.ACCEPT_BTN )
				{
					SetReturnValue( new Intro_MachWelcomeReturn() );
					should_exit = true;
				}
				else
				{
					yield return null;
				}
			}
		}

		public override Intro_MachWelcomeReturn GetExitValue() 
		{
			return new Intro_MachWelcomeReturn(); 
		}
	}
}
