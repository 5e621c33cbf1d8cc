/*
 * Runs the sound options screen, applying each change live and deciding on exit whether to save it
 * or roll it back. On the way in it records the stored music and effects volumes and the current
 * spotter name, and changes_were_made compares the screen's current selection with that snapshot.
 * Left, right and restore defaults push the selected values through set_changes without saving.
 * Accept asks for confirmation and then saves them; cancel offers to discard and then saves the
 * recorded values instead. Every exit goes through exit_screen, which reports EXIT.
 */
using System;
using System.Collections;

using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;
using DORNEMEX.Utility.MemCard;
using DORNEMEX.UI.Screens.Popups.MachPopup;

namespace DORNEMEX.UI.Screens.Options_MachSoundSettings
{
    public class Options_MachSoundSettingsReturn : HandlerReturn
    {
        public enum ReturnValue
        {
            /// <summary>
            /// EXIT is the first member, so a new return, such as the one GetExitValue makes,
            /// already has selection EXIT.
            /// </summary>
            EXIT,
            NONE
        }

        public ReturnValue selection;
    }

    public class Options_MachSoundSettingsHandler : AMachScreenHandler<Options_MachSoundSettingsReturn>
    {
        /// <summary>
        /// Snapshot taken in mach_transition_on before the base transition runs. It is the baseline
        /// both for detecting changes and for discarding them.
        /// </summary>
        Int32 m_original_music, m_original_sfx;
        string m_original_spotter;

        public Options_MachSoundSettingsHandler() : base(typeof(Options_MachSoundSettings).ToString())
        {
        }

        protected override IEnumerator mach_transition_on()
        {
            DORNEMEX.GameState.Settings.Data original_settings = GSProxy.playerState.GetSettingsData();
            m_original_music = original_settings.musicVolume;
            m_original_sfx = original_settings.sfxVolume;
            m_original_spotter = SpotterManager.GetCurrentSpotter().spotterName;

            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    // With nothing changed, accept exits at once with no popup and no save.
                    if (changes_were_made())
                    {
                        MachPopupHandler popupHandler = new MachPopupHandler();
                        yield return MachUIWindowManager.DoScreen(popupHandler);
                        // If the popup is declined, should_exit stays false and the screen stays
                        // open with the live values still applied.
                        if (popupHandler.GetReturnValue().accept == true)
                        {
                            Int32 music_volume = m_screen.GetValue<Int32>("GetMusicVolume");
                            Int32 effects_volume = m_screen.GetValue<Int32>("GetEffectsVolume");
                            ISpotterInfo spotter_value = m_screen.GetValue<ISpotterInfo>("GetSpotter");
                            // exit_screen only sets the return value and returns true. The loop
                            // still waits for set_changes, including the save, and then for one
                            // more frame before it ends.
                            should_exit = exit_screen();
                            yield return set_changes(music_volume, effects_volume, spotter_value.spotterName, true);
                        }
                    }
                    else
                    {
                        should_exit = exit_screen();
                    }
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    if (changes_were_made())
                    {
                        // Discarding writes the snapshot values back and saves them. For example,
                        // music moved live from 5 to 8 is set back to 5 and stored as 5.
                        MachPopupHandler popupHandler = new MachPopupHandler("Discard Changes", "Are you sure you would like to discard your changes?", "Discard", "Cancel", true);
                        yield return MachUIWindowManager.DoScreen(popupHandler);
                        if (popupHandler.GetReturnValue().accept == true)
                        {
                            should_exit = exit_screen();
                            yield return set_changes(m_original_music, m_original_sfx, m_original_spotter, true);
                        }
                    }
                    else
                    {
                        should_exit = exit_screen();
                    }
                }
                else if (m_input_state.ALT2_BTN)
                {
                    ClearInput();
                    // Defaults are applied live but not saved; they are stored only if the player
                    // later accepts.
                    yield return m_screen.DoAction("SetDefaults");
                    Int32 music_volume = m_screen.GetValue<Int32>("GetMusicVolume");
                    Int32 effects_volume = m_screen.GetValue<Int32>("GetEffectsVolume");
                    ISpotterInfo spotter_value = m_screen.GetValue<ISpotterInfo>("GetSpotter");
                    yield return set_changes(music_volume, effects_volume, spotter_value.spotterName, false);
                }
                else if(m_input_state.UP)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectUp");
                }
                else if(m_input_state.DOWN)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectDown");
                }
                else if (m_input_state.RIGHT)
                {
                    // Right changes whichever row is highlighted. All three selected values are
                    // then reapplied, so the mixer follows the new stop at once, but nothing is
                    // saved yet.
                    ClearInput();
                    yield return m_screen.DoAction("SelectRight");
                    Int32 music_volume = m_screen.GetValue<Int32>("GetMusicVolume");
                    Int32 effects_volume = m_screen.GetValue<Int32>("GetEffectsVolume");
                    ISpotterInfo spotter_value = m_screen.GetValue<ISpotterInfo>("GetSpotter");
                    yield return set_changes(music_volume, effects_volume, spotter_value.spotterName, false);
                }
                else if (m_input_state.LEFT)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectLeft");
                    Int32 music_volume = m_screen.GetValue<Int32>("GetMusicVolume");
                    Int32 effects_volume = m_screen.GetValue<Int32>("GetEffectsVolume");
                    ISpotterInfo spotter_value = m_screen.GetValue<ISpotterInfo>("GetSpotter");
                    yield return set_changes(music_volume, effects_volume, spotter_value.spotterName, false);
                }
                yield return null;
            }
            yield break;
        }

        public override Options_MachSoundSettingsReturn GetExitValue()
        {
            return new Options_MachSoundSettingsReturn();
        }

        /// <summary>
        /// Volumes are compared as selected steps against the snapshot, and the spotter is compared
        /// by name.
        /// </summary>
        private bool changes_were_made()
        {
            Int32 music_volume = m_screen.GetValue<Int32>("GetMusicVolume");
            Int32 effects_volume = m_screen.GetValue<Int32>("GetEffectsVolume");
            ISpotterInfo spotter_value = m_screen.GetValue<ISpotterInfo>("GetSpotter");
            return ((music_volume != m_original_music)|| (effects_volume != m_original_sfx)|| !(spotter_value.spotterName == m_original_spotter));
        }

        private bool exit_screen()
        {
            Options_MachSoundSettingsReturn result = new Options_MachSoundSettingsReturn();
            result.selection = Options_MachSoundSettingsReturn.ReturnValue.EXIT;
            SetReturnValue(result);
            return true;
        }

        /// <summary>
        /// Writes the three values into the settings data from GSProxy and sets the music and
        /// effects mixers; the spotter only goes into the settings. When save is true, it also
        /// waits for MemCardSystem.Save to finish.
        /// </summary>
        private IEnumerator set_changes(Int32 music_volume, Int32 effects_volume, string spotter_value, bool save)
        {
            DORNEMEX.GameState.Settings.Data settings = GSProxy.playerState.GetSettingsData();
            settings.musicVolume = music_volume;
            settings.sfxVolume = effects_volume;
            settings.spotter = spotter_value;
            DORNEMEXAudioMixerManager.SetVolume(DORNEMEXAudioMixerManager.Mixer.MAIN_MUSIC, settings.musicVolume);
            DORNEMEXAudioMixerManager.SetVolume(DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS, settings.sfxVolume);
            if (save)            
            {
                yield return MemCardSystem.Save();
            }
        }
    }
}
