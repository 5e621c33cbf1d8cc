/*
 * Loops each frame over left, right and accept input. Accepting the controller card returns
 * CONTROLLER at once. Accepting the wheel card first runs the wheel setup screen and returns WHEEL
 * only if that screen reports accept.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.Intro_WheelSetup;

namespace DORNEMEX.UI.Screens.Intro_InputSelection
{
	public class Intro_InputSelectionReturn : HandlerReturn
	{
		public enum ReturnValue
		{
			CONTROLLER = 0,
			WHEEL = 1,
		}

		public ReturnValue selection;
	}

	public class Intro_InputSelectionHandler : AMachScreenHandler< Intro_InputSelectionReturn >
	{
		public Intro_InputSelectionHandler()
			: base (typeof(Intro_InputSelection).ToString())
		{}

		protected override IEnumerator mach_update()
		{
			bool	should_exit = false;

			while( !should_exit )
			{
				// LEFT and RIGHT are separate checks, so both can act within the same frame.
				if( m_input_state.LEFT )
				{
					yield return m_screen.DoAction( "SelectLeft" );
				}
				if( m_input_state.RIGHT )
				{
					yield return m_screen.DoAction( "SelectRight" );
				}
				if( m_input_state.ACCEPT_BTN )
				{

					Intro_InputSelectionReturn ret_val = new Intro_InputSelectionReturn();
					// Any selection other than 0 counts as the wheel.
					if( m_screen.GetValue< int >( "GetSelection" ) == 0 )
					{
						ret_val.selection = Intro_InputSelectionReturn.ReturnValue.CONTROLLER;
						SetReturnValue( ret_val );
						should_exit = true;
					}
					else
					{
						ret_val.selection = Intro_InputSelectionReturn.ReturnValue.WHEEL;
						Intro_WheelSetupHandler wheel_setup_handler = new Intro_WheelSetupHandler();
						yield return MachUIWindowManager.DoScreen( wheel_setup_handler );

						Intro_WheelSetupReturn wheel_setup_return = wheel_setup_handler.GetReturnValue();
						// If wheel setup is declined, should_exit stays false and the loop resumes
						// on this screen so the player can choose again.
						if( wheel_setup_return.accept == true ) {
							SetReturnValue( ret_val );
							should_exit = true;
						}
					}
				}

				// Waits one frame on every pass, including after an action has played.
				yield return null;
			}
		}

		public override Intro_InputSelectionReturn GetExitValue() 
		{
			return new Intro_InputSelectionReturn(); 
		}
	}
}
