/*
 * Prepares a race before its track scene loads. In Awake it points the additive scene loader at
 * the chosen track's day scene and fills the global options hub with race rules. The event comes
 * from the options hub, or from GSProxy's default event when none is set. Multiplayer is detected
 * by a non-null net game model and takes its settings from the cached lobby. Single player uses
 * either the current scenario or the player's track settings, and takes practice and qualifying
 * from the PQR setting. Both paths install a race results handler keyed by track, event and
 * league.
 */
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.Types;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility.AssetBundles;


using UnityEngine;

namespace DORNEMEX.UI.Screens.RaceLoader
{
    public class RaceLoaderConfigurator : MonoBehaviour
    {
        /// <summary>
        /// Receives the scene bundle path and scene name chosen in configure_loader.
        /// </summary>
        [SerializeField] private AssetBundleAdditiveSceneLoader m_loader;

        /// <summary>
        /// An event set in the options hub, such as the one the demo menu stores, takes precedence
        /// over the game state default.
        /// </summary>
        static IEventInfo get_event_info()
        {
            var info = DORNEMEXOptionsHub.GetGlobal().GetEventInfo();
            if ( info != null )
            {
                return info;
            }
            return GSProxy.GetDefaultEventInfo();
        }

        void configure_loader()
        {
            // Dover is the fallback. It stays in place when the event's day assets leave either
            // the bundle or the scene name null or empty.
            m_loader.sceneBundle = "Tracks/dover.sab";
            m_loader.sceneName = "Dover_Trk";

            IEventInfo event_info = get_event_info();
            if ( event_info.track.dayAssets.assetBundle != null &&
                event_info.track.dayAssets.sceneName != null &&
                event_info.track.dayAssets.assetBundle != string.Empty &&
                event_info.track.dayAssets.sceneName != string.Empty )
            {
                // Bundle names are relative to the Tracks folder, so a day asset bundle x.sab
                // becomes Tracks/x.sab.
                m_loader.sceneBundle = "Tracks/" + event_info.track.dayAssets.assetBundle;
                m_loader.sceneName = event_info.track.dayAssets.sceneName;
            }
            else
            {
            }
        }

        /// <summary>
        /// Practice is enabled only for the two practice-then-qualify modes. Every other value,
        /// including unlisted ones, disables it.
        /// </summary>
        static bool is_practice_enabled( PQRSetting mode )
        {
            switch ( mode )
            {
            case PQRSetting.PRACTICE_QUALIFY:
            case PQRSetting.PRACTICE_QUICK_QUALIFY:
                return true;
            case PQRSetting.QUALIFY:
            case PQRSetting.QUICK_QUALIFY:
            case PQRSetting.RACE_ONLY:
                return false;
            default:
                return false;
            }
        }

        /// <summary>
        /// Quick-qualify modes use classic 2002-style qualifying and full qualify modes use the new
        /// style. Race-only disables qualifying, and unlisted modes fall back to classic.
        /// </summary>
        static PhysType.QualifyType get_qualify_type( PQRSetting mode )
        {
            switch ( mode )
            {
            case PQRSetting.PRACTICE_QUICK_QUALIFY:
            case PQRSetting.QUICK_QUALIFY:
                return PhysType.QualifyType.QT_CLASSIC_2002_STYLE;
            case PQRSetting.PRACTICE_QUALIFY:
            case PQRSetting.QUALIFY:
                return PhysType.QualifyType.QT_NEW_STYLE;
            case PQRSetting.RACE_ONLY:
                return PhysType.QualifyType.QT_DISABLED;
            default:
                return PhysType.QualifyType.QT_CLASSIC_2002_STYLE;
            }
        }

        /// <summary>
        /// Light damage maps to the engine's normal damage. Unknown settings turn damage off.
        /// </summary>
        static PhysType.DamageMode convert_damage_mode( DamageSettings ds )
        {
            switch ( ds )
            {
            case DamageSettings.NO_DAMAGE:
                return PhysType.DamageMode.DMG_OFF;
            case DamageSettings.LIGHT_DAMAGE:
                return PhysType.DamageMode.DMG_NORMAL;
            case DamageSettings.FULL_DAMAGE:
                return PhysType.DamageMode.DMG_FULL;
            default:
                return PhysType.DamageMode.DMG_OFF;
            }
        }

        /// <summary>
        /// Unknown flag settings map to no flags.
        /// </summary>
        static PhysType.Rules convert_rules( TrackSettingsConfig.FlagSettingsType fs )
        {
            switch ( fs )
            {
            case TrackSettingsConfig.FlagSettingsType.NO_FLAGS:
                return PhysType.Rules.FLAGS_NONE;
            case TrackSettingsConfig.FlagSettingsType.BLACK_FLAGS:
                return PhysType.Rules.FLAGS_BLACK_ONLY;
            case TrackSettingsConfig.FlagSettingsType.ALL_FLAGS:
                return PhysType.Rules.FLAGS_ALL;
            default:
                return PhysType.Rules.FLAGS_NONE;
            }
        }

