/*
 * Handler that drives the wheel setup popup by polling input each frame. Left and right step the
 * screen's selection, accept writes the chosen steering range into the player's settings data,
 * saves through the memory card system and returns accept = true, and cancel leaves without
 * saving. Only one input is handled per frame, checked in the order accept, cancel, left, right.
 */
using System.Collections;

using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups;
using DORNEMEX.UI.Screens.Options_ControllerSettingsWheel;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Utility;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Popups.Intro_WheelSetup
{
    public class Intro_WheelSetupReturn : HandlerReturn
    {
        public bool accept;
    }

    public class Intro_WheelSetupHandler : AMachScreenHandler<Intro_WheelSetupReturn>
    {
        /// <summary>
        /// Shared return object, registered in mach_init before the base init runs; on cancel its
        /// accept field stays false.
        /// </summary>
        Intro_WheelSetupReturn retval = new Intro_WheelSetupReturn();

        public Intro_WheelSetupHandler() : base(typeof(Intro_WheelSetup).ToString())
        { }

        protected override void mach_init()
        {
            SetReturnValue(retval);
            base.mach_init();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;

            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    var settings = GSProxy.playerState.GetSettingsData();
                    settings.steeringRange = m_screen.GetValue<int>("GetSteeringRange");

                    yield return DORNEMEX.Utility.MemCard.MemCardSystem.Save();
                    retval.accept = true;
                    SetReturnValue(retval);
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    should_exit = true;
                }
                else if (m_input_state.LEFT)
                {
                    yield return m_screen.DoAction("Decrement");
                }
                else if (m_input_state.RIGHT)
                {
                    yield return m_screen.DoAction("Increment");
                }

                yield return null;
            }

            yield break;
        }

        /// <summary>
        /// Returns a new object whose accept is false by default.
        /// </summary>
        public override Intro_WheelSetupReturn GetExitValue()
        {
            return new Intro_WheelSetupReturn();
        }
    }
}
