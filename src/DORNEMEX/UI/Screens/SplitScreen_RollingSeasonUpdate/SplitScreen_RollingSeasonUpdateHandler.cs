/*
 * Runs a screen handler that waits for the accept button and then returns an empty result.
 * mach_update checks the input state once per frame and finishes on the frame after the press is
 * seen. Each call to GetExitValue returns a fresh SplitScreen_RollingSeasonUpdateReturn.
 */
using System.Collections;

namespace DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate
{
    public class SplitScreen_RollingSeasonUpdateHandler : 
    DORNEMEX.UI.MachUI.AMachScreenHandler<SplitScreen_RollingSeasonUpdateReturn>
    {
        public SplitScreen_RollingSeasonUpdateHandler() : base(typeof(SplitScreen_RollingSeasonUpdate).ToString())
        {
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            var should_exit = false;

            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    should_exit = true;
                }

                yield return null;
            }
        }

        public override SplitScreen_RollingSeasonUpdateReturn GetExitValue()
        {
            return new SplitScreen_RollingSeasonUpdateReturn();
        }
    }
}
