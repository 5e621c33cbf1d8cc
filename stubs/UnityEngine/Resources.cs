// Stand-in for Unity's Resources and Instantiate: the assets a game's Resources folder holds are
// built by code that the host registers (prefabs) or read from the game's Resources folder (data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text = "";
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> s_builders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>Host side: what the Resources folder holds under this path, as a prefab would.</summary>
        public static void Register( string path, Func<Object> build ) { s_builders[path] = build; s_loaded.Remove( path ); }

        /// <summary>A registered asset, or a data file of the game's Resources folder as a TextAsset; null if none.</summary>
        public static Object Load( string path )
        {
            if ( s_loaded.TryGetValue( path, out Object o ) ) { return o; }
            if ( s_builders.TryGetValue( path, out Func<Object> build ) ) { o = SceneManagement.SceneManager.build_asset( build ); }
            else
            {
                string file = Directory.Exists( folder ) ? Directory.GetFiles( folder, "*", SearchOption.AllDirectories )
                    .FirstOrDefault( f => Path.ChangeExtension( Path.GetRelativePath( folder, f ), null ).Replace( '\\', '/' ) == path ) : null;
                if ( file == null ) { return null; }
                // Every file found in the folder becomes a TextAsset holding its text, whatever
                // its kind, whereas Unity would give an image as a texture.
                o = new TextAsset { name = Path.GetFileNameWithoutExtension( file ), text = File.ReadAllText( file ) };
            }
            s_loaded[path] = o;
            return o;
        }

        public static T Load<T>( string path ) where T : Object { return Load( path ) as T; }

        /// <summary>
        /// The asset is loaded at once, inside this call; in Unity a ResourceRequest finishes over
        /// later frames.
        /// </summary>
        public static ResourceRequest LoadAsync( string path ) { return new ResourceRequest { asset = Load( path ) }; }

        static string folder { get { return Path.Combine( AppContext.BaseDirectory, "Resources" ); } }
    }

    public partial class Object
    {
        public static T Instantiate<T>( T original ) where T : Object { return (T)Instantiate( (Object)original ); }

        public static T Instantiate<T>( T original, Transform parent ) where T : Object { return Instantiate( original, parent, false ); }

        public static T Instantiate<T>( T original, Transform parent, bool world_position_stays ) where T : Object
        {
            T copy = Instantiate( original );
            GameObject go = copy as GameObject ?? ( copy as Component )?.gameObject;
            go.transform.SetParent( parent, world_position_stays );
            return copy;
        }

        /// <summary>Copies a GameObject with its children, components and their field values; references inside the copy point at the copy. A material is copied with its values.</summary>
        public static Object Instantiate( Object original )
        {
            if ( original is Material mat ) { return new Material( mat ) { name = mat.name + "(Clone)" }; }
            GameObject src = original as GameObject ?? ( original as Component )?.gameObject;
            // Any other object, a ScriptableObject for one, comes back as the same instance, where
            // Unity returns a copy.
            if ( src == null ) { return original; }
            var map = new Dictionary<object, object>( ReferenceEqualityComparer.Instance );
            GameObject copy = copy_tree( src, null, map );
            foreach ( var pair in map.ToList() )
            {
                if ( pair.Key is Component c && !( c is Transform ) ) { copy_fields( c, (Component)pair.Value, map ); }
            }
            copy.name = src.name + "(Clone)";
            if ( src.activeSelf ) { copy.SetActive( true ); }
            return original is Component oc ? (Object)map[oc] : copy;
        }

        static GameObject copy_tree( GameObject src, Transform parent, Dictionary<object, object> map )
        {
            var dst = new GameObject( src.name );
            dst.SetActive( false );
            if ( parent != null ) { dst.transform.SetParent( parent ); }
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            // Only sizeDelta is carried over to a copied RectTransform; anchoredPosition keeps its
            // default, though Unity copies it.
            if ( src.transform is RectTransform src_rect && dst.transform is RectTransform dst_rect ) { dst_rect.sizeDelta = src_rect.sizeDelta; }
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach ( Component c in src.components.Skip( 1 ) )
            {
                var nc = (Component)Activator.CreateInstance( c.GetType(), true );
                dst.add_component_raw( nc );
                map[c] = nc;
            }
            foreach ( Transform child in src.transform.m_children )
            {
                GameObject child_copy = copy_tree( child.gameObject, dst.transform, map );
                if ( child.gameObject.activeSelf ) { child_copy.SetActive( true ); }
            }
            return dst;
        }

        static void copy_fields( Component src, Component dst, Dictionary<object, object> map )
        {
            if ( src is Behaviour b ) { ( (Behaviour)dst ).enabled = b.enabled; }
            dst.name = src.name;
            for ( Type t = src.GetType(); !s_engine_bases.Contains( t ); t = t.BaseType ) { copy_declared( t, src, dst, map ); }
        }

        static readonly HashSet<Type> s_engine_bases = new HashSet<Type>
        {
            typeof( Object ), typeof( Component ), typeof( Behaviour ), typeof( MonoBehaviour ), typeof( Transform ), typeof( RectTransform ),
        };

        static void copy_declared( Type t, object src, object dst, Dictionary<object, object> map )
        {
            foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
            {
                // As in Unity, only serialized fields are copied; the rest keep their initial values.
                if ( f.IsInitOnly || f.IsNotSerializedField() ) { continue; }
                f.SetValue( dst, copy_value( f.GetValue( src ), map ) );
            }
        }

        static object copy_value( object v, Dictionary<object, object> map )
        {
            if ( v == null ) { return null; }
            if ( map.TryGetValue( v, out object mapped ) ) { return mapped; }
            if ( v is Array a && !( v is string ) )
            {
                var c = Array.CreateInstance( a.GetType().GetElementType(), a.Length );
                for ( int i = 0; i < a.Length; ++i ) { c.SetValue( copy_value( a.GetValue( i ), map ), i ); }
                return c;
            }
            if ( v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof( List<> ) )
            {
                var c = (IList)Activator.CreateInstance( v.GetType() );
                foreach ( object o in list ) { c.Add( copy_value( o, map ) ); }
                return c;
            }
            // A nested [Serializable] class instance is returned as is, so the copy shares it with
            // the original; Unity gives the copy its own instance.
            return v;
        }
    }
}
