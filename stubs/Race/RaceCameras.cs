// Stand-in for the race camera package of the physics prefabs (RaceCameras): it shows only the
// players' laps. As the physics prefab does in the game, it runs the race: once it is in the scene
// and the race's messages are allowed (DORNEMEXRaceMessageRelayer), it starts the race with the
// shadow presets of the event's time of day, applied again at each camera change, and the PC's
// replay camera effects, and steps it each frame; while it runs, up to the end of its replay, the
// loop is never still. Its camera carries the depth of field effect (Beautify).
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.Platform;
using DORNEMEX.Platform.PC;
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
        Camera m_camera;
        bool m_started;
        IPlatformReplayCameraEffects m_replay_effects;

        public static RaceCameraPackage Instance { get; private set; }

        public void SetMode( VIEW_MODE mode ) { m_mode = mode; }

        public VIEW_MODE GetMode() { return m_mode; }

        /// <summary>One camera, whatever the viewport.</summary>
        public Camera GetCamera( int viewport ) { return m_camera; }

        void Awake()
        {
            Instance = this;
            var cam = new GameObject( "PhysCam" );
            cam.transform.SetParent( transform );
            m_camera = cam.AddComponent<Camera>();
            cam.AddComponent<BeautifyEffect.Beautify>();
        }

        void Start()
        {
            // Two players share the screen.
            if ( DORNEMEXOptionsHub.GetGlobal().GetNumberPlayers() == 2 ) { SetMode( VIEW_MODE.SPLIT ); }
            m_hud = gameObject.AddComponent<Text>();
        }

        void Update()
        {
            if ( !m_started )
            {
                if ( DORNEMEXRaceMessageRelayer.IsInstantiated && !DORNEMEXRaceMessageRelayer.Instance.MessagesAreAllowed() ) { return; }
                start_race();
            }
            PhysDLL.Step( Time.deltaTime );
            m_hud.text = PhysDLL.Hud();
            // Never still until the race's scenes go, after its replay: no key is pressed meanwhile.
            PlayerLoop.lastChangeFrame = Time.frameCount;
        }

        void start_race()
        {
            m_started = true;
            PhysDLL.StartRace( m_mode, transform );
            apply_shadows();
            DORNEMEXGameMaster.GetGlobal().CameraChangedEvent += ( viewport, type ) => apply_shadows();
            m_replay_effects = new PCReplayCameraEffects();
            m_replay_effects.Startup();
        }

        /// <summary>The shadow presets of the event's time of day, for the camera now shown.</summary>
        void apply_shadows()
        {
            IEventInfo info = EventListUtil.GetEventInfo( DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler().EventId );
            if ( info.timeOfDay == TimeOfDay.NIGHT ) { DORNEMEXShadowQualitySettings.ApplyNightSettings(); }
            else { DORNEMEXShadowQualitySettings.ApplyDaySettings(); }
        }

        void OnDestroy()
        {
            if ( m_replay_effects != null ) { m_replay_effects.Shutdown(); }
            if ( m_started ) { PhysDLL.EndRace(); }
            if ( Instance == this ) { Instance = null; }
        }
    }
}
