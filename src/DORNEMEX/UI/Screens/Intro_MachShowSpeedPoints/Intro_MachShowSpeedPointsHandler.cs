/*
 * An acknowledgment popup that also drives the profile speed points display. Before the base
 * transition it shows the arrow and fades in the group; when accept is pressed it hides the arrow
 * and exits with an empty return value.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.UIWorld;

namespace DORNEMEX.UI.Screens.Intro_MachShowSpeedPoints
{
	public class Intro_MachShowSpeedPointsReturn : HandlerReturn
	{
	}

	public class Intro_MachShowSpeedPointsHandler : AMachScreenHandler< Intro_MachShowSpeedPointsReturn >
	{
		public Intro_MachShowSpeedPointsHandler()
			: base (typeof(Intro_MachShowSpeedPoints).ToString())
		{}

		protected override IEnumerator mach_transition_on()
		{
			// Both calls run before the base transition starts, so the arrow and group are already
			// requested when the popup animates in.
			UIW_UIWorld.ShowProfileSpeedPointsArrow();
			UIW_UIWorld.FadeInProfileSpeedPointsGroup();

			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update()
		{
			bool should_exit = false;
			while( !should_exit )
			{
				if( m_input_state.ACCEPT_BTN )
				{
					SetReturnValue( new Intro_MachShowSpeedPointsReturn() );
					// Only the arrow is hidden here; this handler makes no call to hide the group.
					UIW_UIWorld.HideProfileSpeedPointsArrow();
					should_exit = true;
				}
				else
				{
					yield return null;
				}
			}
		}

		public override Intro_MachShowSpeedPointsReturn GetExitValue() 
		{
			return new Intro_MachShowSpeedPointsReturn(); 
		}
	}
}
