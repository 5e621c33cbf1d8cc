/*
 * Asks the player to choose a gamepad or a wheel. The button ids Gamepad and Wheel, capitalised or
 * all lower case, queue an exit notification carrying use_wheel. The handler copies that flag into
 * its RetVal and exits. Other ids and other notification types do nothing.
 */
using System.Collections;

namespace DORNEMEX.UI.Screens.Options_ControllerGamepadOrWheel
{
    // Source: Scene "UI_Options_ControllerGamepadOrWheel"
	public class Options_ControllerGamepadOrWheel : StandardScreen
	{
        protected override void SS_HandleButton(string id)
        {
            Options_ControllerGamepadOrWheelScreenExitNotification exit_notif = null;
            switch ( id )
            {
                // Only these exact spellings match. A variant such as GAMEPAD falls to default and
                // is ignored.
                case "Gamepad":
                case "gamepad":
                {
                        exit_notif = new Options_ControllerGamepadOrWheelScreenExitNotification();
                        exit_notif.use_wheel = false;
                        QueueNotification( exit_notif );
                    }
                    break;
                case "Wheel":
                case "wheel":
                {
                        exit_notif = new Options_ControllerGamepadOrWheelScreenExitNotification();
                        exit_notif.use_wheel = true;
                        QueueNotification( exit_notif );
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public class Options_ControllerGamepadOrWheelScreenCommand : ScreenCommand
	{
	}
	
	public class Options_ControllerGamepadOrWheelScreenNotification : ScreenNotification
	{
	}
	
	public class Options_ControllerGamepadOrWheelScreenExitNotification : Options_ControllerGamepadOrWheelScreenNotification
	{
        /// <summary>
        /// Defaults to false, so a notification created without setting the flag selects the
        /// gamepad.
        /// </summary>
        public bool use_wheel = false;
	}
	
	public class Options_ControllerGamepadOrWheelHandler : AScreenHandler<Options_ControllerGamepadOrWheelScreenCommand, Options_ControllerGamepadOrWheelScreenNotification>
	{
		public RetVal retval = new RetVal();
		public Options_ControllerGamepadOrWheelHandler() : base(typeof(Options_ControllerGamepadOrWheel).ToString())
		{
		}

		protected override IEnumerator HandleNotify( Options_ControllerGamepadOrWheelScreenNotification msg )
		{
			// The as-cast lets notifications of the base type pass without exiting.
			var m = msg as Options_ControllerGamepadOrWheelScreenExitNotification;
			if ( m != null )
			{
                retval.use_wheel = m.use_wheel;
                Exit();
			}

			yield break;
		}

		public class RetVal
		{
            /// <summary>
            /// Stays false unless a Wheel choice arrives.
            /// </summary>
            public bool use_wheel = false;
		}
	}
}
