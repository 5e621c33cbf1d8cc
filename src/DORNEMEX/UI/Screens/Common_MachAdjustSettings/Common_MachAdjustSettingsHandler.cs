/*
 * Runs the race settings popup. It tells the screen where it was opened from, then polls input
 * each frame. Up, down, left and right are passed to the screen as actions and waited on. Accept
 * reads each row's value back by request, writes the values into the player's settings, the track
 * settings and the game state policy, saves, and exits. Cancel exits without writing anything.
 */
using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Common_MachAdjustSettings
{
    public class Common_MachAdjustSettingsReturn : HandlerReturn
    {
        public bool accept;
    }

    /// <summary>
    /// Accept stores the race settings and saves; cancel leaves them as they were.
    /// </summary>
    public class Common_MachAdjustSettingsHandler : AMachScreenHandler<Common_MachAdjustSettingsReturn>
    {
        private readonly ScreenSource m_source;

        public Common_MachAdjustSettingsHandler(ScreenSource source, string screen_name) : base(screen_name)
        {
            m_source = source;
        }

        protected override void mach_init()
        {
            // Sent before any input is read, so the title is set when the popup first takes input.
            m_screen.DoImmediateAction<ScreenSource>("SetSource", m_source);
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                // Only one input is handled per pass, in this order: accept wins over cancel, and
                // cancel wins over any move.
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    TrackSettings.Data track_settings = GSProxy.gameState.GetTrackSettingsData();
                    // Each value is read from the screen by the request name registered for its
                    // row, and read as that row's enum type.
                    GSProxy.playerState.GetSettingsData().damage = m_screen.GetValue<DamageSettings>("GetDamage");
                    track_settings.raceLength = m_screen.GetValue<TrackSettingsConfig.RaceLengthType>("GetRaceLength");
                    track_settings.flag = m_screen.GetValue<TrackSettingsConfig.FlagSettingsType>("GetFlags");
                    track_settings.enableStages = m_screen.GetValue<TrackSettingsConfig.EnableStagesType>("GetStages");
                    GSProxy.gameState.GetGameStatePolicy().pqrSetting = m_screen.GetValue<PQRSetting>("GetPracticeQualifying");
                    // The save finishes before the return value is set and the loop ends.
                    yield return MemCardSystem.Save();
                    SetReturnValue(new Common_MachAdjustSettingsReturn() { accept = true });
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    // Cancel writes no setting and sets no return value.
                    ClearInput();
                    should_exit = true;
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
                    // With no input on this pass, the loop waits one frame.
                    yield return null;
                }
            }
        }

        public override Common_MachAdjustSettingsReturn GetExitValue()
        {
            return new Common_MachAdjustSettingsReturn();
        }
    }
}
