/*
 * Drives the axis-mapping popup. It fills the body text with the mapping target and hides both
 * prompts. After one second it shows the axis text and the accept and cancel prompts. Only then
 * does input count: accept returns accept true, and cancel leaves accept false.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using System.Collections.Generic;
using UnityEngine;

namespace DORNEMEX.UI.Screens.Popups.Options_MapAxis_Popup
{
	public class Options_MapAxis_PopupReturn: HandlerReturn
	{
		public bool accept;
	}

	public class Options_MapAxis_PopupHandler : AMachScreenHandler<Options_MapAxis_PopupReturn>
	{
		private string m_mapping_destination;
		private Options_MapAxis_PopupReturn retval = new Options_MapAxis_PopupReturn();

		public Options_MapAxis_PopupHandler(string map_destination) :
			base(typeof(Options_MapAxis_Popup).ToString())
		{
			m_mapping_destination = map_destination;
		}

		protected override void mach_init()
		{
			// The shared retval is set before base initialization, so leaving before accept
			// returns it with accept false.
			SetReturnValue(retval);
			base.mach_init();

			var body_text = "Push the axis you want to map to " + m_mapping_destination +
			                " all the way to the end and then return it to the center.";
			m_screen.DoImmediateAction<string>("SetBodyText", body_text);

			m_screen.DoImmediateAction<bool>("DisplayAcceptButton", false);
			m_screen.DoImmediateAction<bool>("DisplayCancelButton", false);
		}

		/**
		 * The mach_update is the primary method iterated each frame. Do not use
		 * Unity's Update function.
		 */
		protected override IEnumerator mach_update()
		{
			var should_exit = false;
			bool axis_mapped = false;
			float test_timer = 1.0f;

			while (!should_exit)
			{
				// Input is ignored until the timer runs out, including on the frame where it does.
				if (axis_mapped == false)
				{
					// Subtracting each frame's time means that at 60 frames per second the
					// one-second timer expires after about 60 frames.
					test_timer -= Time.deltaTime;
					axis_mapped = (test_timer <= 0.0f);
					if(axis_mapped == true)
					{
						string axis_text = "Device name, button #";
						m_screen.DoImmediateAction<string>("SetAxisText", axis_text);
						m_screen.DoImmediateAction<bool>("DisplayAcceptButton", true);
						m_screen.DoImmediateAction<bool>("DisplayCancelButton", true);
					}
				}
				else if (m_input_state.ACCEPT_BTN)// A-Button; Continue
				{
					retval.accept = true;
					SetReturnValue(retval);
					should_exit = true;
				}
				else if (m_input_state.CANCEL_BTN)
				{
					should_exit = true;
				}
				yield return null;
			}
		}

		public override Options_MapAxis_PopupReturn GetExitValue()
		{
			// Returns a fresh object whose accept is false.
			return new Options_MapAxis_PopupReturn();
		}
	}
}
