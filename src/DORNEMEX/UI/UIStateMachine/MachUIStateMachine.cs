using System.Collections;
using System.Collections.Generic;
using DORNEMEX.CarManager;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Input;
using DORNEMEX.Platform.PC;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Career_ContinueMenu;
using DORNEMEX.UI.Screens.Career_ContractConfirmation;
using DORNEMEX.UI.Screens.Career_ContractSelection;
using DORNEMEX.UI.Screens.Career_Event;
using DORNEMEX.UI.Screens.Common_Demo;
using DORNEMEX.UI.Screens.Common_MachDriverSelection;
using DORNEMEX.UI.Screens.Common_MachLeagueSelection;
using DORNEMEX.UI.Screens.Common_MachRaceResults;
using DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01;
using DORNEMEX.UI.Screens.Common_MachMainMenu;
using DORNEMEX.UI.Screens.Common_MachTitle;
using DORNEMEX.UI.Screens.Common_MachTrackSelection;
using DORNEMEX.UI.Screens.Common_PaintKit;
using DORNEMEX.UI.Screens.Common_PaintKitMakeSelect;
using DORNEMEX.UI.Screens.Common_PlayoffGrid;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Chase;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Points;
using DORNEMEX.UI.Screens.Common_Store;
using DORNEMEX.UI.Screens.Common_MachAdjustSettings;
using DORNEMEX.UI.Screens.Intro_InputSelection;
using DORNEMEX.UI.Screens.Intro_MachDifficultySelection;
using DORNEMEX.UI.Screens.Intro_MachShowDriverLicense;
using DORNEMEX.UI.Screens.Intro_MachShowSpeedPoints;
using DORNEMEX.UI.Screens.Intro_MachWelcome;
using DORNEMEX.UI.Screens.Intro_UnknownController;
using DORNEMEX.UI.Screens.Multiplayer_Home;
using DORNEMEX.UI.Screens.Multiplayer_RollingSeasonUpdate;
using DORNEMEX.UI.Screens.Options_AgeVerification;
using DORNEMEX.UI.Screens.Options_ControllerMapping;
using DORNEMEX.UI.Screens.Options_ControllerSettings;
using DORNEMEX.UI.Screens.Options_ControllerSettingsWheel;
using DORNEMEX.UI.Screens.Options_InputSelection;
using DORNEMEX.UI.Screens.Options_MachLegal;
using DORNEMEX.UI.Screens.Options_MachMainMenu;
using DORNEMEX.UI.Screens.Options_MachMusicCredits;
using DORNEMEX.UI.Screens.Options_MachSoundSettings;
using DORNEMEX.UI.Screens.Options_MachVisualSettings;
using DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby;
using DORNEMEX.UI.Screens.RaceLoader;
using DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate;
using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;
using DORNEMEX.Utility.MemCard;
using UnityEngine;

namespace DORNEMEX.UI.UIStateMachine
{
	/// <summary>
	/// Lives in the UI scene and runs the front end: the title, then the main menu, and from each
	/// entry the screens that the handlers' return values lead to. A joystick that no profile
	/// matches brings up the unknown-controller screen over whatever shows.
	/// </summary>
	public class MachUIStateMachine : MonoBehaviour
	{
		// The demo kiosk's scene runs the demo instead of the title and menus.
		[SerializeField] bool m_demo;

		bool m_signed;

		readonly Queue<string> m_unknown_devices = new Queue<string>();
		bool m_showing_unknown_device;

		void OnEnable() { PCInputDevices.e_OnUnknownDevice += on_unknown_device; }

		void OnDisable() { PCInputDevices.e_OnUnknownDevice -= on_unknown_device; }

		void on_unknown_device(string profile_location) { m_unknown_devices.Enqueue(profile_location); }

		IEnumerator Start()
		{
			if (m_demo)
			{
				yield return demo();
				yield break;
			}
			while (true)
			{
				var title = new Common_MachTitleHandler();
				yield return MachUIWindowManager.DoScreen(title);
				if (title.GetReturnValue().please_quit)
				{
					Application.Quit();
					yield break;
				}
				yield return PlatformProxy.UserBegin();
				if (!MemCardSystem.SaveExists() || GSProxy.playerState.profileInProgress)
				{
					yield return first_start();
				}
				yield return main_menu();
				yield return PlatformProxy.UserEnd();
			}
		}

