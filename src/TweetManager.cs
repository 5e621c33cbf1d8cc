/*
 * Picks at most one tweet per call to show the player, based on career and season state. The
 * constructor copies the game data provider's tweets into m_tweets and sorts them by ascending
 * priority. CheckForTweet refreshes the current league and the viewed-id list, walks m_tweets in
 * that order and returns the first tweet that is not yet viewed and passes every condition it
 * enables, recording it as viewed. The private check_ helpers read the shared fields
 * m_current_league and m_viewedTweets, so their answers depend on CheckForTweet having set those
 * first. CheckForVideo is a separate lookup for a tweet's video clip.
 */
using System.Collections.Generic;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Types;
using DORNEMEX.Utility;
using UnityEngine;
using LeagueType = DORNEMEX.LeagueType;
using TweetInfo = DORNEMEX.TweetInfo;

/// <summary>
///     Manages the creation of Tweets.
/// </summary>
public class TweetManager : Singleton<TweetManager>
{
    #region Member Variables

    /// <summary>
    /// Working copy of the tweets in priority order; this order decides which eligible tweet
    /// CheckForTweet returns.
    /// </summary>
    private readonly List<ITweetInfo> m_tweets = new List<ITweetInfo>();
    /// <summary>
    /// Ids of tweets already shown; replaced from player state at the start of each CheckForTweet
    /// call and read by check_viewed.
    /// </summary>
    private List<int> m_viewedTweets  = new List<int>();

    public TweetList tweetList;
    /// <summary>
    /// League whose season data most checks read; refreshed at the start of each CheckForTweet
    /// call.
    /// </summary>
    private LeagueType m_current_league;
    #endregion

    #region Constructors

