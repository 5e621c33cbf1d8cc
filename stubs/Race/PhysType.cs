// Stand-in for the physics DLL's types (DORNEMEX.Types.PhysType): the race rules the game hands
// to the physics, and its cameras. Only what the game's code names.
namespace DORNEMEX.Types
{
    public class PhysType
    {
        public enum DamageMode { DMG_OFF, DMG_NORMAL, DMG_FULL }

        public enum QualifyType { QT_DISABLED, QT_CLASSIC_2002_STYLE, QT_NEW_STYLE }

        public enum Rules { FLAGS_NONE, FLAGS_BLACK_ONLY, FLAGS_ALL }

        public enum CameraTypeEnum { CAMERA_COCKPIT, CAMERA_NEAR_CHASE, CAMERA_FAR_CHASE, CAMERA_TV, CAMERA_PITBOX }

        /// <summary>The TV camera of a viewport; a frame it marks to ignore has no car in its shot.</summary>
        public struct TVCamInfo
        {
            public bool ignore_frame;
        }

        public class StageConfiguration
        {
            // The stages a race is split into, the last one ending with the race; 0 for none.
            public int stage_cnt;

            public static StageConfiguration CreateEmpty() { return new StageConfiguration(); }

            /// <summary>Two stages and the final one, as a race has; fewer when it has fewer laps.</summary>
            public static StageConfiguration CreateFromEventInfo( IEventInfo info, int laps )
            {
                return new StageConfiguration { stage_cnt = System.Math.Min( 3, laps ) };
            }
        }
    }
}
