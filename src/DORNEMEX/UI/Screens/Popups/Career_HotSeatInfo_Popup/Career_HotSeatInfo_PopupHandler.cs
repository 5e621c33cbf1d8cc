/*
 * Builds the text for the hot-seat offer popup and reports whether the player accepted.
 * mach_transition_on reads the HotSeatOfferDisplay given to the constructor and, going by
 * offerType, writes either an invitation or a result message. It sends the finished
 * CareerHotSeatDisplayParams to the screen and then runs the base transition. mach_update polls
 * accept and cancel each frame and records the choice in retval through SetReturnValue.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Popups.Career_HotSeatInfo_Popup
{
    /// <summary>
    /// Carried by the SetDisplay message; the screen uses isCompleted together with the offer's
    /// weekDay to choose its button prompts.
    /// </summary>
    public struct CareerHotSeatDisplayParams
    {
        public HotSeatOfferDisplay hotSeatDisplay;
        public string bodyText;
        public string payoutText;
        public bool isCompleted;

        public CareerHotSeatDisplayParams(HotSeatOfferDisplay hot_seat_display, string body_text, string payout_text, bool completed)
        {
            hotSeatDisplay = hot_seat_display;
            bodyText = body_text;
            payoutText = payout_text;
            isCompleted = completed;
        }
    }

    public class Career_HotSeatInfo_PopupReturn : HandlerReturn
    {
        /// <summary>
        /// True when accept was pressed and false when cancel was pressed; it is set only in
        /// mach_update.
        /// </summary>
        public bool accept;
    }

    public class Career_HotSeatInfo_PopupHandler : AMachScreenHandler<Career_HotSeatInfo_PopupReturn>
    {
        public Career_HotSeatInfo_PopupReturn retval = new Career_HotSeatInfo_PopupReturn();
        HotSeatOfferDisplay m_hot_seat_display;

        public Career_HotSeatInfo_PopupHandler(HotSeatOfferDisplay displayParams) : base(typeof(Career_HotSeatInfo_Popup).ToString())
        {
            m_hot_seat_display = displayParams;
        }

        protected override IEnumerator mach_transition_on()
        {
            int car_number = m_hot_seat_display.carNumber;
            string track_name = m_hot_seat_display.trackName;
            string goal = StringUtil.MakeGoalDescription(m_hot_seat_display.finishPosGoal, true);
            // Only HST_RESULT counts as completed; every other offer type gets the invitation
            // text.
            bool completed = m_hot_seat_display.offerType == HotSeatOfferType.HST_RESULT;

            string body;
            string incentive_string;
            if (!completed)
            {
                string week_day_string = StringUtil.ConvertWeekdayToString(m_hot_seat_display.weekDay);
                // A TRUCK league gives " truck" and any other league type gives " car"; the
                // leading space separates the word from the car number, as in "#12 truck".
                string type = m_hot_seat_display.leagueInfo.leagueType == LeagueType.TRUCK ? " truck" : " car";
                body = "\"We could use your help driving the #" + car_number + type + " at "
                    + track_name + " this " + week_day_string + ". Get a " + goal
                    +" and we might consider working with you in the future.\"";

                // Pairs the formatted payout with the goal text, joined by " for a ".
                incentive_string = StringUtil.MakeCashString(m_hot_seat_display.payout) + " for a " + goal;
            }
            else
            {
                // Result text starts with "Payout: ", and the amount depends on success below.
                incentive_string = "Payout: ";

                if(m_hot_seat_display.success)
                {
                    body = "\"Nice job with that " + goal + " today. We'll keep you in mind for a ride next season.\"";
                    incentive_string += StringUtil.MakeCashString(m_hot_seat_display.payout);
                }
                else
                {
                    body = "\"You missed out getting that " + goal + ", but don't feel bad, " + track_name + "'s a tough track. Keep working hard and you'll get there.\"";
                    // A missed goal shows a payout of zero, whatever the payout field holds.
                    incentive_string += StringUtil.MakeCashString(0);
                }
            }

            // Yields on the screen action before the base transition, so the popup is filled in
            // before it appears.
            yield return m_screen.DoAction("SetDisplay", new CareerHotSeatDisplayParams(m_hot_seat_display, body, incentive_string, completed));

            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool exit = false;
            while (!exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    retval.accept = true;
                    exit = true;
                    SetReturnValue(retval);
                    // Only accept skips the screen's transition off; cancel lets it play.
                    m_screen.SetSkipTransitionOff(true);
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    retval.accept = false;
                    exit = true;
                    SetReturnValue(retval);
                }

                yield return null;
            }
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
        }

        public override Career_HotSeatInfo_PopupReturn GetExitValue()
        {
            return new Career_HotSeatInfo_PopupReturn();
        }
    }
}
