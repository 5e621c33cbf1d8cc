// Stand-in for the car blender of the game's car manager (DORNEMEX.CarManager.CarBlender): it
// blends the cars' damaged looks, which are not drawn here, so the damage mode changes nothing.
using DORNEMEX.Types;

namespace DORNEMEX.CarManager
{
    public static class CarBlender
    {
        public static void SetDamageMode( PhysType.DamageMode mode ) { }
    }
}
