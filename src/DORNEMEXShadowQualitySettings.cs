/*
 * Picks one of the serialized DORNEMEXQualitySettings profiles and copies its shadow values into
 * Unity's QualitySettings. ApplyDaySettings uses the splitscreen profile's default set in split
 * view. Otherwise it uses the profile for the player's saved shadow quality, taking the set that
 * matches camera 0's type. ApplyNightSettings starts from the default set of the player's profile
 * and forces very high resolution, zero cascades and a 300 unit distance. The two Map methods
 * convert between the custom resolution enum and Unity's ShadowResolution.
 */
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.Types;
using RaceCameras;
using UnityEngine;

// This class stores the static presets to use for the shadow quality settings in the game.
// This makes it possible to change shadow quality settings across a large amount of game
// code in a single place. Use an instance of this object in other systems to be able to 
// get all of these parameters.
public class DORNEMEXShadowQualitySettings : MonoPersistentLazySingleton<DORNEMEXShadowQualitySettings> 
{
    protected override void Awake()
    {
        base.Awake();
        
    }

    /// <summary>
    /// get_settings chooses among low, medium and high by quality level. The splitscreen profile is
    /// read only by ApplyDaySettings in split view.
    /// </summary>
    [SerializeField]
    private DORNEMEXQualitySettings  m_low       = null;

    [SerializeField]
    private DORNEMEXQualitySettings  m_medium    = null;

    [SerializeField]
    private DORNEMEXQualitySettings  m_high      = null;

    [SerializeField]
    private DORNEMEXQualitySettings  m_splitscreen      = null;

    /// <summary>
    /// Returns null for any quality value other than LOW, MEDIUM and HIGH.
    /// </summary>
    public static DORNEMEXQualitySettings GetSpecificSettings(DORNEMEXShadowQuality sq)
    {
        return get_settings(sq);
    }

    public static void ApplyDaySettings()
    {
        // Outside game project run mode, QualitySettings is left untouched.
        if (AppManager.AppRunModeIsGameProject() == false)
        {
            // No graphical setting changes when not in the game.
            return;
        }

        DORNEMEXQualitySettings.ShadowSettings settings = null;

        // In split view the camera type is ignored, and the splitscreen profile's default set is
        // always used.
        if (RaceCameraPackage.Instance.GetMode() == VIEW_MODE.SPLIT)
        {
            DORNEMEXQualitySettings splitSettings = DORNEMEXShadowQualitySettings.Instance.m_splitscreen;
            settings = splitSettings.defaultShadowSettings;
        }
        else
        {
            // Only camera index 0 decides which set is used. Any camera type not listed falls back
            // to defaultShadowSettings.
            DORNEMEXQualitySettings s = get_settings_from_player_state();
            PhysType.CameraTypeEnum cam_type = DORNEMEXGameMaster.GetGlobal().GetCameraType(0);
            switch (cam_type)
            {
                case PhysType.CameraTypeEnum.CAMERA_NEAR_CHASE: settings = s.nearChaseShadowSettings; break;
                case PhysType.CameraTypeEnum.CAMERA_TV: settings = s.tvCamShadowSettings; break;
                case PhysType.CameraTypeEnum.CAMERA_PITBOX: settings = s.pitboxShadowSettings; break;
                default: settings = s.defaultShadowSettings; break;
            }
        }

        apply_settings(settings);
    }

    public static void ApplyNightSettings()
    {
        // Outside game project mode only resolution, cascades and distance are written.
        // Projection, near plane and cascade splits keep their current values.
        bool running_chase = AppManager.AppRunModeIsGameProject();
        if (running_chase)
        {
            // Start with the default (chase) settings
            DORNEMEXQualitySettings shadowProfile = get_settings_from_player_state();

            // Then force really high settings
            DORNEMEXQualitySettings.ShadowSettings settings = new DORNEMEXQualitySettings.ShadowSettings();
            // The values are copied into a new object because ShadowSettings is a class. Changing
            // the profile's own instance would alter the shared ScriptableObject for every later
            // caller.
            copy_settings(settings, shadowProfile.defaultShadowSettings); // Start from the chase view
            settings.shadowResolution = DORNEMEXQualitySettings.DORNEMEXShadowResolution.VERYHIGH;
            settings.shadowCascades = 0; // One cascade
            settings.shadowDistance = 300.0f; // And a long distance
            apply_settings(settings);
        }
        else
        {
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 300.0f;
        }

    }

    /// <summary>
    /// Reads shadowQuality from the player's saved settings data and resolves it through
    /// get_settings.
    /// </summary>
    private static DORNEMEXQualitySettings get_settings_from_player_state()
    {
        DORNEMEX.GameState.Settings.Data settingsData = GSProxy.playerState.GetSettingsData();
        return get_settings(settingsData.shadowQuality);
    }


