// Stand-in for the native "DirectInputFF" plug-in (DirectInput force feedback) and its imports.
// Force-feedback wheels are devices: the host says how many are plugged in, and the stand-in
// keeps which are acquired and the last force sent to each.
using System.Collections.Generic;

namespace DORNEMEX.Platform.PC
{
    public static class DirectInputFFImport
    {
        /// <summary>Host side: how many force-feedback devices are plugged in.</summary>
        public static int DevicesPresent;

        static bool s_inited;
        static int s_found;
        static readonly Dictionary<int, float> s_acquired = new Dictionary<int, float>();

        public static bool IsAcquired( int idx ) { return s_acquired.ContainsKey( idx ); }
        public static float GetForce( int idx ) { return s_acquired.TryGetValue( idx, out float f ) ? f : 0f; }

        public static bool Initialize() { s_inited = true; return true; }

        public static void Destroy() { s_inited = false; s_found = 0; s_acquired.Clear(); }

        public static bool FindDevices()
        {
            s_found = s_inited ? DevicesPresent : 0;
            return s_found > 0;
        }

        public static int GetNumDevices() { return s_found; }

        public static bool AcquireDevice( int idx )
        {
            if ( idx >= s_found ) { return false; }
            s_acquired[idx] = 0f;
            return true;
        }

        public static void ReleaseDevice( int idx ) { s_acquired.Remove( idx ); }

        public static void SetForce( int idx, float force )
        {
            if ( s_acquired.ContainsKey( idx ) ) { s_acquired[idx] = force; }
        }
    }
}
