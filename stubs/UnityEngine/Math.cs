// Stand-in for Unity's value types.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2( float x, float y ) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
        public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
        public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
        public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;
        public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}

namespace UnityEngine
{
    public static class Mathf
    {
        public static int Max( int a, int b ) { return a > b ? a : b; }
        public static float Max( float a, float b ) { return a > b ? a : b; }
        public static int RoundToInt( float f ) { return (int)System.Math.Round( f, System.MidpointRounding.ToEven ); }
    }
}

namespace UnityEngine
{
    /// <summary>As Unity's, it starts from a new seed each run; InitState sets the seed.</summary>
    public static class Random
    {
        static System.Random s_random = new System.Random();

        public static void InitState( int seed ) { s_random = new System.Random( seed ); }

        public static int Range( int min, int max_exclusive ) { return s_random.Next( min, max_exclusive ); }

        /// <summary>
        /// Max is never returned here, since NextDouble stays below 1; Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range( float min, float max ) { return min + (float)s_random.NextDouble() * ( max - min ); }
    }
}