		/// <summary>
		/// The player's profile on the game's first start: the controller or wheel, the driving
		/// experience and what the career will show; then the save, so that later starts skip it.
		/// A start cut short (the wheel setup saves) leaves the profile in progress, to do again.
		/// </summary>
		IEnumerator first_start()
		{
			GSProxy.playerState.profileInProgress = true;
			var input = new Intro_InputSelectionHandler();
			yield return MachUIWindowManager.DoScreen(input);
			GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint = input.GetReturnValue().selection == Intro_InputSelectionReturn.ReturnValue.WHEEL;
			var experience = new Intro_MachDifficultySelectionHandler();
			yield return MachUIWindowManager.DoScreen(experience);
			// The wheel's range set up just before stays.
			int steering_range = GSProxy.playerState.GetSettingsData().steeringRange;
			Experience chosen = (Experience)experience.GetReturnValue().selection;
			GSProxy.playerState.settings = Defaults.MakeDefaults(chosen);
			GSProxy.playerState.settings.steeringRange = steering_range;
			// Normal races the short default; Expert 25%, the shortest length that outlasts a full
			// tank (the setups' 22 gallons over the AI's fuel per lap) at every track.
			GSProxy.gameState.GetTrackSettingsData().raceLength = chosen == Experience.EXPERT ? TrackSettingsConfig.RaceLengthType.PERCENT_25 : TrackSettingsConfig.RaceLengthType.PERCENT_7;
			yield return MachUIWindowManager.DoScreen(new Intro_MachWelcomeHandler());
			yield return MachUIWindowManager.DoScreen(new Intro_MachShowDriverLicenseHandler());
			yield return MachUIWindowManager.DoScreen(new Intro_MachShowSpeedPointsHandler());
			GSProxy.playerState.profileInProgress = false;
			yield return MemCardSystem.Save();
		}

		/// <summary>
		/// A demo race at a time, each with the demo's driver and AI strength, until exit quits.
		/// </summary>
		IEnumerator demo()
		{
			while (true)
			{
				var demo = new Common_DemoHandler();
				yield return MachUIWindowManager.DoScreen(demo);
				if (demo.retval.please_quit)
				{
					Application.Quit();
					yield break;
				}
				yield return race(DORNEMEXOptionsHub.GetGlobal().GetEventInfo().id, 1, null);
			}
		}

		/// <summary>
		/// Until cancel goes back to the title.
		/// </summary>
		IEnumerator main_menu()
		{
			while (true)
			{
				var menu = new Common_MachMainMenuHandler();
				yield return MachUIWindowManager.DoScreen(menu);
				switch (menu.GetReturnValue().selection)
				{
					case Common_MachMainMenuReturn.ReturnValue.NONE:
						yield break;
					case Common_MachMainMenuReturn.ReturnValue.RACE:
						yield return quick_race();
						break;
					case Common_MachMainMenuReturn.ReturnValue.MULTIPLAYER:
						yield return multiplayer();
						break;
					case Common_MachMainMenuReturn.ReturnValue.DLC_PACKS:
						yield return MachUIWindowManager.DoScreen(new Common_StoreHandler());
						break;
					case Common_MachMainMenuReturn.ReturnValue.MY_DRIVER:
						yield return my_driver();
						break;
					case Common_MachMainMenuReturn.ReturnValue.RACE_SPLITSCREEN:
						yield return split_screen();
						break;
					case Common_MachMainMenuReturn.ReturnValue.CHAMPIONSHIP:
						yield return championship();
						break;
					case Common_MachMainMenuReturn.ReturnValue.CAREER:
						yield return career();
						break;
					case Common_MachMainMenuReturn.ReturnValue.OPTIONS:
						yield return options();
						break;
				}
			}
		}

		/// <summary>
		/// The driver, then the races; until cancel on the driver goes back to the main menu.
		/// </summary>
		IEnumerator quick_race()
		{
			while (true)
			{
				var driver = new Common_MachDriverSelectionHandler(0);
				yield return MachUIWindowManager.DoScreen(driver);
				if (driver.GetReturnValue().selection != Common_MachDriverSelectionReturn.ReturnValue.FORWARD)
				{
					yield break;
				}
				yield return races(1);
			}
		}

