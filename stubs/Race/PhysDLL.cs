// Stand-in for the physics DLL (DORNEMEX.Types.PhysDLL): the race itself is not rebuilt. A race
// runs from its own inputs to its end: the laps come from the options hub, each AI car's pace is
// drawn from the track's skill table for the set AI skill (through the series' tweaker), and each
// player's pace is their THROTTLE minus BRAKE in every frame. The AI cars are a season's drivers, or
// else the series' drivers (and a challenge's challenger) but those in the players' seats. Each
// car's laps and finish are timed, in race seconds, from the distance it covers; the finishes, with
// their times and best laps, go to the game's race results handler in the order the cars cross the
// line. The cars go into the game's car list, and each car's pit box graphics are asked of the
// game's provider. A short replay ends the race: it starts on the TV camera, cuts to the chase
// camera and back, and then the race is over.
using System;
using System.Collections.Generic;
using System.Linq;
using D2DConvertedDataWarehouse;
using DORNEMEX.Game;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.Input;
using DORNEMEX.Pitboxes;
using RaceCameras;
using UnityEngine;

namespace DORNEMEX.Types
{
    public static class PhysDLL
    {
        // A pace of 1 is 200 mph; the race runs 180 times faster than real time (10 miles a
        // second), so a race of the default settings ends in a few seconds.
        const float TOP_SPEED_MPH = 200f;
        const float TIME_SCALE = 180f;
        const float MILES_PER_SECOND = TOP_SPEED_MPH * TIME_SCALE / 3600f;
        // With the brake held a player's car still crawls on, so every race ends.
        const float CRAWL_PACE = 0.2f;

        class Car
        {
            public int player = -1;
            public PersonaId driver;
            public float pace;
            public float miles;
            public bool finished;
            public int laps;
            // The race seconds when the car last crossed the line, and its best lap.
            public float lap_start;
            public float best_lap = float.MaxValue;
        }

        static readonly List<Car> s_cars = new List<Car>();
        static RaceResultsHandler s_results;
        static float s_race_miles;
        static float s_lap_miles;
        static int s_laps;
        // The race seconds so far.
        static float s_time;
        // The replay's seconds so far; negative while the race runs.
        const float REPLAY_SECONDS = 2f;
        static float s_replay_time = -1f;

        internal static void StartRace( VIEW_MODE view, Transform package )
        {
            s_replay_time = -1f;
            DORNEMEXOptionsHub hub = DORNEMEXOptionsHub.GetGlobal();
            s_results = hub.GetRaceResultsHandler();
            IEventInfo info = EventListUtil.GetEventInfo( s_results.EventId );
            s_laps = hub.GetRaceLaps();
            s_lap_miles = info.track.trackLength;
            s_race_miles = s_laps * s_lap_miles;
            s_time = 0f;
            s_cars.Clear();
            for ( int i = 0; i < hub.GetNumberPlayers(); ++i )
            {
                s_cars.Add( new Car { player = i, driver = GSProxy.gameState.GetSelectedDrivers()[i].base_persona_id } );
            }

            Skill skill = hub.GetAISkill();
            int custom_ai = GSProxy.gameState.GetTrackSettingsData().custom_ai;
            float ai_strength = custom_ai > 0 ? custom_ai / 100f : 1f;
            ID2DConvertedTrackData data = TrackDataLookup.Get( info.track.id );
            SkillTable table = data.GetSkillTable( skill );
            ID2DTrackDataTweaker tweaker = data.GetTweaker( hub.GetLeague() );
            if ( tweaker != null ) { table = tweaker.TweakSkillTable( skill, table ); }
            LeagueInfo league = GameDataProvider.loaded.leagues.Find( l => l.leagueType == hub.GetLeague() );
            IEnumerable<PersonaId> field = league.personas.Select( p => p.id );
            if ( hub.GetScenario() != null ) { field = field.Append( hub.GetScenario().m_challengingDriver ); }
            foreach ( PersonaId driver in hub.GetAIDrivers() ?? field.Distinct().Where( d => !s_cars.Any( c => c.driver == d ) ).ToList() )
            {
                s_cars.Add( new Car { driver = driver, pace = UnityEngine.Random.Range( table.Min, table.Max ) * ai_strength } );
            }

            CarList cars = CarList.GetGlobal();
            cars.Clear();
            foreach ( Car car in s_cars )
            {
                CarAppearanceId appearance = car.player >= 0 ? GSProxy.gameState.GetSelectedDrivers()[car.player].appearance_id
                    : CarAppearanceManager.GetDefaultCarAppearanceForPersona( car.driver );
                cars.Add( new CarListEntry { passport = new CarPassport { persona_id = car.driver, appearance_id = appearance } } );
            }
            DORNEMEXGameMaster.begin();
            DORNEMEXReplayController.begin();
            DORNEMEXPhysXProvider.begin( package, s_cars.Count );

            PlayerLoop.Output( "[race] " + s_results.EventId + ": " + hub.GetRaceLaps() + " laps, " + s_cars.Count + " cars, "
                + hub.GetLeague() + " AI " + skill + ( custom_ai > 0 ? " at " + custom_ai + "%" : "" ) + ", " + hub.GetDamageMode() + ", " + hub.GetRules() + ", " + hub.GetWearFactor() + ", "
                + hub.GetStageConfiguration().stage_cnt + " stages, practice " + ( hub.GetPracticeEnabled() ? "on" : "off" ) + ", "
                + hub.GetQualifyType() + ", " + view + ( hub.GetScenario() != null ? ", challenge by " + hub.GetScenario().m_challengingDriver : "" ) );
            load_pit_boxes();
        }

