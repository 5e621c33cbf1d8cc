/*
 * Screen for the incentive-contract result. SetDisplay takes the result and a success flag, then
 * fills the team logo, a contract card, two payout lines and a success or failure blurb.
 * make_incentive_card flattens up to three goals into the many arguments of
 * make_incentive_card_data. That method builds a MachIncentiveListDataElement and attaches the
 * contract id as its payload. The handler sends SetDisplay before the base transition on, and
 * animator states play after the base transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.GameState;
using DORNEMEX.Utility;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveComplete_Popup
{
    public struct IncentiveCompleteDisplayParams
    {
        public IncentiveResultDisplay incentiveResultDisplay;
        /// <summary>
        /// The handler sets this from the result's own success field; it decides the contract
        /// payout amount and which blurb is shown.
        /// </summary>
        public bool wasSuccessful;

        public IncentiveCompleteDisplayParams(IncentiveResultDisplay incentive_result_display, bool success)
        {
            incentiveResultDisplay = incentive_result_display;
            wasSuccessful = success;
        }
    }

    public class Career_IncentiveComplete_Popup : AMachScreen
    {
        [SerializeField] private Image m_title_image;

        [SerializeField] private Text m_body_text;
        [SerializeField] private Text m_incentive_text;
        [SerializeField] private Text m_payout_text;

        [SerializeField] private IncentiveContractButton m_incentive_display;

        [SerializeField] private Animator m_anim;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";

        /// <summary>
        /// set_display picks this blurb or FAILURE_BLURB by wasSuccessful.
        /// </summary>
        private const string SUCCESS_BLURB = "\"You have successfully completed all incentive contract goals. Keep up the good work out there!\"";
        private const string FAILURE_BLURB = "\"Unfortunately you didn't complete all incentive contract goals. Better luck next time.\"";

        protected override void mach_init()
        {
            m_msg_handler_registry.RegisterAction<IncentiveCompleteDisplayParams>("SetDisplay", set_display);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();

            DORNEMEXAnimator transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, false);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();

            DORNEMEXAnimator transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, false);
            yield return m_anim_system.PlayTransition(transition_off);
        }

        private IEnumerator set_display(IncentiveCompleteDisplayParams display_params)
        {
            var incentive_result = display_params.incentiveResultDisplay;
            m_title_image.sprite = incentive_result.teamLogo;
            // The card is rebuilt from the result on every SetDisplay, so it shows the goal counts
            // at that moment.
            m_incentive_display.SetData(make_incentive_card(incentive_result));

            // On success this shows the full payout; on failure it shows MakeCashString(0), so a
            // failed contract reads CONTRACT PAYOUT with a zero amount.
            m_incentive_text.text = "CONTRACT PAYOUT " + StringUtil.MakeCashString(
                display_params.wasSuccessful ? incentive_result.payout : 0);

            // Unlike the line above, this shows the full payout whatever wasSuccessful is.
            m_payout_text.text = StringUtil.MakeCashString(incentive_result.payout);

            m_body_text.text = display_params.wasSuccessful ? SUCCESS_BLURB : FAILURE_BLURB;

            yield break;
        }

        private MachIncentiveListDataElement make_incentive_card(IncentiveResultDisplay incentive_result)
        {
            // goals[0] is read without a check, so the result must hold at least one goal. Goals 2
            // and 3 fall back to null text and zero counts when missing, and goals past the third
            // are not shown. For example, with two goals goal_count is 2: the goal 2 fields come
            // from goals[1], and goal 3 gets null, 0 and 0.
            int goal_count = incentive_result.goals.Length;

            // The title puts the race count first, so 5 races gives "5 Race Incentive Contract";
            // the goal slots use each goal's currentGoal.
            return make_incentive_card_data(
                incentive_result.numberOfRaces + " Race Incentive Contract",
                "Payout " + StringUtil.MakeCashString(incentive_result.payout),
                "Races",
                incentive_result.goals[0].currentGoal.goalDescription,
                1 < goal_count ? incentive_result.goals[1].currentGoal.goalDescription: null,
                2 < goal_count ? incentive_result.goals[2].currentGoal.goalDescription : null,
                incentive_result.numberOfRaces,
                incentive_result.currentNumberOfRacesCompleted,
                incentive_result.goals[0].currentGoal.numberOfRaces,
                incentive_result.goals[0].currentGoal.successes,
                1 < goal_count ? incentive_result.goals[1].currentGoal.numberOfRaces: 0,
                1 < goal_count ? incentive_result.goals[1].currentGoal.successes : 0,
                2 < goal_count ? incentive_result.goals[2].currentGoal.numberOfRaces : 0,
                2 < goal_count ? incentive_result.goals[2].currentGoal.successes : 0,
                incentive_result.id);
        }

        private MachIncentiveListDataElement make_incentive_card_data(string title, string payout_text,
            string race_text, string goal_1_text, string goal_2_text, string goal_3_text,
            int race_task, int race_completed,
            int goal_1_tasks, int goal_1_completed,
            int goal_2_tasks, int goal_2_completed,
            int goal_3_tasks, int goal_3_completed,
            IncentiveId payload)
        {
            // Passes the arguments through in the order received, followed by four fixed boolean
            // flags that are the same for every card this popup builds.
            var data = new MachIncentiveListDataElement(title, payout_text, race_text,
                goal_1_text, goal_2_text, goal_3_text,
                race_task, race_completed,
                goal_1_tasks, goal_1_completed, goal_2_tasks, goal_2_completed, goal_3_tasks, goal_3_completed,
                true, false, false, true);

            // Attaches the contract id to the card data as its payload.
            data.SetPayload(payload);
            return data;
        }
    }
}
