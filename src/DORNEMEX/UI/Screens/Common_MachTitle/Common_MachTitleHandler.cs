/*
 * Runs the title screen: each frame it polls input until a confirm or back press decides whether
 * to start or quit, and it reports that choice as the screen's return value. A change in how many
 * primary devices are registered toggles the screen's entry prompt through the "SetAllowEntry"
 * message. On entry it starts the music, clears two error states and enables entry before the base
 * transition plays.
 */
using System.Collections;

using DORNEMEX.Input;
using DORNEMEX.Platform;

using UnityEngine;

namespace DORNEMEX.UI.Screens.Common_MachTitle
{
	public class Common_MachTitleHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Common_MachTitleReturn>
	{
		/// <summary>
		/// Starts true, so the first "SetAllowEntry" sent from the update loop is the switch to
		/// false when no primary device is registered.
		/// </summary>
		private bool has_valid_controller = true;

		public Common_MachTitleHandler() : base( typeof( Common_MachTitle ).ToString() ) {}

		private bool can_show_no_valid_controllers_msg()
		{
			return true;
		}

		override protected IEnumerator mach_update()
		{
			ApplicationState.EnterScreen( ApplicationState.ScreenState.TITLE );
			bool should_exit = false;
			while (false == should_exit)
			{
				// Polled every frame, so a controller being added or removed updates the prompt
				// within one frame.
				bool now_has_a_controller = InputSys.Global().GetNumberPrimaryDevicesRegistered() > 0;
				if( now_has_a_controller != has_valid_controller )
				{
					has_valid_controller = now_has_a_controller;
					if( can_show_no_valid_controllers_msg() )
					{
						m_screen.DoImmediateAction<bool>( "SetAllowEntry", has_valid_controller );
					}
				}
				IMGIInputDevice device = InputSys.Global().FindDevicePressingButton( ControllerDigitalControlType.SOUTH );
				// On PC a confirm press from any device starts the game; other platforms go to the
				// next branch and accept only a primary device.
				if (null != device && PlatformProxy.platformFeatures.GetPlatformType().isPC)
				{
					SetReturnValue(new Common_MachTitleReturn());
					should_exit = true;
				}
				else if( null != device && device.IsPrimaryDevice() )
				{
					IPlayerControls player_input = InputSys.Global().GetPlayerControls( 0 );
					// Binds the pressing device to player 0 only once, so pressing again does not
					// associate it twice.
					if( false == player_input.HasAssociatedDevice( device ) )
					{
						player_input.AssociateDevice( device );
					}
					ClearInput();
					SetReturnValue(new Common_MachTitleReturn());
					should_exit = true;
					m_trans_off_waits_for_next_screen = false;//change this b.c. we go to a new screen.
					// The later SetReturnValue call replaces the one made just above it, so the
					// value returned is the one with please_quit false.
					SetReturnValue(new Common_MachTitleReturn() { please_quit = false });
				}
				else if (null != InputSys.Global().FindDevicePressingButton(ControllerDigitalControlType.EAST))
				{
					ClearInput();
					SetReturnValue(new Common_MachTitleReturn() { please_quit = true });
					should_exit = true;
				}
				// The frame that sets should_exit does not yield, so the loop ends right away.
				if (!should_exit)
				{
					yield return null;
				}
			}
		}

		public override Common_MachTitleReturn GetExitValue()
		{
			return new Common_MachTitleReturn();
		}
		
		override protected IEnumerator mach_transition_on()
		{
			MusicPlayer.StartMusic( 6.0f );
			
			if( ApplicationState.ErrorState.NO_USER == ApplicationState.GetErrorState()
				|| ApplicationState.ErrorState.SAVE_VERSION_MISMATCH == ApplicationState.GetErrorState())
			{
				// Only these two error states are cleared on reaching the title; any other error
				// state is left set.
				ApplicationState.ClearErrorState();
			}

			// Entry starts allowed; the update loop turns it off only after it sees the primary
			// device count change.
			m_screen.DoImmediateAction<bool>( "SetAllowEntry", true );

			yield return base.mach_transition_on();
		}
		
		
	}
}
