/*
 * Adapts the pitbox loader singleton to IPitboxGraphicalObjectCreator through explicit
 * implementations. Each method passes the car index unchanged to PitboxLoader.Instance.
 */
using UnityEngine;

namespace DORNEMEX.Pitboxes
{
    class PitboxGraphicalObjectCreator : IPitboxGraphicalObjectCreator
    {
        Texture IPitboxGraphicalObjectCreator.GetDriverTexture( int car_idx )
        {
            return PitboxLoader.Instance.GetPrimaryTexture( car_idx );
        }

        PitboxGraphics IPitboxGraphicalObjectCreator.GetPitboxGraphics( int car_idx )
        {
            return PitboxLoader.Instance.GetPitboxGraphics( car_idx );
        }
    } // class PitboxGraphicalObjectCreator : IPitboxGraphicalObjectCreator
} // namespace DORNEMEX.Pitboxes