		/// <summary>
		/// A started career: continue, or reset and begin anew. A new career: the series, the
		/// contract and its confirmation, after which the player drives for the team, as a continued
		/// career does: its season. Until cancel goes back to the main menu.
		/// </summary>
		IEnumerator career()
		{
			if (GSProxy.gameState.career != null && GSProxy.gameState.career.IsStarted())
			{
				var menu = new Career_ContinueMenuHandler();
				yield return MachUIWindowManager.DoScreen(menu);
				if (!menu.GetReturnValue().next_state)
				{
					yield break;
				}
				if (GSProxy.gameState.career != null)
				{
					yield return career_season();
					yield break;
				}
			}
			GSProxy.gameState.career = new CareerProgress();
			yield return sign_contract(() => new Career_TeamLeagueSelectionHandler());
			if (!m_signed)
			{
				GSProxy.gameState.career = null;
				yield break;
			}
			GSProxy.gameState.career.StartSeason();
			yield return MemCardSystem.Save();
			yield return career_season();
		}

		/// <summary>
		/// The career's schedule, then its calendar; each race the player runs there is followed by
		/// its results and the standings, and then the calendar again. After the season (also when a
		/// career is continued then) the player signs for the next one. Until the calendar is left for
		/// the main menu.
		/// </summary>
		IEnumerator career_season()
		{
			yield return career_schedule();
			while (true)
			{
				CareerProgress career = GSProxy.gameState.career;
				if (career.GetCurrentState() == CareerProgressState.POST_SEASON)
				{
					yield return sign_contract(() => new Career_ContractLeagueSelectionHandler());
					if (!m_signed)
					{
						yield break;
					}
					career.StartSeason();
					yield return MemCardSystem.Save();
					continue;
				}
				var calendar = new Career_EventHandler();
				yield return MachUIWindowManager.DoScreen(calendar);
				if (career.GetCurrentState() == CareerProgressState.POST_SEASON)
				{
					continue;
				}
				if (calendar.GetReturnValue().back)
				{
					yield break;
				}
				yield return career_race();
			}
		}

		/// <summary>
		/// The career's season schedule, the series in turn; a raced event shows its results.
		/// </summary>
		IEnumerator career_schedule()
		{
			var schedule = new Career_SeasonScheduleHandler();
			while (true)
			{
				yield return MachUIWindowManager.DoScreen(schedule);
				Career_SeasonScheduleReturn choice = schedule.GetReturnValue();
				if (choice.selection != Career_SeasonScheduleReturn.ReturnValue.ACCEPT)
				{
					yield break;
				}
				yield return career_results(choice.series_selected, choice.event_index);
				schedule = new Career_SeasonScheduleHandler(choice.event_index, choice.series_selected);
			}
		}

		IEnumerator career_results(LeagueType league, int event_idx)
		{
			ICareerProgress career = GSProxy.gameState.GetCareerProgress();
			yield return MachUIWindowManager.DoScreen(new Common_MachRaceResultsHandler(event_idx, career.GetSeasonProgressByLeague(league), career.GetSeasonProgressViewModelByLeague(league)));
		}

