// Stand-in for the race camera package of the physics prefabs (RaceCameras): it shows only the
// players' laps. As the physics prefab does in the game, it runs the race: it starts it once it is
// in the scene and steps it each frame.
using DORNEMEX.GameState.Settings;
using DORNEMEX.Types;
using UnityEngine;
using UnityEngine.UI;

namespace RaceCameras
{
    public enum VIEW_MODE { SINGLE, SPLIT }

    public class DORNEMEXPhysicsPrefabWarehouse
    {
        static readonly DORNEMEXPhysicsPrefabWarehouse s_global = new DORNEMEXPhysicsPrefabWarehouse();

        public static DORNEMEXPhysicsPrefabWarehouse GetGlobal() { return s_global; }

        public RaceCameraPackage InstantiateRaceCameraPackage()
        {
            return new GameObject( "RaceCameraPackage" ).AddComponent<RaceCameraPackage>();
        }
    }

    public class RaceCameraPackage : MonoBehaviour
    {
        VIEW_MODE m_mode;
        Text m_hud;

        public void SetMode( VIEW_MODE mode ) { m_mode = mode; }

        void Start()
        {
            // Two players share the screen.
            if ( DORNEMEXOptionsHub.GetGlobal().GetNumberPlayers() == 2 ) { SetMode( VIEW_MODE.SPLIT ); }
            PhysDLL.StartRace( m_mode );
            m_hud = gameObject.AddComponent<Text>();
        }

        void Update()
        {
            PhysDLL.Step( Time.deltaTime );
            m_hud.text = PhysDLL.Hud();
        }
    }
}
