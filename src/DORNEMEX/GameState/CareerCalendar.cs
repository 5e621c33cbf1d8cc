using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using D2DConvertedDataWarehouse;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// The player's standing: fans, money and momentum, the guest drive taken, and the incentive
	/// contract in each series.
	/// </summary>
	public partial class CareerPlayerState
	{
		public bool justGainedMomentum;
		public HotSeatDisplay activeHotSeat;
		public LeagueType hotSeatLeague = LeagueType.MAX;
		public List<IncentiveDisplay> incentives = new List<IncentiveDisplay>();

		public bool JustGainedMomentum() { return justGainedMomentum; }

		/// <summary>
		/// The guest drive of today, if the player took one.
		/// </summary>
		public HotSeatDisplay GetActiveHotSeat() { return activeHotSeat; }

		/// <summary>
		/// A copy of the series' contract, as the calendar writes a race's starting values into it.
		/// </summary>
		public IncentiveDisplay GetCurrentIncentive(LeagueType league)
		{
			IncentiveDisplay stored = incentives.Find(i => i.team.league == league);
			return stored == null ? null : new IncentiveDisplay { id = stored.id, team = stored.team, goals = stored.goals.Select(CareerProgress.copy).ToArray(), numberOfRaces = stored.numberOfRaces, numberOfRacesCompleted = stored.numberOfRacesCompleted, payout = stored.payout };
		}

		public void AcceptIncentiveContract(IncentiveId id, LeagueType league)
		{
			IncentiveOfferDisplay offer = GSProxy.gameState.career.GetIncentiveOffer();
			incentives.RemoveAll(i => i.team.league == league);
			incentives.Add(new[] { offer.easyIncentive, offer.mediumIncentive, offer.hardIncentive }.First(i => i.id == id));
		}

		public bool PlayerIsInLeague(LeagueType league) { return joinedTeams.Exists(j => j.league == league); }

		public bool PlayerIsInHotSeatLeague() { return activeHotSeat != null; }

		public LeagueType GetHotSeatLeague() { return hotSeatLeague; }
	}

	/// <summary>
	/// The career's season, day by day. Each week has a race of each series: the truck series on
	/// Friday, the Xfinity series on Saturday and the Cup series on Sunday, in the order of their
	/// seasons. A day the player races waits for the race; the other days are simulated. On the
	/// Xfinity day, a team of that series may ask a truck driver who is not in it for a guest
	/// drive (the hot seat) when the player runs in the top three of the trucks, and each series
	/// the player races offers incentive contracts: goals over the next races. When the last day
	/// is done the season is over.
	/// </summary>
	public partial class CareerProgress
	{
		static readonly LeagueType[] DAY_LEAGUES = { LeagueType.TRUCK, LeagueType.XFINITY, LeagueType.CUP };
		const DayOfWeek FIRST_DAY = DayOfWeek.FRIDAY;
		const int INCENTIVE_RACES = 3;
		const int HOT_SEAT_GOAL = 4;
		const int FANS_PER_PLACE = 100;

		public CareerProgressState state = CareerProgressState.PRE_SEASON;
		public int week;
		public int dayIdx;
		public List<SeasonProgress> seasons = new List<SeasonProgress>();
		// What the day shows the player: not saved, so a restart goes on without it.
		[JsonIgnore] public OfferDisplay offer;
		[JsonIgnore] public HotSeatOfferDisplay hotSeatOffer;
		[JsonIgnore] public HotSeatOfferDisplay hotSeatResult;
		[JsonIgnore] public IncentiveOfferDisplay incentiveOffer;
		[JsonIgnore] public IncentiveResultDisplay incentiveResult;
		[JsonIgnore] public SimResultDisplay simResult;

		public CareerProgressState GetCurrentState() { return state; }

		/// <summary>
		/// 1 for the season's first week.
		/// </summary>
		public int GetCurrentWeek() { return week + 1; }

		public DayOfWeek GetCurrentDay() { return FIRST_DAY + dayIdx; }

		public LeagueType GetLeagueTypeForNextEvent() { return DAY_LEAGUES[dayIdx]; }

		public CalendarDay[] GetNextWeeksSchedule()
		{
			var days = new CalendarDay[(int)DayOfWeek.LENGTH];
			for (int i = 0; i < days.Length; ++i)
			{
				days[i] = new CalendarDay();
			}
			for (int i = 0; i < DAY_LEAGUES.Length; ++i)
			{
				CalendarDay day = days[(int)FIRST_DAY + i];
				day.eventsLeague = DAY_LEAGUES[i];
				day.todaysEvent = GetSeasonProgressByLeague(day.eventsLeague).GetSeasonInfo().seasonEventList[week].eventInfo;
				day.isHotSeat = i == dayIdx && playerState.activeHotSeat != null;
			}
			return days;
		}

		public bool IsPlayerInRace() { return playerState.PlayerIsInLeague(GetLeagueTypeForNextEvent()) || playerState.activeHotSeat != null; }

		public ISeasonProgress GetSeasonProgressByLeague(LeagueType league) { return seasons.Find(s => s.league == league); }

		public ISeasonProgressViewModel GetSeasonProgressViewModelByLeague(LeagueType league) { return new SeasonProgressViewModel(seasons.Find(s => s.league == league)); }

		public ISeasonProgressPlayerViewModel GetSeasonProgressPlayerViewModelByLeague(LeagueType league) { return new SeasonProgressPlayerViewModel(seasons.Find(s => s.league == league)); }

		public OfferDisplay GetOffer() { return offer; }

		public HotSeatOfferDisplay GetHotSeatOffer() { return hotSeatOffer; }

		public HotSeatOfferDisplay GetHotSeatResult() { return hotSeatResult; }

		public IncentiveOfferDisplay GetIncentiveOffer() { return incentiveOffer; }

		public IncentiveResultDisplay GetIncentiveResult() { return incentiveResult; }

		public SimResultDisplay GetSimResult() { return simResult; }

		/// <summary>
		/// A new season of each series, from its first day; a driver whose car the player took is
		/// out of the series' season, as the player races in the seat.
		/// </summary>
		public void StartSeason()
		{
			seasons = DAY_LEAGUES.Select(SeasonProgress.Start).ToList();
			playerState.joinedTeams.ForEach(j => seasons.Find(s => s.league == j.league).participants.Remove(j.driver.value));
			week = 0;
			dayIdx = 0;
			state = CareerProgressState.PRE_SEASON;
		}

		public IEnumerator NotifyPreSeasonComplete()
		{
			start_day();
			yield break;
		}

		public IEnumerator NotifyReadyToRace()
		{
			offer = null;
			hotSeatOffer = null;
			incentiveOffer = null;
			state = CareerProgressState.READY_TO_RACE;
			yield break;
		}

		/// <summary>
		/// Today's race without the player: each driver's pace is drawn from the track's skill
		/// table for the series, and the fastest wins.
		/// </summary>
		public IEnumerator SimRace()
		{
			LeagueType league = GetLeagueTypeForNextEvent();
			SeasonProgress season = seasons.Find(s => s.league == league);
			SeasonEvent season_event = season.GetSeasonInfo().seasonEventList[season.GetCurrentEventIdx()];
			ID2DConvertedTrackData data = TrackDataLookup.Get(season_event.eventInfo.track.id);
			SkillTable table = data.GetSkillTable(Skill.Medium);
			ID2DTrackDataTweaker tweaker = data.GetTweaker(league);
			if (tweaker != null)
			{
				table = tweaker.TweakSkillTable(Skill.Medium, table);
			}
			List<string> order = season.participants.Where(p => p != SeasonProgress.PLAYER)
				.OrderByDescending(p => UnityEngine.Random.Range(table.Min, table.Max)).ToList();
			season.finishes.Add(order);
			Persona winner = GameDataProvider.loaded.GetPersona(new PersonaId(order[0]));
			simResult = new SimResultDisplay { league = LeagueManager.Instance.GetLeagueInfo(league), seasonEvent = season_event, winnerName = winner.driverName, winnerNumberImg = PersonaAssetWarehouse.GetCarNumberImage(winner) };
			state = CareerProgressState.POST_EVENT;
			yield break;
		}

		/// <summary>
		/// Today's race with the player in it: its finishing order goes into the series' season,
		/// and the player earns fans and money by the place, meets incentive goals and, on a
		/// guest drive, the team's goal.
		/// </summary>
		public void OnPlayerRace(DORNEMEX.Game.RaceResultsHandler results)
		{
			LeagueType league = GetLeagueTypeForNextEvent();
			seasons.Find(s => s.league == league).AddEventResults(results);
			int cars = results.GetFinishOrder().Count;
			int place = results.GetPlace(0);
			playerState.fans += FANS_PER_PLACE * (cars - place + 1);
			playerState.justGainedMomentum = place == 1 && !playerState.momentum;
			playerState.momentum = place == 1 || playerState.momentum && place <= cars / 2;
			playerState.recentPosUpRaceTimeDelta = results.GetGapAhead(0);
			playerState.recentPosDownRaceTimeDelta = results.GetGapBehind(0);
			HotSeatDisplay hot_seat = playerState.activeHotSeat;
			if (hot_seat != null)
			{
				bool success = place - 1 <= hot_seat.finishPosGoal;
				playerState.money += success ? hot_seat.payout : 0;
				hotSeatResult = hot_seat_display(league, hot_seat.team, hot_seat.finishPosGoal, hot_seat.payout, HotSeatOfferType.HST_RESULT);
				hotSeatResult.success = success;
				playerState.activeHotSeat = null;
			}
			else
			{
				TeamDisplay team = playerState.GetJoinedTeamByLeague(league);
				playerState.money += (int)(team.payout * (cars - place + 1) / cars);
				update_incentive(league, place);
			}
			if (hotSeatResult != null)
			{
				hotSeatResult.fanFinish = playerState.fans;
				hotSeatResult.moneyFinish = playerState.money;
			}
			state = CareerProgressState.POST_EVENT;
		}

		/// <summary>
		/// Today is over: the next day, or the next week's first; after the last week the season
		/// is over, and the player's standing in each series sets the player's rank there.
		/// </summary>
		public IEnumerator NotifyEventComplete()
		{
			simResult = null;
			hotSeatResult = null;
			incentiveResult = null;
			playerState.justGainedMomentum = false;
			// A contract whose races are run goes once its day, and its popup, are over.
			playerState.incentives.RemoveAll(i => i.numberOfRacesCompleted == i.numberOfRaces);
			if (++dayIdx == DAY_LEAGUES.Length)
			{
				dayIdx = 0;
				++week;
			}
			if (week == seasons[0].GetSeasonInfo().seasonEventList.Count)
			{
				end_season();
				yield break;
			}
			start_day();
		}

		void end_season()
		{
			for (int i = 0; i < DAY_LEAGUES.Length; ++i)
			{
				LeagueType league = DAY_LEAGUES[i];
				if (!playerState.PlayerIsInLeague(league))
				{
					continue;
				}
				int pos = new SeasonProgressViewModel(seasons[i]).GetPointsSortedStandings().First(r => r.participantId.value == SeasonProgress.PLAYER).pointsPos;
				playerState.ranks[(int)league] = System.Math.Max(playerState.ranks[(int)league], 5 - pos);
				// A top-three finish gets the player noticed a series up.
				if (pos < 3 && league != LeagueType.CUP)
				{
					playerState.ranks[(int)league - 1] = System.Math.Max(playerState.ranks[(int)league - 1], 2);
				}
			}
			playerState.incentives.Clear();
			playerState.recentSeasonTeams = playerState.joinedTeams.ToList();
			++seasonCount;
			state = CareerProgressState.POST_SEASON;
		}

		/// <summary>
		/// What waits for the player on a new day: a guest drive offer in a series the player is
		/// not in, or an incentive contract in one the player races.
		/// </summary>
		void start_day()
		{
			LeagueType league = GetLeagueTypeForNextEvent();
			state = CareerProgressState.PRE_EVENT;
			if (!playerState.PlayerIsInLeague(league))
			{
				make_offer(league);
			}
			else if (playerState.GetCurrentIncentive(league) == null)
			{
				incentiveOffer = make_incentive_offer(league);
			}
		}

		void make_offer(LeagueType league)
		{
			SeasonProgress trucks = seasons.Find(s => s.league == LeagueType.TRUCK);
			if (league != LeagueType.XFINITY || !playerState.PlayerIsInLeague(LeagueType.TRUCK) || trucks.GetCurrentEventIdx() == 0)
			{
				return;
			}
			int pos = new SeasonProgressViewModel(trucks).GetPointsSortedStandings().First(r => r.participantId.value == SeasonProgress.PLAYER).pointsPos;
			offer = new OfferDisplay { hasOffer = pos < 3, weekNumber = GetCurrentWeek() };
			if (!offer.hasOffer)
			{
				return;
			}
			TeamDisplay team = GameDataProvider.loaded.leagues.Find(l => l.leagueType == league).teams.OrderBy(t => t.ranking).First();
			int payout = (int)team.payout;
			hotSeatOffer = hot_seat_display(league, team, HOT_SEAT_GOAL, payout, HotSeatOfferType.HST_OFFER);
			playerState.activeHotSeat = new HotSeatDisplay { team = team, finishPosGoal = HOT_SEAT_GOAL, payout = payout };
			playerState.hotSeatLeague = league;
		}

		HotSeatOfferDisplay hot_seat_display(LeagueType league, TeamDisplay team, int goal, int payout, HotSeatOfferType type)
		{
			IPersona driver = GameDataProvider.loaded.GetPersona(team.memberIds[team.memberIds.Count - 1]);
			return new HotSeatOfferDisplay
			{
				offerType = type,
				leagueInfo = LeagueManager.Instance.GetLeagueInfo(league),
				teamLogo = team.teamLogo,
				teamRating = team.ranking,
				carNumber = int.Parse(driver.carNumberString),
				trackName = GetNextWeeksSchedule()[(int)GetCurrentDay()].todaysEvent.track.trackName,
				weekDay = GetCurrentDay(),
				finishPosGoal = goal,
				payout = payout,
				fanFinish = playerState.fans,
				moneyFinish = playerState.money,
			};
		}

		/// <summary>
		/// Three contracts over the next races: the harder the goals, the higher the payout.
		/// </summary>
		IncentiveOfferDisplay make_incentive_offer(LeagueType league)
		{
			TeamDisplay team = playerState.GetJoinedTeamByLeague(league);
			int pos = new SeasonProgressViewModel(seasons.Find(s => s.league == league)).GetPointsSortedStandings().First(r => r.participantId.value == SeasonProgress.PLAYER).pointsPos;
			return new IncentiveOfferDisplay
			{
				teamLogo = team.teamLogo,
				easyIncentive = make_incentive("EASY", team, 1000, 5),
				mediumIncentive = make_incentive("NORMAL", team, 2500, 2, 5),
				hardIncentive = make_incentive("CHALLENGING", team, 5000, 0, 2),
				currentStandingsPos = pos,
				canUpgradePayout = pos > 0,
				nextUpgradeStandingsPos = System.Math.Max(0, pos - 1),
			};
		}

		static IncentiveDisplay make_incentive(string name, TeamDisplay team, int payout, params int[] finishes)
		{
			return new IncentiveDisplay
			{
				id = new IncentiveId(name),
				team = team,
				numberOfRaces = INCENTIVE_RACES,
				payout = payout,
				goals = finishes.Select((f, i) => new IncentiveGoal
				{
					finishPos = f,
					goalDescription = DORNEMEX.Utility.StringUtil.MakeGoalDescription(f, true),
					numberOfRaces = i + 1,
				}).ToArray(),
			};
		}

		/// <summary>
		/// The race counts toward the series' incentive contract; when its races are run it is
		/// over, and paid when every goal was met as often as it asks.
		/// </summary>
		void update_incentive(LeagueType league, int place)
		{
			IncentiveDisplay incentive = playerState.incentives.Find(i => i.team.league == league);
			if (incentive == null)
			{
				return;
			}
			incentiveResult = new IncentiveResultDisplay
			{
				id = incentive.id,
				teamLogo = incentive.team.teamLogo,
				numberOfRaces = incentive.numberOfRaces,
				initialNumberOfRacesCompleted = incentive.numberOfRacesCompleted,
				payout = incentive.payout,
				goals = incentive.goals.Select(g => new IncentiveGoalResult { initialGoal = copy(g) }).ToArray(),
			};
			incentive.numberOfRacesCompleted += 1;
			for (int i = 0; i < incentive.goals.Length; ++i)
			{
				IncentiveGoal goal = incentive.goals[i];
				goal.successes += place - 1 <= goal.finishPos ? 1 : 0;
				incentiveResult.goals[i].currentGoal = copy(goal);
			}
			incentiveResult.currentNumberOfRacesCompleted = incentive.numberOfRacesCompleted;
			incentiveResult.complete = incentive.numberOfRacesCompleted == incentive.numberOfRaces;
			incentiveResult.success = incentive.goals.All(g => g.successes >= g.numberOfRaces);
			if (incentiveResult.complete)
			{
				playerState.money += incentiveResult.success ? incentive.payout : 0;
			}
			incentiveResult.fanFinish = playerState.fans;
			incentiveResult.moneyFinish = playerState.money;
		}

		internal static IncentiveGoal copy(IncentiveGoal goal)
		{
			return new IncentiveGoal { goalDescription = goal.goalDescription, finishPos = goal.finishPos, numberOfRaces = goal.numberOfRaces, successes = goal.successes };
		}
	}
}