    public TweetManager()
    {
        // Reads the tweet list from the game data provider; its entries are then copied one at a
        // time into m_tweets, which is the list CheckForTweet walks.
        Instance.tweetList = GSProxy.gameState.GetGameDataProvider()
                                    .tweetList;

        // Assign all tweets
        for (int i = 0; i < Instance.tweetList.Count; i++)
        {
            Instance.m_tweets.Add(Instance.tweetList[i]);
        }

        validate_tweet_list();
        // Ascending priority: a tweet with priority 2 is checked before one with 5 and so wins if
        // both qualify. List.Sort is not stable, so tweets with equal priority may end up in any
        // relative order.
        m_tweets.Sort(sort_by_priority);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns the first tweet in priority order that passes every enabled check, or null. A check
    /// is skipped when its tweet field holds its off value: -1 or below for most numeric limits, 0
    /// or below for fansRequired, careerEarnings, numberOfWins, lifetimeWins, numberOfRaces,
    /// winsInARow and teamRanking, false for flags, LeagueType.MAX for league and
    /// TeamId.NONE_TEAM_ID for teamId. Checks run in the order written and stop at the first
    /// failure.
    /// </summary>
    public static ITweetInfo CheckForTweet()
    {
        // Must happen before the loop, because check_league_required and most season checks read
        // m_current_league.
        Instance.m_current_league = LeagueManager.Instance.
            GetCurrentLeagueInfo().
            leagueType;

        // Replaced on every call so check_viewed compares against the player's current record
        // rather than a stale copy.
        Instance.m_viewedTweets = GSProxy.playerState.GetViewedTweets();

        for (int i = 0; i < Instance.m_tweets.Count; i++)
        {
            // Each check below that fails moves on to the next tweet with continue; only a tweet
            // that survives all of them reaches the return.
            var tweet = Instance.m_tweets[i];

            // Check viewed
            if (check_viewed(tweet))
            {
                continue;
            }

            // Check for league requirement
            if (tweet.league != LeagueType.MAX && !check_league_required(tweet))
            {
                continue;
            }

            // Check for hot seat requirement
            if (!check_hot_seat_required(tweet))
            {
                continue;
            }

            // check for season count
            if (tweet.seasonCount > -1 && !check_for_season_count(tweet))
            {
                continue;
            }

            // check for season finished
            if (tweet.isSeasonFinished && !check_for_season_finish(tweet))
            {
                continue;
            }

            // check for post season
            if (tweet.isPostSeason && !check_for_post_season(tweet))
            {
                continue;
            }

            // check for season standing
            if (tweet.seasonStanding > -1 && !check_for_season_standing(tweet))
            {
                continue;
            }

            // check for max season standing
            if (tweet.maxSeasonStanding > -1 && !check_for_max_season_standing(tweet))
            {
                continue;
            }

            // check fans required
            if (tweet.fansRequired > 0 && !check_fans_required(tweet))
            {
                continue;
            }

            // check career earnings required
            if (tweet.careerEarnings > 0 && !check_career_earnings(tweet))
            {
                continue;
            }

            // check for did win
            if (tweet.didWin > -1 && !check_did_win(tweet))
            {
                continue;
            }

            // check for top5 finish
            if (tweet.gotTop5 && !check_got_top_5())
            {
                continue;
            }

            // check for top10 finish
            if (tweet.gotTop10 && !check_got_top_10())
            {
                continue;
            }

            // check for top20 finish
            if (tweet.gotTop20 && !check_got_top_20())
            {
                continue;
            }

            // check for win count
            if (tweet.numberOfWins > 0 && !check_win_count(tweet))
            {
                continue;
            }

            // check for lifetime wins
            if (tweet.lifetimeWins > 0 && !check_lifetime_win_count(tweet))
            {
                continue;
            }

            // check for number of races
            if (tweet.numberOfRaces > 0 && !check_number_of_races(tweet))
            {
                continue;
            }

            // check for setting a new win streak
            if (tweet.winsInARow > 0 && !check_wins_in_a_row(tweet))
            {
                continue;
            }

            // check for incident count
            if (tweet.incidentCount > -1 && !check_incident_count(tweet))
            {
                continue;
            }

            // check if the last incident was with the given persona
            if (tweet.incidentWithCheck && !check_for_incidents_with(tweet))
            {
                continue;
            }

            // check rival presense
            if (tweet.rivalLevel > -1 && tweet.rivalCount > -1 && !check_rival_levels(tweet))
            {
                continue;
            }

            // check slump factors
            if (tweet.slumpFactor > -1 && !check_slump(tweet))
            {
                continue;
            }

            // check streak factors
            if (tweet.streakFactor > -1 && !check_streak(tweet))
            {
                continue;
            }

            // check close win factors
            if (tweet.closeWinFactor > -1f && !check_close_win(tweet))
            {
                continue;
            }

            // check close loss factors
            if (tweet.closeLossFactor > -1f && !check_close_loss(tweet))
            {
                continue;
            }

            // check momentum
            if (tweet.gainedMomentum && !check_gained_momentum())
            {
                continue;
            }

            // check if player is in chase
            if (tweet.isInChase && !check_is_in_chase())
            {
                continue;
            }

            // check if joined new team
            if (tweet.joinedNewTeam && !check_joined_new_team(tweet))
            {
                continue;
            }

            // check current team
            if (tweet.teamId != TeamId.NONE_TEAM_ID && !check_team(tweet))
            {
                continue;
            }

            // check team performance
            if (tweet.teamRanking > 0 && !check_team_ranking(tweet))
            {
                continue;
            }

            // Records the id in player state, whose viewed list is what the top of this method
            // loads for check_viewed.
            GSProxy.playerState.AddViewedTweet(tweet.id);

            return tweet;
        }

        // Reached when m_tweets is empty or no tweet passes every check.
        return null;
    }

    /// <summary>
    ///     Check for the existence of videos
    /// </summary>
    public static bool CheckForVideo(ITweetInfo tweet)
    {
        // Clips are looked up under a Tweets/ prefix, e.g. videoName "intro" becomes
        // "Tweets/intro".
        const string PREFIX      = "Tweets/";
        string       videoToPlay = $"{PREFIX}{tweet.videoName}";

        // A null or empty videoName returns false without calling MovieExists, since && stops at
        // the first false.
        return !string.IsNullOrEmpty(tweet.videoName) && MoviePlayer.MovieExists(videoToPlay);
    }

    #endregion

    #region Private Methods

    private void validate_tweet_list()
    {
    }

    /// <summary>
    /// True means already shown, so CheckForTweet skips the tweet; this is a linear search of the
    /// viewed-id list.
    /// </summary>
    private static bool check_viewed(ITweetInfo tweet)
    {
        return Instance.m_viewedTweets.Contains(tweet.id);
    }

    /// <summary>
    /// Called only for tweets whose league is not LeagueType.MAX; such a tweet must match the
    /// current league exactly.
    /// </summary>
    private static bool check_league_required(ITweetInfo info)
    {
        return info.league == Instance.m_current_league;
    }

    /// <summary>
    /// Always applied by CheckForTweet, with no off value. Outside a hot-seat league only
    /// non-hot-seat tweets pass; inside one, a hot-seat tweet must name the hot-seat league and any
    /// other tweet must name a different league, so a non-hot-seat tweet set to the hot-seat league
    /// is rejected. A null career player state rejects every tweet.
    /// </summary>
    private static bool check_hot_seat_required(ITweetInfo info)
    {
        ICareerPlayerState career_player_state = GSProxy.gameState.GetCareerProgress()
                                                        .GetCareerPlayerState();

        if (career_player_state != null)
        {
            if (!career_player_state.PlayerIsInHotSeatLeague())
            {
                return !info.isHotSeat;
            }

            if (info.isHotSeat)
            {
                return career_player_state.GetHotSeatLeague() == info.league;
            }

            return career_player_state.GetHotSeatLeague() != info.league;
        }

        return false;
    }

    /// <summary>
    ///     Checks to see if the season count in the given league equals
    ///     or exceeds the season count requirement of the tweet.
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private static bool check_for_season_count(ITweetInfo info)
    {
        // With LeagueType.MAX the overall season count is used, otherwise the count for the
        // tweet's league; seasonCount 2 passes once the count reaches 2 and keeps passing after
        // that.
        ICareerProgress career_progress = GSProxy.gameState.GetCareerProgress();

        if (career_progress != null)
        {
            if (info.league == LeagueType.MAX)
            {
                return career_progress.GetCurrentSeasonCount() >= info.seasonCount;
            }

            return career_progress.GetCurrentSeasonCount(info.league) >= info.seasonCount;
        }

        return false;
    }

    private static bool check_for_season_finish(ITweetInfo info)
    {
        // LeagueType.MAX falls back to the current league; a missing season progress counts as not
        // finished.
        ISeasonProgress season_progress = GSProxy.gameState.GetCareerProgress()
                                                  .GetSeasonProgressByLeague(info.league == LeagueType.MAX ? Instance.m_current_league : info.league);
        if (season_progress != null)
        {
            return season_progress.IsSeasonFinished();
        }

        return false;
    }

    private static bool check_for_post_season(ITweetInfo info)
    {
        ICareerProgress career_progress = GSProxy.gameState.GetCareerProgress();

        if (career_progress != null)
        {
            // Ignores the tweet's league and passes only while the career state is POST_SEASON.
            return career_progress.GetCurrentState() == CareerProgressState.POST_SEASON;
        }

        return false;
    }

    /// <summary>
    ///     Checks to see if the current standing is better (lower) than
    ///     the required standing in the tweet.
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private static bool check_for_season_standing(ITweetInfo info)
    {
        ISeasonProgressPlayerViewModel season_progress = GSProxy.gameState.GetCareerProgress()
                                                                 .
        GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league);

        if (season_progress != null)
        {
            // Strict comparison: seasonStanding 5 passes for bracket positions 0 through 4 and
            // fails at 5.
            return season_progress.GetBracketPos() < info.seasonStanding;
        }

        return false;
    }

