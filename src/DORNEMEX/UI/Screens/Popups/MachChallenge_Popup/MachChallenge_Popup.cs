/*
 * Challenge popup screen that fills its texts and images from a scenario when the handler sends
 * SetDisplay, then plays its own on and off animations after the base transitions. The handler
 * supplies the scenario and the button texts and states through ChallengePopupDisplayParams. The
 * title, subtitle, body, driver headshot and track logo are all derived from the scenario's
 * display data and the league lookups.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements;

using UnityEngine;
using UnityEngine.UI;

using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Popups.MachChallenge_Popup
{
    public class MachChallenge_Popup : AMachScreen
    {
        /// <summary>
        /// Several Text objects can show the title and the subtitle, and each one gets the same
        /// string.
        /// </summary>
        [SerializeField]
        private Text[] mainTitle;
        [SerializeField]
        private Text[] subTitle;
        [SerializeField]
        private Image titleImage;
        [SerializeField]
        private GameObject titleDisplayWithImage;
        [SerializeField]
        private GameObject titleDisplalNoImage;
        [SerializeField]
        private Text bodyText;
        [SerializeField]
        private Image driverHeadshot;
        [SerializeField]
        private Image trackLogo;
        [SerializeField]
        private MUI_ButtonPrompt acceptButton;
        [SerializeField]
        private MUI_ButtonPrompt cancelButton;
        [SerializeField]
        private Animator m_anim;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";

        protected override void mach_init()
        {
            m_msg_handler_registry.RegisterAction<ChallengePopupDisplayParams>("SetDisplay", set_display);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();
            var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, false);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
            var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, false);
            yield return m_anim_system.PlayTransition(transition_off); ;
        }

        private IEnumerator set_display(ChallengePopupDisplayParams display_params)
        {
            DORNEMEXScenario scenario = display_params.scenario;

			foreach(Text obj in mainTitle)
				obj.text = scenario.m_display.friendlyName;

            // The subtitle is the challenging driver's name in upper case followed by CHALLENGES
            // YOU, so a driver named Sam gives SAM CHALLENGES YOU.
            foreach (Text obj in subTitle)
                obj.text = LeagueManager.Instance.GetPersonaFromAnyLeagueByPersonaId(scenario.m_challengingDriver).driverName.ToUpper() + " CHALLENGES YOU";

            // The layout without an image is the one shown here, and titleImage is not set.
            titleDisplayWithImage.SetActive(false);
            titleDisplalNoImage.SetActive(true);

            string intro_message = scenario.m_display.introductoryMessage;
            // Every Player_1 token in the intro message is replaced by the name of player 0.
            intro_message = intro_message.Replace("Player_1", GSProxy.GetPlayerName(0));
                bodyText.text = intro_message;

			// A button is only updated when its text is non-null; otherwise it keeps its earlier
			// text and hidden state.
			if (display_params.acceptText != null)
			{
				acceptButton.SetButtonPromptText(display_params.acceptText);
				acceptButton.SetHidden(display_params.acceptState == Challenge_PopupButtonState.HIDE);
				acceptButton.UpdateData();
			}

			if (display_params.cancelText != null)
			{
				cancelButton.SetButtonPromptText(display_params.cancelText);
				cancelButton.SetHidden(display_params.cancelState == Challenge_PopupButtonState.HIDE);
				cancelButton.UpdateData();
			}

            driverHeadshot.sprite = PersonaAssetWarehouse.GetHeadshotImageByPersonaId(scenario.m_challengingDriver);
            trackLogo.sprite = LeagueManager.Instance.GetEventInfoFromAnyLeagueByEventId(scenario.GetEventId()).track.logoTexture;
            yield break;
        }
    }
}
