/*
 * Runs the visual settings screen's input loop. Directions and the defaults button are passed to
 * the screen as actions, and the loop waits for each to finish. Accept reads the screen-adjustment
 * slider, stores its scale in the player's settings and waits for the save before leaving. Cancel
 * leaves without touching the settings, and only accept and cancel end the loop.
 */
using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Options_MachVisualSettings
{
    /// <summary>
    /// Accept turns the slider's stop (0 to 60) back into a scale factor from 0.85 to 1.0 and
    /// saves it; cancel leaves it as it was.
    /// </summary>
    public class Options_MachVisualSettingsHandler : AMachScreenHandler<Options_MachVisualSettingsReturn>
    {
        /// <summary>
        /// Id of the slider row that accept reads; it has to match the screen's item id.
        /// </summary>
        private const string SCREEN_ADJ = "Screen Adjustment";

        public Options_MachVisualSettingsHandler() : base(typeof(Options_MachVisualSettings).ToString())
        {
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    int stop = m_screen.GetValue<string, int>("GetPayloadById", SCREEN_ADJ);
                    GSProxy.playerState.GetSettingsData().screenScaleFactor = DORNEMEXMath.Map(0, 60, 0.85f, 1.0f, stop);
                    // The loop waits for the save to finish, so the screen closes only once the
                    // new scale is stored.
                    yield return MemCardSystem.Save();
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    should_exit = true;
                }
                else if (m_input_state.ALT2_BTN)
                {
                    yield return m_screen.DoAction("SetDefaults");
                }
                else if (m_input_state.UP)
                {
                    yield return m_screen.DoAction("SelectUp");
                }
                else if (m_input_state.DOWN)
                {
                    yield return m_screen.DoAction("SelectDown");
                }
                else if (m_input_state.LEFT)
                {
                    yield return m_screen.DoAction("SelectLeft");
                }
                else if (m_input_state.RIGHT)
                {
                    yield return m_screen.DoAction("SelectRight");
                }
                else
                {
                    // No handled button is down, so wait a frame.
                    yield return null;
                }
            }
        }

        /// <summary>
        /// When the screen is left other than through the loop, a newly constructed return is
        /// handed back.
        /// </summary>
        public override Options_MachVisualSettingsReturn GetExitValue()
        {
            return new Options_MachVisualSettingsReturn();
        }
    }
}