		/// <summary>
		/// Today's race in the player's car of the series (the team's, or the guest drive's), then
		/// its results, the standings, and the playoff grid while a chase the player is in is on.
		/// </summary>
		IEnumerator career_race()
		{
			CareerProgress career = GSProxy.gameState.career;
			LeagueType league = career.GetLeagueTypeForNextEvent();
			ISeasonProgress season = career.GetSeasonProgressByLeague(league);
			int event_idx = season.GetCurrentEventIdx();
			HotSeatDisplay hot_seat = career.playerState.activeHotSeat;
			JoinedTeam joined = career.playerState.joinedTeams.Find(j => j.league == league);
			PersonaId driver = hot_seat != null ? hot_seat.team.memberIds[hot_seat.team.memberIds.Count - 1] : joined.driver;
			CarAppearanceId appearance = hot_seat != null ? CarAppearanceManager.GetDefaultCarAppearanceForPersona(driver) : joined.appearance;
			ISelectedDriverInfo own = GSProxy.gameState.GetSelectedDrivers()[0];
			PersonaId own_driver = own.base_persona_id;
			CarAppearanceId own_appearance = own.appearance_id;
			GSProxy.gameState.GetSelectedDrivers().Set(0, driver, appearance);
			yield return LeagueManager.Instance.SetCurrentLeague(league);
			// The season's drivers but the one whose car the player drives (a guest drive's).
			yield return race(season.GetSeasonInfo().seasonEventList[event_idx].eventInfo.id, 1, null, ((SeasonProgress)season).GetDrivers().FindAll(d => d != driver));
			GSProxy.gameState.GetSelectedDrivers().Set(0, own_driver, own_appearance);
			career.OnPlayerRace(DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler());
			yield return MemCardSystem.Save();
			yield return career_results(league, event_idx);
			while (true)
			{
				var points = new Career_SeasonStandings_PointsHandler(league);
				yield return MachUIWindowManager.DoScreen(points);
				if (points.GetReturnValue().next_state != Career_SeasonStandings_PointsReturn.STATE.CHASE)
				{
					break;
				}
				var chase = new Career_SeasonStandings_ChaseHandler(points.GetReturnValue().league_selected);
				yield return MachUIWindowManager.DoScreen(chase);
				if (chase.GetReturnValue().next_state != Career_SeasonStandings_ChaseReturn.STATE.POINTS)
				{
					break;
				}
				league = chase.GetReturnValue().league_selected;
			}
			bool chase_on = false;
			foreach (LeagueType series in new[] { LeagueType.CUP, LeagueType.XFINITY, LeagueType.TRUCK })
			{
				chase_on |= career.playerState.PlayerIsInLeague(series) && career.GetSeasonProgressViewModelByLeague(series).IsChaseActive();
			}
			if (chase_on)
			{
				yield return MachUIWindowManager.DoScreen(new Career_PlayoffGridHandler());
			}
		}

		/// <summary>
		/// A series with teams that want the player (the series for a new career, or the
		/// contracts after a season), a seat in one of them and the contract's confirmation;
		/// cancel steps back a screen, and out of the series. m_signed tells whether the player
		/// joined the team.
		/// </summary>
		IEnumerator sign_contract(System.Func<AMachScreenHandler<Common_MachLeagueSelectionReturn>> make_series)
		{
			m_signed = false;
			while (true)
			{
				var series = make_series();
				yield return MachUIWindowManager.DoScreen(series);
				if (series.GetReturnValue().selection == Common_MachLeagueSelectionReturnValue.NONE)
				{
					yield break;
				}
				yield return LeagueManager.Instance.SetCurrentLeague(series.GetReturnValue().GetLeague());
				var seat = new TeamJoinParams();
				while (true)
				{
					var contract = new Career_ContractSelectionHandler(seat);
					yield return MachUIWindowManager.DoScreen(contract);
					Career_ContractSelectionReturn chosen = contract.GetReturnValue();
					if (chosen.selection != Career_ContractSelectionReturn.ReturnValue.FORWARD)
					{
						break;
					}
					seat = chosen.selectedTeamJoinParams;
					var confirm = new Career_ContractConfirmationHandler(chosen.selectedTeam, seat.driver_to_replace);
					yield return MachUIWindowManager.DoScreen(confirm);
					if (confirm.GetReturnValue().accept)
					{
						GSProxy.gameState.career.JoinTeam(chosen.selectedTeam, seat.driver_to_replace, chosen.selectedCarAppearance);
						m_signed = true;
						yield break;
					}
				}
			}
		}

		/// <summary>
		/// A series, then its season; until cancel on the series goes back to the main menu.
		/// Choosing a series whose season is over starts its next season.
		/// </summary>
		IEnumerator championship()
		{
			while (true)
			{
				var series = new Common_MachLeagueSelectionHandler();
				yield return MachUIWindowManager.DoScreen(series);
				Common_MachLeagueSelectionReturn choice = series.GetReturnValue();
				if (choice.selection == Common_MachLeagueSelectionReturnValue.NONE)
				{
					yield break;
				}
				yield return LeagueManager.Instance.SetCurrentLeague(choice.GetLeague());
				ISeasonProgress progress = GSProxy.gameState.GetSeasonProgress();
				if (progress != null && progress.IsSeasonFinished())
				{
					GSProxy.gameState.StartSeason(choice.GetLeague());
				}
				yield return season();
			}
		}