        static void load_pit_boxes()
        {
            if ( DORNEMEXProviderManager.make_pit_goc == null ) { return; }
            IPitboxGraphicalObjectCreator goc = DORNEMEXProviderManager.make_pit_goc();
            int lods = 0;
            for ( int i = 0; i < s_cars.Count; ++i )
            {
                lods = goc.GetPitboxGraphics( i ).lod_chain.Length;
            }
            PlayerLoop.Output( "[race] pit boxes: " + s_cars.Count + " cars, " + lods + " levels of detail each" );
        }

        /// <summary>The race is over: its objects go.</summary>
        internal static void EndRace()
        {
            s_results = null;
            DORNEMEXGameMaster.end();
            DORNEMEXReplayController.end();
            DORNEMEXPhysXProvider.end();
        }

        public static void CameraGetTVCamInfo( out PhysType.TVCamInfo info, int viewport )
        {
            DORNEMEXGameMaster gm = DORNEMEXGameMaster.TryGlobal();
            info.ignore_frame = gm == null || gm.GetCameraType( viewport ) != PhysType.CameraTypeEnum.CAMERA_TV;
        }

        internal static void Step( float dt )
        {
            if ( s_results == null ) { return; }
            foreach ( Car car in s_cars.Where( c => !c.finished ) )
            {
                float miles = ( car.player < 0 ? car.pace : player_pace( car.player ) ) * MILES_PER_SECOND * dt;
                time_laps( car, miles, dt );
                car.miles += miles;
            }
            s_time += dt * TIME_SCALE;
            // Cars that reach the line in the same frame finish in the order they crossed it.
            foreach ( Car car in s_cars.Where( c => !c.finished && c.miles >= s_race_miles ).OrderBy( c => c.lap_start ).ToList() )
            {
                car.finished = true;
                s_results.OnCarFinished( car.player, car.driver, car.lap_start, car.best_lap );
            }
            if ( s_cars.All( c => c.finished ) && s_replay_time < REPLAY_SECONDS )
            {
                replay( dt );
            }
            else if ( s_cars.All( c => c.finished ) )
            {
                DORNEMEXReplayController.GetGlobal().set_status( false );
                DORNEMEXGameMaster.GetGlobal().set_camera( 0, PhysType.CameraTypeEnum.CAMERA_NEAR_CHASE );
                s_results.OnRaceOver();
                var players = s_cars.Where( c => c.player >= 0 ).ToList();
                PlayerLoop.Output( "[race] finished: place " + string.Join( ", ", players.Select( c => s_results.GetPlace( c.player ) ) ) + " of " + s_cars.Count
                    + ", best lap " + string.Join( ", ", players.Select( c => c.best_lap.ToString( "0.000" ) ) ) );
                s_results = null;
            }
        }

        /// <summary>Each line the car crosses in this frame's miles: when it crossed, from how far it had to go.</summary>
        static void time_laps( Car car, float miles, float dt )
        {
            while ( car.laps < s_laps && ( car.laps + 1 ) * s_lap_miles <= car.miles + miles )
            {
                float crossed = s_time + ( ( car.laps + 1 ) * s_lap_miles - car.miles ) / miles * dt * TIME_SCALE;
                car.best_lap = Math.Min( car.best_lap, crossed - car.lap_start );
                car.lap_start = crossed;
                ++car.laps;
            }
        }

        /// <summary>The TV camera for the first half, the chase camera for a quarter, then TV again.</summary>
        static void replay( float dt )
        {
            if ( s_replay_time < 0f )
            {
                s_replay_time = 0f;
                DORNEMEXReplayController.GetGlobal().set_status( true );
            }
            else
            {
                s_replay_time += dt;
            }
            bool chase = s_replay_time >= REPLAY_SECONDS * 0.5f && s_replay_time < REPLAY_SECONDS * 0.75f;
            DORNEMEXGameMaster.GetGlobal().set_camera( 0, chase ? PhysType.CameraTypeEnum.CAMERA_NEAR_CHASE : PhysType.CameraTypeEnum.CAMERA_TV );
        }

        /// <summary>What the race shows: each player's lap.</summary>
        internal static string Hud()
        {
            if ( s_results == null ) { return ""; }
            return string.Join( "   ", s_cars.Where( c => c.player >= 0 ).Select( c => "LAP " + Math.Min( s_laps, (int)( c.miles * s_laps / s_race_miles ) + 1 ) + " OF " + s_laps ) );
        }

        static float player_pace( int player )
        {
            IGameControllerState state = InputSys.Global().GetPlayerControls( player ).GetGameControllerState();
            float input = state.GetAnalog( GameAnalogControlType.THROTTLE ) - state.GetAnalog( GameAnalogControlType.BRAKE );
            return Math.Clamp( input, CRAWL_PACE, 1f );
        }
    }
}
