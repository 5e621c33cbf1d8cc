/*
 * Shows a screen for an unrecognised controller together with a file location, and closes when any
 * device presses the south button. The handler's OnEnter waits for the base entry, then queues an
 * UpdateFilename command with the path given to its constructor and waits for it. The screen
 * writes that path into its text field. Each frame the screen polls input and queues an exit
 * notification, and the handler exits when it receives one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using DORNEMEX.Input;

namespace DORNEMEX.UI.Screens.Intro_UnknownController
{
    // Source: Scene "UI_Player_Unknown_Controller"
	public class Intro_UnknownController : StandardScreen
	{
        [SerializeField] UnityEngine.UI.Text m_main_text;
        [SerializeField] UnityEngine.UI.Text m_file_location_text;

        protected override void SS_Awake()
        {
            UI.UIWorld.UIW_UIWorld.ForceHideProfileBar();
        }

        protected override void SS_Start()
        {
            base.SS_Start();
        }

        protected override void SS_HandleButton( string id )
        {
            switch ( id )
            {
                default:
                    break;
            }
        }
        protected override IEnumerator SS_HandleCommand( ScreenCommand command )
		{
			// UpdateFilename is also passed on to the base handler after the text is set, as are
			// all other commands.
			if ( command is UpdateFilename )
			{
				m_file_location_text.text = ( (UpdateFilename)command ).m_location_name;
			}
			yield return base.SS_HandleCommand( command );
		}

        protected override void ScreenUpdate()
        {
            base.ScreenUpdate();
            // Polled every frame, so holding the button queues a notification on each frame until
            // the screen closes.
            if ( InputSys.Global().FindDevicePressingButton( ControllerDigitalControlType.SOUTH ) != null )
            {
                QueueNotification( new Intro_UnknownControllerScreenExitNotification() );
            }
        }
    }

    public class Intro_UnknownControllerScreenCommand : ScreenCommand
	{
	}

    public class UpdateFilename : Intro_UnknownControllerScreenCommand
    {
        public readonly string m_location_name;

        public UpdateFilename( string _location_name )
        {
            m_location_name = _location_name;
        }
    }

    public class Intro_UnknownControllerScreenNotification : ScreenNotification
	{
	}
	
	public class Intro_UnknownControllerScreenExitNotification : Intro_UnknownControllerScreenNotification
	{
	}

    public class Intro_UnknownControllerHandler : AScreenHandler<Intro_UnknownControllerScreenCommand, Intro_UnknownControllerScreenNotification>
	{
        /// <summary>
        /// Stays null when the parameterless constructor is used, in which case the text field is
        /// set to null.
        /// </summary>
        private string filename;

        public Intro_UnknownControllerHandler() : base(typeof(Intro_UnknownController).ToString())
		{
        }

        public Intro_UnknownControllerHandler( string file_location ) : base( typeof( Intro_UnknownController ).ToString() )
        {
            filename = file_location;
        }

        /// <summary>
        /// The filename command is queued only after base.OnEnter has finished.
        /// </summary>
        protected override IEnumerator OnEnter()
        {
            yield return base.OnEnter();
            yield return QueueCommandAndWait( new UpdateFilename( filename ) );
        }

        /// <summary>
        /// Only the exit notification ends the screen; all other notifications are ignored.
        /// </summary>
        protected override System.Collections.IEnumerator HandleNotify( Intro_UnknownControllerScreenNotification msg )
		{
			if ( msg is Intro_UnknownControllerScreenExitNotification )
			{
				Exit();
			}
			yield break;
		}
	}
}