		/// <summary>
		/// The schedule; leaving it goes on to the next event: the driver, the event's race, its
		/// results, the standings and, in the chase, the playoff grid. Until the driver is not
		/// chosen, or the season is over.
		/// </summary>
		IEnumerator season()
		{
			while (true)
			{
				yield return schedule();
				if (GSProxy.gameState.GetSeasonProgress() != null && GSProxy.gameState.GetSeasonProgress().IsSeasonFinished())
				{
					yield break;
				}
				var driver = new Common_MachDriverSelectionHandler(0);
				yield return MachUIWindowManager.DoScreen(driver);
				if (driver.GetReturnValue().selection != Common_MachDriverSelectionReturn.ReturnValue.FORWARD)
				{
					yield break;
				}
				var season = (SeasonProgress)GSProxy.gameState.GetSeasonProgress() ?? GSProxy.gameState.StartSeason(LeagueManager.Instance.GetCurrentLeagueInfo().leagueType);
				int event_idx = season.GetCurrentEventIdx();
				yield return race(season.GetSeasonInfo().seasonEventList[event_idx].eventInfo.id, 1, null, season.GetDrivers());
				season.AddEventResults(DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler());
				yield return MemCardSystem.Save();
				yield return MachUIWindowManager.DoScreen(new Common_MachRaceResultsHandler(event_idx));
				yield return standings();
				if (GSProxy.gameState.GetSeasonProgressViewModel().IsChaseActive())
				{
					yield return MachUIWindowManager.DoScreen(new Common_PlayoffGridHandler());
				}
			}
		}

		/// <summary>
		/// The running season's schedule, or the preview of the series' season before it starts;
		/// accept on a raced event shows its results and comes back to it.
		/// </summary>
		IEnumerator schedule()
		{
			int selected = -1;
			while (true)
			{
				LeagueType league = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
				var schedule = GSProxy.gameState.GetSeasonProgress() == null
					? new Common_MachSeasonScheduleHandler_v01(GameDataProvider.loaded.leagues.Find(l => l.leagueType == league).season.id)
					: new Common_MachSeasonScheduleHandler_v01(selected);
				yield return MachUIWindowManager.DoScreen(schedule);
				Common_MachSeasonScheduleReturn choice = schedule.GetReturnValue();
				if (choice.selection != Common_MachSeasonScheduleReturn.ReturnValue.ACCEPT)
				{
					yield break;
				}
				selected = choice.event_index;
				yield return MachUIWindowManager.DoScreen(new Common_MachRaceResultsHandler(selected));
			}
		}

		/// <summary>
		/// The points standings, and the chase standings as their returns lead.
		/// </summary>
		IEnumerator standings()
		{
			while (true)
			{
				var points = new Common_SeasonStandings_PointsHandler();
				yield return MachUIWindowManager.DoScreen(points);
				if (points.GetReturnValue().next_state != Common_SeasonStandings_PointsReturn.STATE.CHASE)
				{
					yield break;
				}
				var chase = new Common_SeasonStandings_ChaseHandler();
				yield return MachUIWindowManager.DoScreen(chase);
				if (chase.GetReturnValue().next_state != Common_SeasonStandings_ChaseReturn.STATE.POINTS)
				{
					yield break;
				}
			}
		}

		/// <summary>
		/// Each player's driver, then the races for both; cancel on player 1's driver goes back to
		/// player 0's, and on player 0's to the main menu.
		/// </summary>
		IEnumerator split_screen()
		{
			while (true)
			{
				var driver = new Common_MachDriverSelectionHandler(0, true);
				yield return MachUIWindowManager.DoScreen(driver);
				if (driver.GetReturnValue().selection != Common_MachDriverSelectionReturn.ReturnValue.FORWARD)
				{
					yield break;
				}
				driver = new Common_MachDriverSelectionHandler(1, true);
				yield return MachUIWindowManager.DoScreen(driver);
				if (driver.GetReturnValue().selection == Common_MachDriverSelectionReturn.ReturnValue.FORWARD)
				{
					yield return races(2);
				}
			}
		}

