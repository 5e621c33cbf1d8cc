// Stand-in for Unity's rendering types: meshes, renderers, cameras, rigid bodies and the quality
// settings. Nothing is drawn; each keeps what it is given.
namespace UnityEngine
{
    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class Rigidbody : Component { }

    public enum ShadowProjection { CloseFit, StableFit }

    public enum ShadowResolution { Low, Medium, High, VeryHigh }

    /// <summary>Keeps the shadow settings that are set; Unity's defaults until then.</summary>
    public static class QualitySettings
    {
        public static ShadowResolution shadowResolution;
        public static ShadowProjection shadowProjection;
        public static float shadowDistance;
        public static float shadowNearPlaneOffset;
        public static int shadowCascades;
        public static float shadowCascade2Split;
        public static Vector3 shadowCascade4Split;

        static QualitySettings() { reset(); }

        internal static void reset()
        {
            shadowResolution = ShadowResolution.Medium;
            shadowProjection = ShadowProjection.StableFit;
            shadowDistance = 150f;
            shadowNearPlaneOffset = 3f;
            shadowCascades = 4;
            shadowCascade2Split = 1f / 3f;
            shadowCascade4Split = new Vector3( 0.067f, 0.2f, 0.467f );
        }
    }

    /// <summary>An asset that lives outside the scenes; made by CreateInstance.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T { name = typeof( T ).Name }; }
    }
}
