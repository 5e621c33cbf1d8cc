using UnityEngine;

// This class stores a set of ShadowSettings that together make up a 
// simple profile of shadow settings that a camera can use.
// Use instances of this object in prefabs to track many different levels of shadow quality
// for different camera modes and preferences.
public class DORNEMEXQualitySettings : ScriptableObject
{
    /// <summary>
    /// Kept separate from Unity's ShadowResolution so presets serialize through this enum;
    /// MapDORNEMEXResToUnityRes converts it.
    /// </summary>
    public enum DORNEMEXShadowResolution
    {
        LOW,
        MEDIUM,
        HIGH,
        VERYHIGH
    }
    
    [System.Serializable]
    public class ShadowSettings
    {
        public ShadowProjection shadowProjection;
        public DORNEMEXShadowResolution shadowResolution;
        public float shadowDistance;
        public float shadowNearPlane;
        /// <summary>
        /// Written straight to QualitySettings.shadowCascades.
        /// </summary>
        public int shadowCascades;
        public Vector3 shadowCascade4Split;
        public float shadowCascade2Split;
    }

    [Header("Shadow Settings")]
    public ShadowSettings       defaultShadowSettings;
    public ShadowSettings       nearChaseShadowSettings;
    public ShadowSettings       tvCamShadowSettings;
    public ShadowSettings       pitboxShadowSettings;
}
