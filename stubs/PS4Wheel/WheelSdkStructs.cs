// Stand-ins for the console wheel SDKs' data structs (Logitech wheel library, Sony pad library).
// The bindings that pass them run only on that console; here they only need to compile.
using System.Runtime.InteropServices;

namespace DORNEMEX.Platform.PS4.Wheel
{
    [StructLayout( LayoutKind.Sequential )]
    public struct logiWheelData { }

    [StructLayout( LayoutKind.Sequential )]
    public struct logiForceEffect { }

    [StructLayout( LayoutKind.Sequential )]
    public struct ScePadData { }
}
