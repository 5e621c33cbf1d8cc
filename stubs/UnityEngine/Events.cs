// Stand-in for Unity's UnityEvent: the calls a scene file wires up in the inspector, which the
// host adds as listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener( UnityAction call ) { m_calls.Add( call ); }

        public void Invoke()
        {
            foreach ( UnityAction call in m_calls.ToArray() ) { call(); }
        }
    }
}
