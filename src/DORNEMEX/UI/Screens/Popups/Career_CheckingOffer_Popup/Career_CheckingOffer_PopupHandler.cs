/*
 * Runs the offer-check popup on a fixed timer with no player input. The week is set before the
 * screen appears, and the waiting loop starts after the base transition. mach_update then waits 3
 * seconds, reveals whether an offer was found, and holds for 2.5 seconds before finishing. The
 * return type carries no data.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Popups.Career_CheckingOffer_Popup
{
    public class Career_CheckingOffer_PopupReturn : HandlerReturn { }

    public class Career_CheckingOffer_PopupHandler : AMachScreenHandler<Career_CheckingOffer_PopupReturn>
    {
        public OfferDisplay m_offer_display;
        public Career_CheckingOffer_PopupReturn retval = new Career_CheckingOffer_PopupReturn();

        public Career_CheckingOffer_PopupHandler(OfferDisplay offer) : base(typeof(Career_CheckingOffer_Popup).ToString())
        {
            m_offer_display = offer;
        }

        protected override IEnumerator mach_transition_on()
        {
            // Sent as an immediate action before the base transition, so the week text is in place
            // when the screen becomes visible.
            m_screen.DoImmediateAction("SetWeek", m_offer_display.weekNumber);

            yield return base.mach_transition_on();
            // Started only after the base transition has finished, so the waiting loop begins once
            // the popup is on screen.
            yield return m_screen.DoAction("PlayWaiting");
        }

        protected override IEnumerator mach_update()
        {
            float LOOKING_FOR_WAIT_TIME = 3.0f;
            float SEARCH_DONE_WAIT_TIME = 2.5f;
            // WaitForSecondsRealtime ignores Time.timeScale, so the 3 seconds here plus the 2.5
            // seconds below, 5.5 seconds in all, hold even if game time is paused or scaled.
            yield return new WaitForSecondsRealtime(LOOKING_FOR_WAIT_TIME);
            yield return m_screen.DoAction("EndWaiting", m_offer_display.hasOffer);
            yield return new WaitForSecondsRealtime(SEARCH_DONE_WAIT_TIME);

            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
        }

        public override Career_CheckingOffer_PopupReturn GetExitValue()
        {
            return new Career_CheckingOffer_PopupReturn();
        }


    }
}