        /// <summary>
        /// The track record is looked up by league, track and the race record id, so the same track
        /// keeps separate records per league.
        /// </summary>
        static Game.RaceResultsHandler make_race_results_handler()
        {
            IEventInfo event_info = get_event_info();
            TrackId track_id = event_info.track.id;
            LeagueType leagueType = DORNEMEXOptionsHub.GetGlobal().GetLeague();
            TrackRecord trackRec = GSProxy.playerState.GetTrackRecord( leagueType, track_id, TrackRecordIDs.RACE );

            return new Game.RaceResultsHandler( track_id, event_info.id, trackRec );
        }

        static void install_shared_options_hub_elements( DORNEMEXOptionsHub options_hub )
        {
            options_hub.SetRaceResultsHandler( make_race_results_handler() );
        }

        /// <summary>
        /// When a current scenario exists, the damage, rules, wear, laps and stage values are not
        /// set from track settings, and the car blender's damage mode is left unchanged.
        /// </summary>
        static void setup_singleplayer_options( DORNEMEXOptionsHub options_hub )
        {
            // Install things that should always be done:
            install_shared_options_hub_elements( options_hub );

            // Configure scenario
            if ( GSProxy.gameState.GetScenarioManager() != null &&
                GSProxy.gameState.GetScenarioManager().GetCurrentScenario() != null )
            {
                options_hub.SetScenario( GSProxy.gameState.GetScenarioManager().GetCurrentScenario() );
            }
            else
            {
                TrackSettings.Data set_data = GSProxy.gameState.GetTrackSettingsData();

                PhysType.DamageMode dmg = convert_damage_mode( GSProxy.playerState.GetSettingsData().damage );
                // The damage mode goes to both the car blender and the options hub, so the two
                // stay in agreement.
                CarManager.CarBlender.SetDamageMode(dmg);
                options_hub.SetDamageMode( dmg );
                options_hub.SetRules( convert_rules( set_data.flag ) );

                options_hub.SetWearFactor( set_data.wearFactor );

                TrackSettingsConfig.RaceLengthInfo race_length_info = TrackSettingsConfig.GetRaceLengthInfo( set_data.raceLength );
                IEventInfo info = get_event_info();
                // The lap count depends on the selected race length and the event. Stages are
                // built from this same lap count.
                int laps = race_length_info.GetLapCountForEvent( info.id );
                options_hub.SetRaceLaps( laps );

                PhysType.StageConfiguration stage_config;
                if ( set_data.enableStages == TrackSettingsConfig.EnableStagesType.ENABLED )
                {
                    // When stages are disabled, an empty configuration is still set rather than
                    // leaving the previous one.
                    stage_config = PhysType.StageConfiguration.CreateFromEventInfo(info, laps);
                }
                else
                {
                    stage_config = PhysType.StageConfiguration.CreateEmpty();
                }
                options_hub.SetStageConfiguration( stage_config );
            }
            

            // Driving Bakwards doesn't do anything in Single player, yet.
            options_hub.SetDrivingBackwardsRule( string.Empty );

            // pqr setting
            PQRSetting pqr_setting = GSProxy.gameState.GetGameStatePolicy().pqrSetting;
            // Practice and qualifying come from the game state policy even when a scenario is
            // active.
            options_hub.SetPracticeEnabled( is_practice_enabled( pqr_setting ) );
            options_hub.SetQualifyType( get_qualify_type( pqr_setting ) );
        }

        static void setup_multiplayer_options( DORNEMEXOptionsHub options_hub )
        {
            // Multiplayer always runs without damage, whatever the player's own settings say.
            PhysType.DamageMode dmg = PhysType.DamageMode.DMG_OFF;
            CarManager.CarBlender.SetDamageMode( dmg );
            options_hub.SetDamageMode( dmg );

            // Install things that should always be done:
            install_shared_options_hub_elements( options_hub );

            // The lobby values come from the copy cached in the net game model.
            INetGameModel game_model = GSProxy.gameState.GetNetGameModel();
            INetLobby net_lobby_state = game_model.GetCachedGameInfo();

            options_hub.SetRules( convert_rules( net_lobby_state.flagSetting ) );

            options_hub.SetWearFactor( net_lobby_state.wearFactor );

            options_hub.SetRaceLaps( net_lobby_state.numLaps );

            options_hub.SetDrivingBackwardsRule( net_lobby_state.drivingBackwardsRule );

            // Stages ( inspector )
            options_hub.SetStageConfiguration( net_lobby_state.stageCfg );

            // pqr setting
            options_hub.SetPracticeEnabled( false );
            // Multiplayer skips practice and qualifying entirely.
            options_hub.SetQualifyType( PhysType.QualifyType.QT_DISABLED );
        }

        /// <summary>
        /// The presence of a net game model is the only multiplayer test. If it stays set, a later
        /// single-player race takes the multiplayer path.
        /// </summary>
        static bool is_multiplayer()
        {
            return null != GSProxy.gameState.GetNetGameModel();
        }

        static void setup_options_hub()
        {
            DORNEMEXOptionsHub options_hub = DORNEMEXOptionsHub.GetGlobal();
            if ( is_multiplayer() )
            {
                setup_multiplayer_options( options_hub );
            }
            else
            {
                setup_singleplayer_options( options_hub );
            }
        }

        // Unity API
        void Awake()
        {
            // Runs in Awake, so the loader and the options hub are configured before any Start
            // method in the scene runs.
            configure_loader();
            setup_options_hub();
        }
    }
}