    /// <summary>
    /// A quality value other than the three listed leaves s null.
    /// </summary>
    private static DORNEMEXQualitySettings get_settings(DORNEMEXShadowQuality sq)
    {
        DORNEMEXQualitySettings s = null;

        switch (sq)
        {
            case DORNEMEXShadowQuality.HIGH: s = DORNEMEXShadowQualitySettings.Instance.m_high; break;
            case DORNEMEXShadowQuality.MEDIUM: s = DORNEMEXShadowQualitySettings.Instance.m_medium; break;
            case DORNEMEXShadowQuality.LOW: s = DORNEMEXShadowQualitySettings.Instance.m_low; break;
            // Demo mode can fall through to here
            default: break;
        }

        return s;
    }

    /// <summary>
    /// Copies field by field so that dest stays a separate object. A field added to ShadowSettings
    /// must also be added here and in apply_settings.
    /// </summary>
    private static void copy_settings(DORNEMEXQualitySettings.ShadowSettings dest, DORNEMEXQualitySettings.ShadowSettings src)
    {
        dest.shadowResolution = src.shadowResolution;
        dest.shadowProjection = src.shadowProjection;
        dest.shadowNearPlane = src.shadowNearPlane;
        dest.shadowDistance = src.shadowDistance;
        dest.shadowCascades = src.shadowCascades;
        dest.shadowCascade2Split = src.shadowCascade2Split;
        dest.shadowCascade4Split = src.shadowCascade4Split;
    }

    /// <summary>
    /// Writes all seven shadow fields. The resolution goes through MapDORNEMEXResToUnityRes because
    /// the profile stores the custom enum.
    /// </summary>
    private static void apply_settings(DORNEMEXQualitySettings.ShadowSettings s)
    {
        QualitySettings.shadowResolution = MapDORNEMEXResToUnityRes(s.shadowResolution);
        QualitySettings.shadowProjection = s.shadowProjection;
        QualitySettings.shadowDistance = s.shadowDistance;
        QualitySettings.shadowNearPlaneOffset = s.shadowNearPlane;
        QualitySettings.shadowCascades = s.shadowCascades;
        QualitySettings.shadowCascade2Split = s.shadowCascade2Split;
        QualitySettings.shadowCascade4Split = s.shadowCascade4Split;
    }

    /// <summary>
    /// Example: MEDIUM maps to ShadowResolution.Medium. A value outside the four cases keeps the
    /// initial VeryHigh.
    /// </summary>
    public static ShadowResolution MapDORNEMEXResToUnityRes( DORNEMEXQualitySettings.DORNEMEXShadowResolution s )
    {
        ShadowResolution unityRes = ShadowResolution.VeryHigh;
        switch (s)
        {
            case DORNEMEXQualitySettings.DORNEMEXShadowResolution.LOW: unityRes = ShadowResolution.Low; break;
            case DORNEMEXQualitySettings.DORNEMEXShadowResolution.MEDIUM: unityRes = ShadowResolution.Medium; break;
            case DORNEMEXQualitySettings.DORNEMEXShadowResolution.HIGH: unityRes = ShadowResolution.High; break;
            case DORNEMEXQualitySettings.DORNEMEXShadowResolution.VERYHIGH: unityRes = ShadowResolution.VeryHigh; break;
        }

        return unityRes;
    }

    /// <summary>
    /// This mirrors the forward map, so each of the four levels converts back to itself. Unmatched
    /// input gives VERYHIGH.
    /// </summary>
    public static DORNEMEXQualitySettings.DORNEMEXShadowResolution MapUnityResToDORNEMEXRes(ShadowResolution s)
    {
        DORNEMEXQualitySettings.DORNEMEXShadowResolution dornemexRes = DORNEMEXQualitySettings.DORNEMEXShadowResolution.VERYHIGH;
        switch (s)
        {
            case ShadowResolution.Low: dornemexRes = DORNEMEXQualitySettings.DORNEMEXShadowResolution.LOW; break;
            case ShadowResolution.Medium: dornemexRes = DORNEMEXQualitySettings.DORNEMEXShadowResolution.MEDIUM; break;
            case ShadowResolution.High: dornemexRes = DORNEMEXQualitySettings.DORNEMEXShadowResolution.HIGH; break;
            case ShadowResolution.VeryHigh: dornemexRes = DORNEMEXQualitySettings.DORNEMEXShadowResolution.VERYHIGH; break;
        }

        return dornemexRes;
    }
}
