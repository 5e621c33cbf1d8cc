// Stand-in for Unity's engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour).
// A plain stand-in that lets the game's scripts run on this machine; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        public string name = "";
        internal bool m_destroyed;

        public static bool operator ==( Object a, Object b )
        {
            bool a_null = a is null || a.m_destroyed;
            bool b_null = b is null || b.m_destroyed;
            if ( a_null || b_null ) { return a_null && b_null; }
            return ReferenceEquals( a, b );
        }

        public static bool operator !=( Object a, Object b ) { return !( a == b ); }

        public static implicit operator bool( Object o ) { return !( o is null ) && !o.m_destroyed; }

        public override bool Equals( object o ) { return o is Object other ? this == other : ( o == null && m_destroyed ); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction happens at once here, with OnDisable and OnDestroy sent during the call;
        /// Unity defers it to the end of the current frame's update loop, so the object stays
        /// usable until then.
        /// </summary>
        public static void Destroy( Object o )
        {
            if ( o is GameObject go ) { go.destroy(); }
            else if ( o is Component c ) { c.gameObject.remove_component( c ); }
            else if ( !( o is null ) ) { o.m_destroyed = true; }
        }

        public static void DontDestroyOnLoad( Object o )
        {
            GameObject go = o as GameObject ?? ( o as Component )?.gameObject;
            // Moves the root of the object's hierarchy to the persistent scene; Unity does this
            // only for root objects and warns otherwise.
            if ( go != null ) { SceneManagement.SceneManager.move_to_persistent( go.transform.root.gameObject ); }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only components on active objects are found, so asking for a GameObject or an object
            // that is not a component gives null, unlike Unity.
            foreach ( GameObject go in SceneManagement.SceneManager.all_objects() )
            {
                if ( go.activeInHierarchy )
                {
                    T c = go.GetComponent<T>();
                    if ( c != null ) { return c; }
                }
            }
            return null;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        readonly List<Component> m_components = new List<Component>();
        bool m_active_self = true;
        internal SceneManagement.Scene m_scene;

        public GameObject() : this( "New Game Object" ) { }

        /// <summary>An active object of that name in the loaded scenes; null if none.</summary>
        public static GameObject Find( string name )
        {
            return SceneManagement.SceneManager.all_objects().FirstOrDefault( go => go.activeInHierarchy && go.name == name );
        }

        public GameObject( string name )
        {
            this.name = name;
            m_scene = SceneManagement.SceneManager.scene_for_new_objects();
            // Every object gets a RectTransform as its first component, which transform reads; in
            // Unity only UI objects have one.
            m_components.Add( new RectTransform() );
            m_components[0].m_game_object = this;
            m_scene.m_data.roots.Add( this );
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active_self; } }
        public bool activeInHierarchy
        {
            get { return m_active_self && !m_destroyed && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
        }
        public SceneManagement.Scene scene { get { return transform.root.gameObject.m_scene; } }

        public void SetActive( bool value )
        {
            if ( value == m_active_self ) { return; }
            bool was = activeInHierarchy;
            m_active_self = value;
            if ( was != activeInHierarchy ) { active_changed( !was ); }
        }

        internal void active_changed( bool now_active )
        {
            foreach ( Component c in m_components.ToList() )
            {
                if ( c is Behaviour b ) { b.active_changed( now_active ); }
            }
            foreach ( Transform child in transform.m_children.ToList() )
            {
                if ( child.gameObject.m_active_self ) { child.gameObject.active_changed( now_active ); }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }

        public Component AddComponent( Type type )
        {
            Component c = (Component)Activator.CreateInstance( type, true );
            c.m_game_object = this;
            // The name is copied once; Unity's component name reads the GameObject's, so a later
            // rename does not reach components here.
            c.name = name;
            m_components.Add( c );
            SerializedFields.fill_placeholders( c );
            if ( c is Behaviour b && activeInHierarchy ) { b.active_changed( true ); }
            return c;
        }

        internal void add_component_raw( Component c )
        {
            c.m_game_object = this;
            m_components.Add( c );
        }

        internal void remove_component( Component c )
        {
            if ( c is Behaviour b ) { b.destroyed(); }
            c.m_destroyed = true;
            m_components.Remove( c );
        }

        public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent( Type type ) { return m_components.FirstOrDefault( type.IsInstanceOfType ); }

        public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>( bool include_inactive = false )
        {
            return GetComponentsInChildren<T>( include_inactive ).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>( bool include_inactive = false )
        {
            var found = new List<T>();
            collect( found, include_inactive );
            return found.ToArray();
        }

        void collect<T>( List<T> found, bool include_inactive )
        {
            if ( !include_inactive && !activeInHierarchy ) { return; }
            found.AddRange( m_components.OfType<T>() );
            foreach ( Transform child in transform.m_children )
            {
                child.gameObject.collect( found, include_inactive );
            }
        }

        internal IEnumerable<Component> components { get { return m_components; } }

        internal void destroy()
        {
            if ( m_destroyed ) { return; }
            foreach ( Transform child in transform.m_children.ToList() ) { child.gameObject.destroy(); }
            foreach ( Component c in m_components.ToList() )
            {
                if ( c is Behaviour b ) { b.destroyed(); }
                c.m_destroyed = true;
            }
            m_destroyed = true;
            if ( transform.parent != null ) { transform.parent.m_children.Remove( transform ); }
            else { m_scene.m_data.roots.Remove( this ); }
        }
    }

    public class Component : Object
    {
        internal GameObject m_game_object;

        public GameObject gameObject { get { return m_game_object; } }
        public Transform transform { get { return m_game_object.transform; } }
        public T GetComponent<T>() { return m_game_object.GetComponent<T>(); }
        public T GetComponentInChildren<T>( bool include_inactive = false ) { return m_game_object.GetComponentInChildren<T>( include_inactive ); }
        public T[] GetComponentsInChildren<T>( bool include_inactive = false ) { return m_game_object.GetComponentsInChildren<T>( include_inactive ); }

        /// <summary>The line this component adds to the printed screen, if any.</summary>
        internal virtual string screen_line() { return null; }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if ( value == m_enabled ) { return; }
                m_enabled = value;
                if ( gameObject.activeInHierarchy ) { enabled_changed( value ); }
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && gameObject.activeInHierarchy; } }

        internal virtual void active_changed( bool now_active )
        {
            if ( now_active && !m_awoken )
            {
                m_awoken = true;
                Messages.send( this, "Awake" );
            }
            if ( m_enabled ) { enabled_changed( now_active ); }
        }

        internal virtual void enabled_changed( bool now_enabled )
        {
            Messages.send( this, now_enabled ? "OnEnable" : "OnDisable" );
        }

        internal virtual void destroyed()
        {
            if ( m_awoken )
            {
                if ( isActiveAndEnabled ) { Messages.send( this, "OnDisable" ); }
                Messages.send( this, "OnDestroy" );
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine( IEnumerator routine )
        {
            // Unlike Unity, which refuses to start a coroutine on an inactive object, this stub
            // starts it and runs it to its first yield regardless.
            var c = new Coroutine( this, routine );
            m_coroutines.Add( c );
            c.Tick();
            return c;
        }

        public void StopCoroutine( Coroutine c )
        {
            if ( c != null ) { c.Stop(); m_coroutines.Remove( c ); }
        }

        public void StopAllCoroutines()
        {
            foreach ( Coroutine c in m_coroutines ) { c.Stop(); }
            m_coroutines.Clear();
        }

        internal override void active_changed( bool now_active )
        {
            if ( !now_active ) { StopAllCoroutines(); }
            base.active_changed( now_active );
        }

        internal override void destroyed()
        {
            StopAllCoroutines();
            base.destroyed();
        }
    }

    [AttributeUsage( AttributeTargets.Field )]
    public class SerializeField : Attribute { }

    /// <summary>An inspector heading; it changes nothing.</summary>
    [AttributeUsage( AttributeTargets.Field )]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute( string header ) { }
    }

    /// <summary>An editor menu entry that makes the asset; it changes nothing.</summary>
    [AttributeUsage( AttributeTargets.Class )]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
