// Stand-in for Unity's serialization: the fields a scene or prefab would fill get blank
// placeholders, as missing art does; the host sets the values a scene file would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class FieldInfoExtensions
    {
        /// <summary>Unity serializes public fields and [SerializeField] ones, unless [NonSerialized].</summary>
        internal static bool IsNotSerializedField( this FieldInfo f )
        {
            return f.GetCustomAttribute<NonSerializedAttribute>() != null || ( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null );
        }
    }

    public static class SerializedFields
    {
        /// <summary>
        /// Nested serializable classes, counted together with placeholder components, are filled
        /// only this many levels deep, while Unity's serializer stops at ten.
        /// </summary>
        const int MAX_DEPTH = 3;
        static readonly HashSet<object> s_placeholders = new HashSet<object>( ReferenceEqualityComparer.Instance );
        [ThreadStatic] static int s_depth;

        /// <summary>Host side: sets a serialized field as the scene file would; a placeholder it replaces goes away.</summary>
        public static void Set( object target, string field, object value )
        {
            FieldInfo f = find( target.GetType(), field ) ?? throw new ArgumentException( target.GetType().Name + " has no field " + field );
            object old = f.GetValue( target );
            if ( old != null && s_placeholders.Remove( old ) )
            {
                if ( old is Component c ) { Object.Destroy( c.gameObject ); }
                else if ( old is GameObject go ) { Object.Destroy( go ); }
            }
            f.SetValue( target, value );
        }

        public static object Get( object target, string field ) { return find( target.GetType(), field ).GetValue( target ); }

        static FieldInfo find( Type type, string field )
        {
            for ( Type t = type; t != null; t = t.BaseType )
            {
                FieldInfo f = t.GetField( field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
                if ( f != null ) { return f; }
            }
            return null;
        }

        internal static void fill_placeholders( Component c )
        {
            if ( !( c is MonoBehaviour ) || s_depth >= MAX_DEPTH ) { return; }
            s_depth++;
            try { fill( c, c.transform ); }
            finally { s_depth--; }
        }

        static void fill( object target, Transform parent )
        {
            for ( Type t = target.GetType(); t != null && t != typeof( MonoBehaviour ) && t != typeof( object ); t = t.BaseType )
            {
                foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
                {
                    if ( f.IsInitOnly || f.IsNotSerializedField() ) { continue; }
                    if ( f.GetValue( target ) is object existing && !( existing is Object o && !o ) ) { continue; }
                    object value = placeholder( f.FieldType, f.Name, parent );
                    if ( value != null ) { f.SetValue( target, value ); }
                }
            }
        }

        static object placeholder( Type type, string name, Transform parent )
        {
            if ( type == typeof( string ) ) { return ""; }
            if ( type.IsArray ) { return Array.CreateInstance( type.GetElementType(), 0 ); }
            if ( type.IsGenericType && type.GetGenericTypeDefinition() == typeof( List<> ) ) { return Activator.CreateInstance( type ); }
            // Where Unity leaves an unassigned reference null, this stub makes a named child
            // object under the component and records it so that Set destroys it on replacement.
            if ( type == typeof( GameObject ) || ( typeof( Component ).IsAssignableFrom( type ) && !type.IsAbstract ) )
            {
                var go = new GameObject( name );
                go.transform.SetParent( parent );
                object made = type == typeof( GameObject ) ? go
                    : typeof( Transform ).IsAssignableFrom( type ) ? (object)go.transform
                    : go.AddComponent( type );
                s_placeholders.Add( made );
                return made;
            }
            // Other asset types get a fresh instance here; Unity leaves them null.
            if ( typeof( Object ).IsAssignableFrom( type ) && !type.IsAbstract && type.GetConstructor( Type.EmptyTypes ) != null )
            {
                return Activator.CreateInstance( type );
            }
            if ( type.IsClass && type.GetCustomAttribute<SerializableAttribute>() != null && type.GetConstructor( Type.EmptyTypes ) != null
                && s_depth < MAX_DEPTH )
            {
                object made = Activator.CreateInstance( type );
                s_depth++;
                try { fill( made, parent ); }
                finally { s_depth--; }
                return made;
            }
            return null;
        }
    }
}
