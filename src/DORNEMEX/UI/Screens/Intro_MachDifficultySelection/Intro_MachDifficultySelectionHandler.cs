/*
 * Loops each frame over left, right and accept. On accept it reads the screen's selection, maps 0
 * to NORMAL and any other value to EXPERT, and exits with that value.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Intro_MachDifficultySelection
{
	public class Intro_MachDifficultySelectionReturn : HandlerReturn
	{
		public enum ReturnValue
		{
			NORMAL = 0,
			EXPERT = 1,
		}

		public ReturnValue selection;
	}

	public class Intro_MachDifficultySelectionHandler : AMachScreenHandler< Intro_MachDifficultySelectionReturn >
	{
		public Intro_MachDifficultySelectionHandler()
			: base (typeof(Intro_MachDifficultySelection).ToString())
		{}

		protected override IEnumerator mach_update()
		{
			bool	should_exit = false;

			while( !should_exit )
			{
				// LEFT and RIGHT are independent checks, so both moves can happen in one frame.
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
					Intro_MachDifficultySelectionReturn ret_val = new Intro_MachDifficultySelectionReturn();
					if( m_screen.GetValue< int >( "GetSelection" ) == 0 )
					{
						ret_val.selection = Intro_MachDifficultySelectionReturn.ReturnValue.NORMAL;
					}
					else
					{
						ret_val.selection = Intro_MachDifficultySelectionReturn.ReturnValue.EXPERT;
					}

					SetReturnValue( ret_val );
					should_exit = true;
				}

				// Waits one frame per pass, so input is re-read only on the next frame, even after
				// a move.
				yield return null;
			}
		}

		public override Intro_MachDifficultySelectionReturn GetExitValue() 
		{
			return new Intro_MachDifficultySelectionReturn(); 
		}
	}
}
