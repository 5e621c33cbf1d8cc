/*
 * Generic popup screen with a title, a message and up to two button prompts, filled in when its
 * handler sends SetDisplay with PopupDisplayParams. set_display also grows the message area so
 * that long text fits. Each transition plays the base transition followed by the on or off
 * animator clip.
 */
using System.Collections;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements;

using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Popups.MachPopup
{
    public class MachPopup : AMachScreen
    {
        [SerializeField]
        private Text titleObj;
        [SerializeField]
        private Text messageObj;
        [SerializeField]
        private MUI_ButtonPrompt acceptButton;
        [SerializeField]
        private MUI_ButtonPrompt cancelButton;
        /// <summary>
        /// Container whose height is raised to fit the message text.
        /// </summary>
        [SerializeField]
        private RectTransform messageStretcher;

        [SerializeField]
        private Animator m_anim;

        private const string ANIM_TRANSITION_ON     = "TransitionOn";
        private const string ANIM_TRANSITION_OFF    = "TransitionOff";
        private const bool IS_SKIPPABLE             = false;
        private const bool IS_LOOPING               = false;

        /// <summary>
        /// Extra height added to the text's preferred height when the message area is enlarged.
        /// </summary>
        private const float SPACE_AROUND_MESSAGE = 26f;

        protected override void mach_init()
        {
            base.mach_init();
            m_msg_handler_registry.RegisterAction<PopupDisplayParams>("SetDisplay", set_display);
        }

        protected override IEnumerator mach_transition_on ()
        {
            yield return base.mach_transition_on();
            var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, IS_LOOPING);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off ()
        {
            yield return base.mach_transition_off();
            var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, IS_LOOPING);
            yield return m_anim_system.PlayTransition(transition_off);
        }

        private IEnumerator set_display(PopupDisplayParams displayParam)
        {
            titleObj.text = displayParam.titleText;
            messageObj.text = displayParam.messageText;

            // The area only grows and never shrinks: with a preferred text height of 120 and a
            // current height of 100, the height becomes 120 + 26 = 146, while text that needs 80
            // leaves it at 100.
            if (messageObj.preferredHeight >= messageStretcher.sizeDelta.y)
            {
                var size = messageStretcher.sizeDelta;
                size.y = messageObj.preferredHeight + SPACE_AROUND_MESSAGE;
                messageStretcher.sizeDelta = size;
            }

            // Both buttons are always updated here, and a button is hidden only when its state is
            // HIDE.
            acceptButton.SetButtonPromptText(displayParam.acceptText);
            acceptButton.SetHidden(displayParam.acceptState == PopupButtonState.HIDE);
            acceptButton.UpdateData();

            cancelButton.SetButtonPromptText(displayParam.cancelText);
            cancelButton.SetHidden(displayParam.cancelState == PopupButtonState.HIDE);
            cancelButton.UpdateData();

            yield break;
        }
    }
}