    private static bool check_for_max_season_standing(ITweetInfo info)
    {
        ISeasonProgressPlayerViewModel season_progress = GSProxy.gameState.GetCareerProgress()
                                                                 .
        GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league);

        if (season_progress != null)
        {
            // Reads the points position, not the bracket position used by
            // check_for_season_standing. The minus one shifts the limit: maxSeasonStanding 10
            // passes for points position 9 and above.
            return season_progress.GetPointsPos() >= (info.maxSeasonStanding - 1);
        }

        return false;
    }

    private static bool check_fans_required(ITweetInfo info)
    {
        ICareerProgress career_progress = GSProxy.gameState.GetCareerProgress();

        if (career_progress != null)
        {
            var current_fans = career_progress.GetCareerPlayerState()
                                              .GetFans();

            IncentiveResultDisplay incentive_results = career_progress.GetIncentiveResult();

            if (incentive_results != null)
            {
                // Takes the highest of the player's fans and the fanFinish values of any incentive
                // and hot-seat results. Example: fans 900, incentive fanFinish 1200 and
                // fansRequired 1000 passes.
                current_fans = Mathf.Max(incentive_results.fanFinish, current_fans);
            }

            HotSeatOfferDisplay hotseat_results = career_progress.GetHotSeatResult();

            if (hotseat_results != null)
            {
                current_fans = Mathf.Max(hotseat_results.fanFinish, current_fans);
            }

            if (current_fans >= info.fansRequired)
            {
                return true;
            }
        }

        return false;
    }

    private static bool check_career_earnings(ITweetInfo info)
    {
        ICareerProgress career_progress = GSProxy.gameState.GetCareerProgress();

        if (career_progress != null)
        {
            int current_money = career_progress.GetCareerPlayerState()
                                               .GetMoney();

            IncentiveResultDisplay incentive_results = career_progress.GetIncentiveResult();

            if (incentive_results != null)
            {
                // The cast truncates moneyFinish toward zero before the comparison, e.g. 1999.9
                // becomes 1999; the highest of the three amounts is then used.
                current_money = Mathf.Max((int)incentive_results.moneyFinish, current_money);
            }

            HotSeatOfferDisplay hotseat_results = career_progress.GetHotSeatResult();

            if (hotseat_results != null)
            {
                current_money = Mathf.Max((int)hotseat_results.moneyFinish, current_money);
            }

            return current_money >= info.careerEarnings;
        }

        return false;
    }

    /// <summary>
    ///     Checks if the player finished 1st in the last raced event.
    ///     info.didWin == 0 means he did not.
    ///     info.didWin == 1 means he did.
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private static bool check_did_win(ITweetInfo info)
    {
        if (season_progress_exists())
        {
            var idx = get_last_raced_event_idx_for_season();

            // An index of 0 that equals the current event index means no event has been raced this
            // season, so the check fails instead of reading a result.
            if (idx == 0 && idx == SeasonProgressUtil
                                   .GetValidCurrentEventIndex(GSProxy.gameState.
                                        GetCareerProgress()
                                        .
                                        GetSeasonProgressByLeague(Instance.m_current_league)))
            {
                return false; // No races have been had yet
            }

            var player_finish = GSProxy.gameState.GetCareerProgress()
                                       .GetSeasonProgressPlayerViewModelByLeague(
                                            Instance.m_current_league).GetFinishPos(idx);

            // Finish positions here are zero-based, 0 being first. didWin 0 passes on any finish
            // except first; any other value, not just 1, requires first place.
            if (info.didWin == 0)
            {
                return player_finish != 0;
            }

            return player_finish == 0;
        }

        return false;
    }

    private static bool check_got_top_5()
    {
        if (season_progress_exists())
        {
            var idx = get_last_raced_event_idx_for_season();

            if (idx == 0 && idx == SeasonProgressUtil
                                   .GetValidCurrentEventIndex(GSProxy.gameState.
                                        GetCareerProgress()
                                        .
                                        GetSeasonProgressByLeague(Instance.m_current_league)))
            {
                return false; // No races have been had yet
            }

            var player_finish = GSProxy.gameState.GetCareerProgress()
                                       .GetSeasonProgressPlayerViewModelByLeague(
                                            Instance.m_current_league).GetFinishPos(idx);

            // Zero-based band 1 to 4, i.e. second to fifth place, so a win does not count as a top
            // 5.
            return (0 < player_finish) && (player_finish < 5);

        }

        return false;
    }

    private static bool check_got_top_10()
    {
        if (season_progress_exists())
        {
            var idx = get_last_raced_event_idx_for_season();

            if (idx == 0 && idx == SeasonProgressUtil
                                   .GetValidCurrentEventIndex(GSProxy.gameState.
                                        GetCareerProgress()
                                        .
                                        GetSeasonProgressByLeague(Instance.m_current_league)))
            {
                return false; // No races have been had yet
            }

            var player_finish = GSProxy.gameState.GetCareerProgress()
                                       .GetSeasonProgressPlayerViewModelByLeague(
                                            Instance.m_current_league).GetFinishPos(idx);

            // Band 5 to 9, i.e. sixth to tenth place, so it never overlaps the top-5 band.
            return (4 < player_finish) && (player_finish < 10);

        }

        return false;
    }

    private static bool check_got_top_20()
    {
        if (season_progress_exists())
        {
            var idx = get_last_raced_event_idx_for_season();

            if (idx == 0 && idx == SeasonProgressUtil
                                   .GetValidCurrentEventIndex(GSProxy.gameState.
                                        GetCareerProgress()
                                        .
                                        GetSeasonProgressByLeague(Instance.m_current_league)))
            {
                return false; // No races have been had yet
            }

            var player_finish = GSProxy.gameState.GetCareerProgress()
                                       .GetSeasonProgressPlayerViewModelByLeague(
                                            Instance.m_current_league).GetFinishPos(idx);

            // Band 10 to 19, i.e. eleventh to twentieth place; the three top-N checks test
            // separate bands.
            return (9 < player_finish) && (player_finish < 20);

        }

        return false;
    }

    /// <summary>
    ///     Checks to see if the player in the current league has >= wins than the requirement
    ///     in the tweet.
    /// </summary>
    private static bool check_win_count(ITweetInfo info)
    {
        if (season_progress_exists())
        {
            // Needs at least numberOfWins season wins in the current league, e.g. 3 passes with 3
            // or more.
            return GSProxy.gameState.GetCareerProgress()
                          .GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league).
                GetTotalSeasonWins() >= info.numberOfWins;

        }

        return false;
    }

    private static bool check_lifetime_win_count(ITweetInfo info)
    {
        ICareerProgress career_progress = GSProxy.gameState.GetCareerProgress();

        if (career_progress != null)
        {
            // Uses the career-wide win total rather than the current league's season.
            return career_progress.CalcTotalWins() >= info.lifetimeWins;
        }

        return false;
    }

    private static bool check_number_of_races(ITweetInfo info)
    {
        if (season_progress_exists())
        {
            // Compares the current event index of the current league's season against
            // numberOfRaces, e.g. index 4 passes numberOfRaces 4 or less.
            var event_index = SeasonProgressUtil
                             .GetValidCurrentEventIndex(GSProxy.gameState.GetCareerProgress().
                                  GetSeasonProgressByLeague(
                                       Instance.m_current_league));

            return event_index >= info.numberOfRaces;
        }

        // Reached only without season progress; CheckForTweet calls this only when numberOfRaces >
        // 0, so from there it always fails.
        return 0 >= info.numberOfRaces;
    }

    private static bool check_wins_in_a_row(ITweetInfo info)
    {
        if (season_progress_exists())
        {
            return GSProxy.gameState.GetCareerProgress()
                          .GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league).
                GetWinStreak() >= info.winsInARow;
        }

        // Same fallback as check_number_of_races: CheckForTweet calls this only when winsInARow >
        // 0, so without season progress it always fails.
        return 0 >= info.winsInARow;
    }

    /// <summary>
    ///     Checks to see if the recent incident count in the current league is greater
    ///     than if the tweet asks.
    /// </summary>
    private static bool check_incident_count(ITweetInfo info)
    {
        ICareerProgress career = GSProxy.gameState.GetCareerProgress();

        if (career != null)
        {
            var incident_cnt = career.GetRecentIncidentCount();

            // incidentCount 0 means exactly zero recent incidents; any positive value means at
            // least that many, e.g. 2 passes with 2, 3 or more.
            if (info.incidentCount == 0)
            {
                return incident_cnt == 0;
            }

            return incident_cnt >= info.incidentCount;
        }

        return false;
    }

    /// <summary>
    /// If personaId resolves to a persona in any league, passes only when the career recorded an
    /// incident with that persona. Otherwise, with at least one recent incident, it writes a
    /// randomly chosen recent-incident persona into the tweet through SetPersonaId and passes. That
    /// write stays on the tweet even if a later check in CheckForTweet rejects it.
    /// </summary>
    private static bool check_for_incidents_with(ITweetInfo info)
    {
        ICareerProgress career  = GSProxy.gameState.GetCareerProgress();
        IPersona        persona = LeagueManager.Instance.
            GetPersonaFromAnyLeagueByPersonaId(info.personaId);

        if (career != null)
        {
            if (persona != null)
            {
                return career.HadAnIncidentWith(info.personaId);
            }

            if (career.GetRecentIncidentCount() <= 0)
            {
                return false;
            }

            info.SetPersonaId(career.GetRandomRecentIncidentWith());

            return true;
        }

        return false;
    }

    /// <summary>
    ///     Checks to see if the rivalry.angerLevel in the given league is equal
    ///     to or greater than the rival level specified in the tweet. If so, that is
    ///     one rival found for the tweet. Once we have the amount of rivals equal to
    ///     or greater than the rival count in the tweet, we can return true.
    /// </summary>
    private static bool check_rival_levels(ITweetInfo info)
    {
        ICareerProgress career = GSProxy.gameState.GetCareerProgress();

        if (career != null)
        {
            // LeagueType.MAX counts rivals across any league instead of one league.
            if (info.league == LeagueType.MAX)
            {
                return career.GetRivalCountByAngerLevelInAnyLeague(info.rivalLevel) >=
                       info.rivalCount;
            }

            // For a rival level of 0, you need to be "at" that level, 
            // not higher than that level.
            if (info.rivalLevel == 0)
            {
                return career.GetRivalCountAtAngerLevel(info.rivalLevel, info.league) >=
                       info.rivalCount;
            }

            // Example: rivalLevel 2 and rivalCount 3 passes when the count for level 2 in the
            // tweet's league is 3 or more.
            return career.GetRivalCountByAngerLevel(info.rivalLevel, info.league) >=
                   info.rivalCount;
        }

        return false;
    }

    /// <summary>
    ///     Checks if the player has recently been in a slump
    /// </summary>
    private static bool check_slump(ITweetInfo info)
    {
        // Number of most recent events compared against the average.
        const int MAX_EVT = 3;

        if (season_progress_exists())
        {
            ISeasonProgressPlayerViewModel season_progress = GSProxy.gameState.GetCareerProgress().
                GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league);

            if (season_progress == null)
            {
                return false;
            }

            var recentEvtIdx = get_last_raced_event_idx_for_season();

            // recentEvtIdx must be at least 3 so the average's start index recentEvtIdx - 3 and
            // the three finishes read below are not negative; the -1 returned without season
            // progress also fails here.
            if (recentEvtIdx < MAX_EVT)
            {
                return false; // Not enough events have been completed.
            }

            var average_finish = SeasonProgressUtil.FindPlayerAverageFinish(
                recentEvtIdx - MAX_EVT,
                season_progress);

            // A negative average is treated as no usable data.
            if (average_finish < 0)
            {
                return false;
            }

            for (var i = 0; i < MAX_EVT; i++)
            {
                var player_finish = season_progress.GetFinishPos(recentEvtIdx - i);

                // Each of the last three finishes must be worse than the average by more than
                // slumpFactor: with average 6 and slumpFactor 2, finishes of 9 or more pass, and a
                // single finish of 8 or better fails the check.
                if (player_finish <= average_finish + info.slumpFactor)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    ///     Checks to see if player has recently been on a streak worth a tweet.
    /// </summary>
    private static bool check_streak(ITweetInfo info)
    {
        const int MAX_EVT = 3;

        if (season_progress_exists())
        {
            ISeasonProgressPlayerViewModel season_progress = GSProxy.gameState.GetCareerProgress().
                GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league);
            if (season_progress == null)
            {
                return false;
            }

            var recentEvtIdx = get_last_raced_event_idx_for_season();

            if (recentEvtIdx < MAX_EVT)
            {
                return false; // Not enough events have been completed.
            }

            var average_finish = SeasonProgressUtil.FindPlayerAverageFinish(
                recentEvtIdx - MAX_EVT,
                season_progress);

            if (average_finish < 0)
            {
                return false;
            }

            for (var i = 0; i < MAX_EVT; i++)
            {
                var player_finish = season_progress.GetFinishPos(recentEvtIdx - i);

                // Each of the last three finishes must beat the average by at least streakFactor:
                // with average 10 and streakFactor 3, finishes of 7 or lower pass, and a single 8
                // fails the check.
                if (average_finish - player_finish < info.streakFactor)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    ///     This really just checks to see if the player just got some pos
    ///     down this twitch, and how close it was.
    /// </summary>
    private static bool check_close_win(ITweetInfo info)
    {
        ICareerPlayerState career_player_state = GSProxy.gameState.GetCareerProgress()
                                                        .GetCareerPlayerState();

        if (career_player_state != null)
        {
            // A negative delta means no position was gained, so the check fails.
            if (career_player_state.GetRecentPosDownRaceTimeDelta() < 0.0f)
            {
                return false; // player did not pounce.
            }

            // Smaller deltas are closer: closeWinFactor 0.5 passes for deltas 0 to 0.5 and fails
            // at 0.8.
            return info.closeWinFactor >= career_player_state.GetRecentPosDownRaceTimeDelta();
        }

        return false;
    }

    /// <summary>
    ///     This just checks to see if the player got close to getting beaten this last twitch
    /// </summary>
    private static bool check_close_loss(ITweetInfo info)
    {
        ICareerPlayerState career_player_state = GSProxy.gameState.GetCareerProgress()
                                                        .GetCareerPlayerState();

        if (career_player_state != null)
        {
            if (career_player_state.GetRecentPosUpRaceTimeDelta() < 0.0f)
            {
                return false; // player did not pounce.
            }

            // Same rule for a lost position: closeLossFactor 0.5 passes for deltas 0 to 0.5.
            return info.closeLossFactor >= career_player_state.GetRecentPosUpRaceTimeDelta();
        }

        return false;
    }

    private static bool check_gained_momentum()
    {
        ICareerPlayerState career_player_state = GSProxy.gameState.GetCareerProgress()
                                                        .GetCareerPlayerState();

        if (career_player_state != null)
        {
            return career_player_state.JustGainedMomentum();
        }

        return false;
    }

    private static bool check_is_in_chase()
    {
        ISeasonProgressPlayerViewModel season_progress = GSProxy.gameState.GetCareerProgress().
            GetSeasonProgressPlayerViewModelByLeague(Instance.m_current_league);

        if (season_progress != null)
        {
            return season_progress.IsInChase();
        }

        return false;
    }

    private static bool check_joined_new_team(ITweetInfo info)
    {
        ICareerPlayerState careerPlayerState = GSProxy.gameState.GetCareerProgress()
                                                      .GetCareerPlayerState();

        if (careerPlayerState != null)
        {
            // A specific league compares that league's team in the recent season with the current
            // one; a missing team on either side fails.
            var currentLeague = info.league;

            if (currentLeague != LeagueType.MAX)
            {
                LeagueType  leagueType      = currentLeague;
                TeamDisplay recentSeasonTeam = careerPlayerState.
                GetJoinedTeamByLeagueInRecentSeason(leagueType);

                TeamDisplay currentTeam = careerPlayerState.GetJoinedTeamByLeague(leagueType);

                if ((recentSeasonTeam == null) || (currentTeam == null))
                {
                    return false;
                }

                return recentSeasonTeam.id != currentTeam.id;
            }

            // With LeagueType.MAX every integer from 0 to (int)LeagueType.MAX - 1 is tried as a
            // league, and the first league whose team changed passes. Leagues lacking a team on
            // either side are skipped.
            for (var i = 0; i < (int)LeagueType.MAX; i++)
            {
                var         leagueType           = (LeagueType)i;
                TeamDisplay recentSeasonTeam = careerPlayerState.
                GetJoinedTeamByLeagueInRecentSeason(leagueType);

                TeamDisplay currentTeam = careerPlayerState.GetJoinedTeamByLeague(leagueType);

                if ((recentSeasonTeam == null) || (currentTeam == null))
                {
                    continue;
                }

                if (recentSeasonTeam.id != currentTeam.id)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    ///     Simply test if the given team is the team the player is on.
    /// </summary>
    private static bool check_team(ITweetInfo info)
    {
        ICareerPlayerState careerPlayerState = GSProxy.gameState.GetCareerProgress()
                                                      .GetCareerPlayerState();

        if (careerPlayerState != null)
        {
            var teams = careerPlayerState.GetJoinedTeams();

            // Passes if any joined team, in any league, has the tweet's teamId; the tweet's league
            // is not consulted.
            foreach (TeamDisplay team in teams)
            {
                if (team.id == info.teamId)
                {
                    return true;
                }
            }

            return false;
        }

        return false;
    }

    private static bool check_team_ranking(ITweetInfo info)
    {
        ICareerPlayerState careerPlayerState = GSProxy.gameState.GetCareerProgress()
                                                      .GetCareerPlayerState();

        if (careerPlayerState != null)
        {
            var currentLeague = info.league;

            // Ranking must equal teamRanking exactly, not be at or above it. LeagueType.MAX
            // accepts any joined team; a specific league checks only the team joined there.
            if (currentLeague == LeagueType.MAX)
            {
                var teams = careerPlayerState.GetJoinedTeams();

                foreach (TeamDisplay team in teams)
                {
                    if ((team != null) && team.ranking == info.teamRanking)
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                LeagueType  leagueType = currentLeague;
                TeamDisplay team   = careerPlayerState.GetJoinedTeamByLeague(leagueType);

                return (team != null) && team.ranking == info.teamRanking;
            }
        }

        return false;
    }

    private static int get_last_raced_event_idx_for_season()
    {
        if (season_progress_exists())
        {
            return SeasonProgressUtil.GetValidPreviousEventIndex(GSProxy.gameState.
                GetCareerProgress()
                .GetSeasonProgressByLeague(Instance.m_current_league));
        }

        // Returns -1 when the current league has no season progress view model; check_slump and
        // check_streak then fail their at-least-3 test.
        return -1;
    }

    private static bool season_progress_exists()
    {
        // Existence test shared by most season checks; it looks only at the current league, never
        // at the tweet's league.
        return GSProxy.gameState.GetCareerProgress().GetSeasonProgressPlayerViewModelByLeague(
                   Instance.m_current_league) !=
               null;
    }

    private static int sort_by_priority(ITweetInfo a, ITweetInfo b)
    {
        // Ascending comparer for List.Sort: a negative result puts a first, e.g. priorities 2 and
        // 5 give -3.
        return a.priority - b.priority;
    }

    #endregion
}
