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

    /// <summary>A font's metrics at the size it was made for.</summary>
    public class Font : Object
    {
        public int fontSize = 14;
        public float ascent = 11f;
    }

    /// <summary>Keeps its textures by property name; "_MainTex" is the main one.</summary>
    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, Texture> m_textures = new System.Collections.Generic.Dictionary<string, Texture>();

        public Material() { }
        public Material( Material source )
        {
            name = source.name;
            m_textures = new System.Collections.Generic.Dictionary<string, Texture>( source.m_textures );
        }

        public Texture mainTexture { get { return GetTexture( "_MainTex" ); } set { SetTexture( "_MainTex", value ); } }
        public Texture GetTexture( string property ) { return m_textures.TryGetValue( property, out Texture t ) ? t : null; }
        public void SetTexture( string property, Texture t ) { m_textures[property] = t; }
    }

    /// <summary>Draws nothing; holds the materials it would draw with.</summary>
    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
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
