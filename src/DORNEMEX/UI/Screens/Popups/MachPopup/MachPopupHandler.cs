/*
 * Handler for the generic popup. The constructors pick the title, message, button texts and which
 * buttons are shown, mach_transition_on sends these to the screen as PopupDisplayParams, and
 * mach_update waits for a shown button to be pressed. Accept sets accept = true, while cancel or a
 * forced cancel sets accept = false, and both clear input first. Whether the off transition blocks
 * is taken from the is_last_popup flag given to the constructor.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.UIStateMachine;

namespace DORNEMEX.UI.Screens.Popups.MachPopup
{
    public class MachPopupReturn : HandlerReturn
    {
        public bool accept;
    }

    public class MachPopupHandler : AMachScreenHandler<MachPopupReturn>
    {
        private PopupButtonState m_accept_state;
        private PopupButtonState m_cancel_state;
        /// <summary>
        /// Set by ForceCancel and treated like a cancel press on the next update, but only when the
        /// cancel button is shown.
        /// </summary>
        private bool m_auto_cancel;

        public MachPopupReturn retval = new MachPopupReturn();
        private string m_title = "Save Changes";
        private string m_message = "Would you like to save your changes?";
        private string m_accept_text = "Accept";
        private string m_cancel_text = "Cancel";

        /// <summary>
        /// Copied into m_should_block_on_transtion_off when the popup closes.
        /// </summary>
        private bool m_close_darkener = true;

        public MachPopupHandler() : base(typeof(MachPopup).ToString()) { }

        /// <summary>
        /// Message-only form: cancel is hidden, and the accept state stays at its field default
        /// with the text Accept.
        /// </summary>
        public MachPopupHandler(string title, string message, bool is_last_popup = true)
            : base(typeof(MachPopup).ToString())
        {
            m_title = title;
            m_message = message;
            m_cancel_state = PopupButtonState.HIDE;
            m_close_darkener = is_last_popup;
        }
		
        public MachPopupHandler(string title, string message, string accept_text, bool is_last_popup = true) : base(typeof(MachPopup).ToString())
        {
            m_title = title;
            m_message = message;
            m_accept_state = PopupButtonState.SHOW;
            m_accept_text = accept_text;
            m_cancel_state = PopupButtonState.HIDE;
            m_cancel_text = string.Empty;
            m_close_darkener = is_last_popup;
        }
        
        /// <summary>
        /// An empty accept text hides the accept button, so passing string.Empty gives a
        /// cancel-only popup; in this form cancel is always shown.
        /// </summary>
        public MachPopupHandler(string title, string message, string accept_text, string cancel_text, bool is_last_popup = true) : base(typeof(MachPopup).ToString())
        {
            m_title             = title;
            m_message           = message;

			if (accept_text == string.Empty)
				m_accept_state = PopupButtonState.HIDE;
			else
                m_accept_state  = PopupButtonState.SHOW;

            m_accept_text       = accept_text;

            m_cancel_state      = PopupButtonState.SHOW;
            m_cancel_text       = cancel_text;
            m_close_darkener    = is_last_popup;
        }

        /// <summary>
        /// Lets other code close the popup as if cancel had been pressed.
        /// </summary>
        public void ForceCancel()
        {
            m_auto_cancel = true;
        }

        protected override IEnumerator mach_transition_on()
        {
            var displayInfo = new PopupDisplayParams(m_title, m_message, m_accept_state, m_accept_text, m_cancel_state, m_cancel_text);
            yield return m_screen.DoAction("SetDisplay", displayInfo);
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;

            while (!should_exit)
            {
                // A press only counts for a button whose state is SHOW, and accept is checked
                // before cancel.
                if (m_input_state.ACCEPT_BTN && m_accept_state == PopupButtonState.SHOW)
                {
                    ClearInput();
                    retval.accept = true;
                    should_exit = true;
                    SetReturnValue(retval);
                    // Continue returns to the loop test, which ends the loop without yielding
                    // another frame.
                    continue;
                }
                else if ((m_auto_cancel || m_input_state.CANCEL_BTN) && m_cancel_state == PopupButtonState.SHOW)
                {
                    ClearInput();
                    retval.accept = false;
                    should_exit = true;
                    SetReturnValue(retval);
                    continue;
                }
                else
                {
                   yield return null;
                }
            }
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            m_should_block_on_transtion_off = m_close_darkener;
            yield return base.mach_transition_off();
        }

        /// <summary>
        /// Returns a new object whose accept is false by default.
        /// </summary>
        public override MachPopupReturn GetExitValue()
        {
            return new MachPopupReturn();
        }
    }

    /// <summary>
    /// Values the handler passes to the MachPopup screen's SetDisplay action; a state of HIDE hides
    /// that button.
    /// </summary>
    public struct PopupDisplayParams
    {
        public string titleText;
        public string messageText;
        public PopupButtonState acceptState;
        public PopupButtonState cancelState;
        public string acceptText;
        public string cancelText;

        public PopupDisplayParams(string title_text, string message_text, PopupButtonState accept_state, string accept_text, PopupButtonState cancel_state, string cancel_text)
        {
            titleText = title_text;
            messageText = message_text;
            acceptState = accept_state;
            cancelState = cancel_state;
            acceptText = accept_text;
            cancelText = cancel_text;
        }
    }
}
