// Stand-in for the Beautify camera effect (BeautifyEffect.Beautify): it draws nothing and keeps
// the values it is given.
using UnityEngine;

namespace BeautifyEffect
{
    public class Beautify : MonoBehaviour
    {
        public bool depthOfField;
        // What the focus follows; none focuses at a fixed distance.
        [System.NonSerialized] public Transform depthOfFieldTargetFocus;
    }
}
