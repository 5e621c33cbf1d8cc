/*
 * Screen for the hot-seat offer details. On SetDisplay it fills the league logo, team logo, star
 * rating, body text and payout text from a CareerHotSeatDisplayParams, then picks the button
 * prompts. The handler sends SetDisplay before the base transition on. Animator states play after
 * the base transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.Screens.Popups.Career_HotSeatInfo_Popup
{
    public class Career_HotSeatInfo_Popup : AMachScreen
    {
        [SerializeField] private Image m_title_image;
        [SerializeField] private Text m_body_text;
        [SerializeField] private Text m_incentive_text;

        [SerializeField] private Image m_team_logo;
        [SerializeField] private StarDisplay m_stars;

        [SerializeField] private MUI_ButtonPrompt m_accept_button;
        [SerializeField] private MUI_ButtonPrompt m_back_button;

        [SerializeField] private Animator m_anim;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";

        protected override void mach_init()
        {
            // Registered as a coroutine action, so the handler can yield on it and the display is
            // filled before its transition continues.
            m_msg_handler_registry.RegisterAction<CareerHotSeatDisplayParams>("SetDisplay", set_display);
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

        private IEnumerator set_display(CareerHotSeatDisplayParams display_params)
        {
            m_title_image.sprite = display_params.hotSeatDisplay.leagueInfo.logo;
            m_team_logo.sprite = display_params.hotSeatDisplay.teamLogo;
            // teamRating is passed straight to the star display with no scaling.
            m_stars.SetStars(display_params.hotSeatDisplay.teamRating);
            m_body_text.text = display_params.bodyText;
            m_incentive_text.text = display_params.payoutText;

            // Race Now and Race Later appear only for an offer that is not completed and whose
            // weekDay equals the career's current day. In every other case, such as a result or an
            // offer on another day, only Accept is shown and the back prompt is hidden.
            if (!display_params.isCompleted && display_params.hotSeatDisplay.weekDay == GameState.GSProxy.gameState.GetCareerProgress().GetCurrentDay())
            {
                m_accept_button.SetButtonPromptText("Race Now");
                m_back_button.SetButtonPromptText("Race Later");
            }
            else
            {
                m_accept_button.SetButtonPromptText("Accept");
                m_back_button.SetHidden(true);
            }

            yield break;
        }
    }
}
