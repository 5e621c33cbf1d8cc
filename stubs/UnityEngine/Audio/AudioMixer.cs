// Stand-in for Unity's audio mixer: it keeps its exposed parameters (volumes in decibels);
// it plays nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_parameters = new Dictionary<string, float>();

        public bool SetFloat( string name, float value )
        {
            m_parameters[name] = value;
            return true;
        }

        public bool GetFloat( string name, out float value ) { return m_parameters.TryGetValue( name, out value ); }
    }

    public class AudioMixerGroup : Object { }
}
