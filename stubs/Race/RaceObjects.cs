// Stand-ins for the race's own objects of the physics prefab (DORNEMEX.Globals.DORNEMEXGameMaster,
// DORNEMEXReplayController, DORNEMEXPhysXProvider): the race is not rebuilt. They live while a race
// runs; the race stand-in (PhysDLL) switches their cameras and reports the replay that ends a race.
using System;
using System.Collections.Generic;
using DORNEMEX.Types;
using UnityEngine;

namespace DORNEMEX.Globals
{
    /// <summary>Each viewport's camera and the car it watches.</summary>
    public class DORNEMEXGameMaster
    {
        static DORNEMEXGameMaster s_global;
        readonly PhysType.CameraTypeEnum[] m_cameras = { PhysType.CameraTypeEnum.CAMERA_NEAR_CHASE, PhysType.CameraTypeEnum.CAMERA_NEAR_CHASE };

        public event Action<int, PhysType.CameraTypeEnum> CameraChangedEvent;

        public static DORNEMEXGameMaster GetGlobal() { return s_global; }
        public static DORNEMEXGameMaster TryGlobal() { return s_global; }

        internal static void begin() { s_global = new DORNEMEXGameMaster(); }
        internal static void end() { s_global = null; }

        public PhysType.CameraTypeEnum GetCameraType( int viewport ) { return m_cameras[viewport]; }

        /// <summary>Each viewport watches its player's car (car index = player).</summary>
        public int GetFocusCar( int viewport ) { return viewport; }

        internal void set_camera( int viewport, PhysType.CameraTypeEnum type )
        {
            if ( m_cameras[viewport] == type ) { return; }
            m_cameras[viewport] = type;
            PlayerLoop.Output( "[race] camera " + viewport + ": " + type );
            CameraChangedEvent?.Invoke( viewport, type );
        }
    }

    /// <summary>Tells its listeners when a replay starts (true) and ends (false).</summary>
    public class DORNEMEXReplayController
    {
        static DORNEMEXReplayController s_global;

        public event Action<bool> StatusListener;

        public static DORNEMEXReplayController GetGlobal() { return s_global; }

        internal static void begin() { s_global = new DORNEMEXReplayController(); }
        internal static void end() { s_global = null; }

        internal void set_status( bool is_replay )
        {
            PlayerLoop.Output( is_replay ? "[race] replay" : "[race] replay over" );
            StatusListener?.Invoke( is_replay );
        }
    }

    /// <summary>Each car's rigid body, on an object of its own under the race camera package.</summary>
    public class DORNEMEXPhysXProvider
    {
        static DORNEMEXPhysXProvider s_global;
        readonly List<Rigidbody> m_bodies = new List<Rigidbody>();

        public static DORNEMEXPhysXProvider GetGlobal() { return s_global; }

        internal static void begin( Transform parent, int cars )
        {
            s_global = new DORNEMEXPhysXProvider();
            for ( int i = 0; i < cars; ++i )
            {
                var car = new GameObject( "Car" + i );
                car.transform.SetParent( parent );
                s_global.m_bodies.Add( car.AddComponent<Rigidbody>() );
            }
        }

        internal static void end() { s_global = null; }

        public Rigidbody GetRigidBody( int car ) { return m_bodies[car]; }
    }
}
