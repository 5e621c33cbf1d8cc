// Stand-in for Unity's Transform and RectTransform: the hierarchy, local position and scale, and a rectangle's size.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent( value ); }
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild( int index ) { return m_children[index]; }

        public Vector3 position
        {
            // The sum of local positions up the chain, leaving out each parent's rotation and
            // scale, which Unity applies.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public void SetParent( Transform parent ) { SetParent( parent, true ); }

        /// <summary>
        /// world_position_stays is ignored: localPosition is kept, unlike in Unity.
        /// </summary>
        public void SetParent( Transform parent, bool world_position_stays )
        {
            if ( parent == m_parent ) { return; }
            GameObject go = gameObject;
            bool was_active = go.activeInHierarchy;
            if ( m_parent != null ) { m_parent.m_children.Remove( this ); }
            else { go.m_scene.m_data.roots.Remove( go ); }
            m_parent = parent;
            if ( parent != null ) { parent.m_children.Add( this ); }
            else { go.m_scene = SceneManagement.SceneManager.scene_for_new_objects(); go.m_scene.m_data.roots.Add( go ); }
            if ( was_active != go.activeInHierarchy ) { go.active_changed( !was_active ); }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;

        /// <summary>The rectangle's size is its sizeDelta, as when the anchors meet.</summary>
        public Rect rect { get { return new Rect( -sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y ); } }
    }
}
