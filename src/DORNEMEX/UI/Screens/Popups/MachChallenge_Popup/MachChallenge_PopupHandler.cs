/*
 * Handler for the challenge popup. It builds display parameters from the scenario passed to the
 * constructor, sends them to the screen before the transition on, and then polls input until
 * accept or cancel. Accept returns accept = true and asks the screen to skip its off transition,
 * while cancel returns accept = false and keeps the normal off animation.
 * ChallengePopupDisplayParams carries the scenario plus the text and the show or hide state of
 * each button.
 */
using System.Collections;

using DORNEMEX;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.UIStateMachine;

namespace DORNEMEX.UI.Screens.Popups.MachChallenge_Popup
{
    public class MachChallenge_PopupReturn : HandlerReturn
    {
        public bool accept;
    }

    public class MachChallenge_PopupHandler : AMachScreenHandler<MachChallenge_PopupReturn>
    {
        enum UpdateState
        {
            UPDATE,
            EXIT
        }

        private UpdateState m_update_state;

        private Challenge_PopupButtonState m_accept_state;
        private Challenge_PopupButtonState m_cancel_state;
        private DORNEMEXScenario m_scenario;

        public MachChallenge_PopupReturn retval = new MachChallenge_PopupReturn();
        private string m_accept_text = "Play Now";
        private string m_cancel_text = "Exit";

        public MachChallenge_PopupHandler(DORNEMEXScenario _scenario) : base(typeof(MachChallenge_Popup).ToString())
        {
            m_scenario = _scenario;
        }

        protected override IEnumerator mach_transition_on()
        {
            // Display data is sent before the base transition so the popup is filled in before it
            // animates on.
            var display_params = new ChallengePopupDisplayParams(m_scenario, m_accept_state, m_accept_text, m_cancel_state, m_cancel_text);
            yield return m_screen.DoAction("SetDisplay", display_params);
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            // The loop only yields a frame when no button was pressed; once EXIT is set, it ends
            // without waiting.
            while (m_update_state != UpdateState.EXIT)
            {
                switch (m_update_state)
                {
                    case UpdateState.UPDATE:
                        if (m_input_state.ACCEPT_BTN)
                        {
                            retval.accept = true;
                            m_update_state = UpdateState.EXIT;
                            SetReturnValue(retval);
                            // Skipping the off transition applies only on accept.
                            m_screen.SetSkipTransitionOff (true);
                        }
                        else if (m_input_state.CANCEL_BTN)
                        {
                            retval.accept = false;
                            m_update_state = UpdateState.EXIT;
                            SetReturnValue(retval);
                        }
						else
							yield return null;
                        break;
                }
            }

            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off ();
        }

        /// <summary>
        /// Returns a new object whose accept is false by default.
        /// </summary>
        public override MachChallenge_PopupReturn GetExitValue()
        {
            return new MachChallenge_PopupReturn();
        }
    }

	public struct ChallengePopupDisplayParams
	{
		public Challenge_PopupButtonState acceptState;
		public Challenge_PopupButtonState cancelState;
		public string acceptText;
		public string cancelText;
		public DORNEMEXScenario scenario;

		/// <summary>
		/// The argument order differs from the field order: accept state and text come before
		/// cancel state and text.
		/// </summary>
		public ChallengePopupDisplayParams(DORNEMEXScenario _scenario, Challenge_PopupButtonState accept_state, string accept_text, Challenge_PopupButtonState cancel_state, string cancel_text)
		{
			scenario = _scenario;
			acceptState = accept_state;
			cancelState = cancel_state;
			acceptText = accept_text;
			cancelText = cancel_text;
		}
	}
}