		/// <summary>
		/// Track selection and the races chosen there, each coming back to track selection with
		/// its results; until cancel. In split screen the players take turns to choose, and the
		/// rolling season shows after each race.
		/// </summary>
		IEnumerator races(int number_players)
		{
			bool is_split_screen = number_players > 1;
			DORNEMEX.Game.RaceResultsHandler results = null;
			int chooser = 0;
			while (true)
			{
				var tracks = new Common_MachTrackSelectionHandler(results, is_split_screen, chooser);
				yield return MachUIWindowManager.DoScreen(tracks);
				Common_MachTrackSelectionReturn choice = tracks.GetReturnValue();
				DORNEMEXScenario scenario = null;
				EventId event_id = choice.eventID;
				if (choice.next_state == Common_MachTrackSelectionReturn.STATE.CHALLENGE)
				{
					scenario = ScenarioWarehouse.GetDefaultPack().GetScenario(choice.scenarioIdx);
					event_id = scenario.GetEventId();
				}
				else if (choice.next_state != Common_MachTrackSelectionReturn.STATE.ACCEPT)
				{
					// Split screen hands the screens to each player in turn; player 0 has them back.
					MachUIWindowManager.SetFocusPlayer(0);
					yield break;
				}
				yield return race(event_id, number_players, scenario);
				results = DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler();
				if (is_split_screen)
				{
					for (int player = 0; player < number_players; ++player)
					{
						GSProxy.gameState.GetRollingSeasonTracker().AddRace(ParticipantId.QUICKRACE_PLAYER_ID[player], results.TrackId, results.GetPlace(player), results.GetPoints(player));
					}
					yield return MemCardSystem.Save();
					yield return MachUIWindowManager.DoScreen(new SplitScreen_RollingSeasonUpdateHandler());
					chooser = (chooser + 1) % number_players;
				}
			}
		}

		/// <summary>
		/// The event's race in the current series; the record at its track is kept from before,
		/// for track selection to count up from. A season's race has that season's drivers as its AI cars.
		/// </summary>
		IEnumerator race(EventId event_id, int number_players, DORNEMEXScenario scenario, List<PersonaId> ai_drivers = null)
		{
			IEventInfo event_info = EventListUtil.GetEventInfo(event_id);
			LeagueType league = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
			DORNEMEXOptionsHub hub = DORNEMEXOptionsHub.GetGlobal();
			hub.SetEventInfo(event_info);
			hub.SetLeague(league);
			hub.SetNumberPlayers(number_players);
			hub.SetAIDrivers(ai_drivers);
			GSProxy.gameState.GetScenarioManager().SetCurrentScenario(scenario);
			GSProxy.CacheTrackRecord(league, event_info.track.id);
			yield return RaceLauncher.RunRace();
			GSProxy.gameState.GetScenarioManager().SetCurrentScenario(null);
		}

		/// <summary>
		/// Until cancel goes back to the main menu.
		/// </summary>
		IEnumerator options()
		{
			while (true)
			{
				var menu = new Options_MachMainMenuHandler();
				yield return MachUIWindowManager.DoScreen(menu);
				switch (menu.GetReturnValue().selection)
				{
					case Options_MachMainMenuReturn.ReturnValue.NONE:
						yield break;
					case Options_MachMainMenuReturn.ReturnValue.RACE_SETTINGS:
						yield return MachUIWindowManager.DoScreen(new Common_MachAdjustSettingsHandler(ScreenSource.OPTIONS, typeof(Common_MachAdjustSettings_Popup).ToString()));
						break;
					case Options_MachMainMenuReturn.ReturnValue.CONTROLLER:
						yield return controls();
						break;
					case Options_MachMainMenuReturn.ReturnValue.VISUALS:
						yield return MachUIWindowManager.DoScreen(new Options_MachVisualSettingsHandler());
						break;
					case Options_MachMainMenuReturn.ReturnValue.SOUND:
						yield return MachUIWindowManager.DoScreen(new Options_MachSoundSettingsHandler());
						break;
					case Options_MachMainMenuReturn.ReturnValue.BIRTH_DATE:
						yield return MachUIWindowManager.DoScreen(new Options_AgeVerificationHandler());
						break;
					case Options_MachMainMenuReturn.ReturnValue.MUSIC_CREDITS:
						yield return MachUIWindowManager.DoScreen(new Options_MachMusicCreditsHandler());
						break;
					case Options_MachMainMenuReturn.ReturnValue.LEGAL:
						yield return MachUIWindowManager.DoScreen(new Options_MachLegalHandler());
						break;
				}
			}
		}

