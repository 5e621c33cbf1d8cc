// Stand-in for Unity's asset types: missing art is a blank placeholder; audio plays nothing.
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;
        public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum HorizontalWrapMode { Wrap, Overflow }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width = 1;
        public int height = 1;
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();

        public static Sprite Create( Texture2D texture, Rect rect, Vector2 pivot ) { return new Sprite { texture = texture }; }
    }

    public class Font : Object { }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material() { }

        /// <summary>A copy of the source's values, as Unity's copy constructor makes.</summary>
        public Material( Material source ) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing; keeps what it is told, so a fade can be followed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>A short sound over what plays; nothing to keep.</summary>
        public void PlayOneShot( AudioClip clip ) { }

        internal override string screen_line() { return isPlaying ? "[music]" : null; }
    }
}
