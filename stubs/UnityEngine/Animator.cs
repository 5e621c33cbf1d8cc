// Stand-in for Unity's Animator: a state that is played runs for a short fixed time (its
// normalizedTime reaches 1) and then holds. It renders nothing; the printed screen shows the
// state by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public int shortNameHash;
    }

    public class Animator : Behaviour
    {
        public const float STATE_SECONDS = 0.25f;

        static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
        int m_state;
        float m_start_time;

        public static int StringToHash( string name )
        {
            int hash = 17;
            foreach ( char c in name ) { hash = unchecked( hash * 31 + c ); }
            s_names[hash] = name;
            return hash;
        }

        public void Play( int state_hash, int layer, float normalized_time )
        {
            m_state = state_hash;
            m_start_time = Time.time - normalized_time * STATE_SECONDS;
        }

        public void Play( string state_name ) { Play( StringToHash( state_name ), 0, 0f ); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layer )
        {
            return new AnimatorStateInfo { normalizedTime = m_state == 0 ? 1f : ( Time.time - m_start_time ) / STATE_SECONDS, shortNameHash = m_state };
        }

        /// <summary>Applies the current pose at once; nothing is drawn, so there is nothing more to do.</summary>
        public void Update( float delta_time ) { }

        internal override string screen_line() { return m_state == 0 ? null : "[" + s_names[m_state] + "]"; }
    }
}