		/// <summary>
		/// The input device, then its settings; until cancel goes back to the options.
		/// </summary>
		IEnumerator controls()
		{
			while (true)
			{
				var selection = new Options_InputSelectionHandler();
				yield return MachUIWindowManager.DoScreen(selection);
				Options_InputSelectionReturn.ReturnValue device = selection.GetReturnValue().selection;
				if (device == Options_InputSelectionReturn.ReturnValue.CONTROLLER || device == Options_InputSelectionReturn.ReturnValue.WHEEL)
				{
					GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint = device == Options_InputSelectionReturn.ReturnValue.WHEEL;
					yield return MemCardSystem.Save();
				}
				switch (device)
				{
					case Options_InputSelectionReturn.ReturnValue.EXIT:
						yield break;
					case Options_InputSelectionReturn.ReturnValue.CONTROLLER:
						yield return MachUIWindowManager.DoScreen(new Options_ControllerSettingsHandler());
						break;
					case Options_InputSelectionReturn.ReturnValue.WHEEL:
						yield return MachUIWindowManager.DoScreen(new Options_ControllerSettingsWheelHandler());
						break;
					case Options_InputSelectionReturn.ReturnValue.CONFIG:
						yield return MachUIWindowManager.DoScreen(new Options_ControllerMappingHandler());
						break;
				}
			}
		}

		/// <summary>
		/// The make of the current series' custom car, then its paint kit with that make, and back
		/// to the make; until cancel on the make goes back to the main menu.
		/// </summary>
		IEnumerator my_driver()
		{
			while (true)
			{
				LeagueType league = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
				CarModel model = CarAppearanceManager.GetCarAppearance(CarAppearanceId.GetLocalCustomAppearanceId(league)).model;
				var make = new Common_PaintKitMakeSelectHandler(model);
				yield return MachUIWindowManager.DoScreen(make);
				// GetMake() gives FORD for a cancel too.
				if (make.GetReturnValue().selection == Common_PaintKitMakeSelectReturnValue.NONE)
				{
					yield break;
				}
				yield return MachUIWindowManager.DoScreen(new Common_PaintKitHandler(league, make.GetReturnValue().GetMake()));
			}
		}

		/// <summary>
		/// Online until cancel, or an online error, goes back to the main menu: the home screen;
		/// from it the driver, or a lobby to create, whose session's race is followed by the
		/// rolling-season update.
		/// </summary>
		IEnumerator multiplayer()
		{
			var online = new NetGameModel();
			GSProxy.gameState.SetNetGameModel(online);
			while (true)
			{
				var home = new Multiplayer_HomeHandler();
				yield return MachUIWindowManager.DoScreen(home);
				Multiplayer_HomeReturn choice = home.GetReturnValue();
				if (choice.drop_out || choice.selection == Multiplayer_HomeReturn.ReturnValue.NONE)
				{
					break;
				}
				if (choice.selection == Multiplayer_HomeReturn.ReturnValue.DRIVER_SELECTION)
				{
					yield return MachUIWindowManager.DoScreen(new Common_MachDriverSelectionHandler(0));
					continue;
				}
				var lobby = new Multiplayer_MachCreateLobbyHandler();
				yield return MachUIWindowManager.DoScreen(lobby);
				if (!lobby.GetReturnValue().accept)
				{
					continue;
				}
				NGMSessionCreateParams session = lobby.GetReturnValue().lobbyParams;
				yield return online.CreateSession(session);
				yield return LeagueManager.Instance.SetCurrentLeague(session.league);
				// The series' drivers as AI cars only when the lobby has them on.
				yield return race(session.initial_cfg.eventId, 1, null, session.enableAI ? null : new List<PersonaId>());
				online.ReportRaceResults(DORNEMEXOptionsHub.GetGlobal().GetRaceResultsHandler(), session.league);
				var update = new Multiplayer_RollingSeasonUpdateHandler();
				yield return MachUIWindowManager.DoScreen(update);
				if (update.GetReturnValue().drop_out)
				{
					break;
				}
			}
			online.Leave();
			GSProxy.gameState.SetNetGameModel(null);
		}

		void Update()
		{
			if (!m_showing_unknown_device && m_unknown_devices.Count > 0)
			{
				StartCoroutine(show_unknown_device(m_unknown_devices.Dequeue()));
			}
		}

		IEnumerator show_unknown_device(string profile_location)
		{
			m_showing_unknown_device = true;
			yield return MachUIWindowManager.DoScreen(new Intro_UnknownControllerHandler(profile_location));
			m_showing_unknown_device = false;
		}
	}
}
