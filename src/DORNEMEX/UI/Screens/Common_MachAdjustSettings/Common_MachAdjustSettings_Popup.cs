/*
 * Builds the race settings popup as a vertical list of five rows, one per setting. Each row starts
 * at the value stored in the player's settings, the track settings or the game state policy. The
 * handler moves through the list with named actions for up, down, left and right, and reads each
 * row's current choice back with one typed request per row. SetSource only picks the title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Common_MachAdjustSettings
{
    /// <summary>
    /// Where the race settings were opened from.
    /// </summary>
    public enum ScreenSource
    {
        OPTIONS,
        RACE
    }

    /// <summary>
    /// The race settings: damage, race length, flags, stages, and practice and qualifying, each a
    /// row starting at the stored value.
    /// </summary>
    public class Common_MachAdjustSettings_Popup : AMachScreen
    {
        [SerializeField] Text m_title;
        [SerializeField] MachBasicVerticalListController m_settings_controller;
        [SerializeField] Animator m_anim;

        private const String DAMAGE_ID = "Damage";
        private const String RACE_LENGTH_ID = "Race Length";
        private const String FLAGS_ID = "Flags";
        private const String STAGES_ID = "Stages";
        private const String PQR_ID = "Practice & Qualifying";

        /// <summary>
        /// Each label array is paired with the enum type of its row in make_data_element, and the
        /// controls for a row are built from both.
        /// </summary>
        private static readonly string[] DAMAGE_LABELS = { "Off", "Light", "Full" };
        private static readonly string[] RACE_LENGTH_LABELS = { "2%", "3%", "4%", "7%", "13%", "25%", "50%", "100%" };
        private static readonly string[] FLAGS_LABELS = { "Off", "Black Flags Only", "All" };
        private static readonly string[] STAGES_LABELS = { "Off", "On" };
        private static readonly string[] PQR_LABELS = { "Race Only", "Quick Qualify", "Qualify", "Practice & Quick Qualify", "Practice & Qualify" };

        /// <summary>
        /// Each move yields the list controller's own routine, so the action ends only when the
        /// move does.
        /// </summary>
        private IEnumerator select_up() { yield return m_settings_controller.SelectUp(); }
        private IEnumerator select_down() { yield return m_settings_controller.SelectDown(); }
        private IEnumerator select_left() { yield return m_settings_controller.SelectLeft(); }
        private IEnumerator select_right() { yield return m_settings_controller.SelectRight(); }

        private void set_title(ScreenSource source)
        {
            // Any source other than RACE gives the game settings title.
            m_title.text = source == ScreenSource.RACE ? "RACE SETTINGS" : "GAME SETTINGS";
        }

        /// <summary>
        /// Builds one row from the enum type T, its labels, and the ToString of the stored value,
        /// which names the row's starting choice. The id given here is the same id used later to
        /// read the row back.
        /// </summary>
        private MachVListSubDataElement make_data_element<T>(String id, string[] labels, T selected)
        {
            return MachDataElementUtil.MakeVListSubDataElement(id, MachDataElementUtil.CreateControlNodes(typeof(T), labels), selected.ToString());
        }

        protected override void mach_init()
        {
            // The stored values are only read here. The handler writes new values back, and only
            // on accept.
            DORNEMEX.GameState.Settings.Data settings = GSProxy.playerState.GetSettingsData();
            TrackSettings.Data track_settings = GSProxy.gameState.GetTrackSettingsData();
            List<MachVListSubDataElement> data_elements = new List<MachVListSubDataElement>();
            data_elements.Add(make_data_element(DAMAGE_ID, DAMAGE_LABELS, settings.damage));
            data_elements.Add(make_data_element(RACE_LENGTH_ID, RACE_LENGTH_LABELS, track_settings.raceLength));
            data_elements.Add(make_data_element(FLAGS_ID, FLAGS_LABELS, track_settings.flag));
            data_elements.Add(make_data_element(STAGES_ID, STAGES_LABELS, track_settings.enableStages));
            data_elements.Add(make_data_element(PQR_ID, PQR_LABELS, GSProxy.gameState.GetGameStatePolicy().pqrSetting));
            m_settings_controller.Initialize(data_elements, DAMAGE_ID, m_anim_system);

            // Each request reads its row's payload as that setting's type, which must match the
            // type the row was built from in make_data_element.
            m_msg_handler_registry.RegisterImmediateAction<ScreenSource>("SetSource", set_title);
            m_msg_handler_registry.RegisterAction("SelectUp", select_up);
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
            m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
            m_msg_handler_registry.RegisterAction("SelectRight", select_right);
            m_msg_handler_registry.RegisterRequest<DamageSettings>("GetDamage", () => m_settings_controller.GetPayloadById<DamageSettings>(DAMAGE_ID));
            m_msg_handler_registry.RegisterRequest<TrackSettingsConfig.RaceLengthType>("GetRaceLength", () => m_settings_controller.GetPayloadById<TrackSettingsConfig.RaceLengthType>(RACE_LENGTH_ID));
            m_msg_handler_registry.RegisterRequest<TrackSettingsConfig.FlagSettingsType>("GetFlags", () => m_settings_controller.GetPayloadById<TrackSettingsConfig.FlagSettingsType>(FLAGS_ID));
            m_msg_handler_registry.RegisterRequest<TrackSettingsConfig.EnableStagesType>("GetStages", () => m_settings_controller.GetPayloadById<TrackSettingsConfig.EnableStagesType>(STAGES_ID));
            m_msg_handler_registry.RegisterRequest<PQRSetting>("GetPracticeQualifying", () => m_settings_controller.GetPayloadById<PQRSetting>(PQR_ID));
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, "TransitionOn"));
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, "TransitionOff"));
        }
    }
}
