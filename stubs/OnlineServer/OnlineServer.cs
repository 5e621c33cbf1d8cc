// Stand-in for the game's server (lobbies, leaderboards, stats) and the answers of its web API
// (WebAPI.Responses). It runs on this machine only and keeps what it is sent in memory, for as
// long as the program runs: the sessions created and their users, the races reported and the
// scores sent to named leaderboards. It answers from that alone and makes up no entries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebAPI.Responses
{
    /// <summary>The server's counts.</summary>
    public class StatsResponse
    {
        public int active_players;
        public int active_lobbies;
        public int races_in_last_24hours;
        public int total_races;
    }

    /// <summary>One user's place on a board: rank from 1, and the score (a count, or seconds for a lap).</summary>
    public class LeaderboardEntry
    {
        public int rank;
        public string user_name;
        public double score;
    }

    public class LeaderboardQueryResponse
    {
        public LeaderboardEntry[] entries;
    }
}

namespace WebAPI
{
    using WebAPI.Responses;

    /// <summary>How a board adds up a user's scores: their sum (races, wins), or the lowest (a lap time).</summary>
    public enum ScoreMode
    {
        SUM,
        LOWEST
    }

    public static class OnlineServer
    {
        class Session
        {
            public int id;
            public string settings;
            public readonly List<string> users = new List<string>();
            public bool open = true;
        }

        struct Score
        {
            public string board;
            public string user;
            public double value;
            public DateTime at;
        }

        static readonly List<Session> s_sessions = new List<Session>();
        static readonly List<DateTime> s_races = new List<DateTime>();
        static readonly List<Score> s_scores = new List<Score>();
        static readonly Dictionary<string, ScoreMode> s_modes = new Dictionary<string, ScoreMode>();

        /// <summary>Forgets everything, as a restarted server would.</summary>
        public static void Reset()
        {
            s_sessions.Clear();
            s_races.Clear();
            s_scores.Clear();
            s_modes.Clear();
        }

        /// <summary>A new open session with its host in it; settings is what the host sent, kept as text.</summary>
        public static int CreateSession( string host, string settings )
        {
            var session = new Session { id = s_sessions.Count + 1, settings = settings };
            session.users.Add( host );
            s_sessions.Add( session );
            UnityEngine.PlayerLoop.Output( "[server] session " + session.id + " by " + host + ": " + settings );
            return session.id;
        }

        public static void LeaveSession( int session, string user )
        {
            Session s = s_sessions.Find( x => x.id == session );
            if ( s == null ) { return; }
            s.users.Remove( user );
            s.open = s.users.Count > 0;
        }

        public static IList<string> GetUsers( int session )
        {
            Session s = s_sessions.Find( x => x.id == session );
            return s == null ? new List<string>() : new List<string>( s.users );
        }

        /// <summary>A race run in a session: it counts for the stats.</summary>
        public static void ReportRace( int session )
        {
            s_races.Add( DateTime.UtcNow );
        }

        /// <summary>A user's score on a named board; the first score on a board fixes its mode.</summary>
        public static void SubmitScore( string board, ScoreMode mode, string user, double value )
        {
            if ( !s_modes.ContainsKey( board ) ) { s_modes[board] = mode; }
            s_scores.Add( new Score { board = board, user = user, value = value, at = DateTime.UtcNow } );
        }

        public static StatsResponse GetStats()
        {
            DateTime day_ago = DateTime.UtcNow.AddDays( -1 );
            return new StatsResponse
            {
                active_players = s_sessions.Where( s => s.open ).Sum( s => s.users.Count ),
                active_lobbies = s_sessions.Count( s => s.open ),
                races_in_last_24hours = s_races.Count( t => t >= day_ago ),
                total_races = s_races.Count,
            };
        }

        /// <summary>The board's users from start (0 is the top), at most count of them, counting the
        /// scores sent since the given time (null: all of them).</summary>
        public static LeaderboardQueryResponse Query( string board, DateTime? since, int start, int count )
        {
            ScoreMode mode;
            s_modes.TryGetValue( board ?? "", out mode );
            var totals = s_scores.Where( s => s.board == board && ( since == null || s.at >= since ) )
                .GroupBy( s => s.user )
                .Select( g => new { user = g.Key, score = mode == ScoreMode.SUM ? g.Sum( s => s.value ) : g.Min( s => s.value ) } );
            var ordered = mode == ScoreMode.SUM ? totals.OrderByDescending( t => t.score ) : totals.OrderBy( t => t.score );
            var entries = ordered.Select( ( t, i ) => new LeaderboardEntry { rank = i + 1, user_name = t.user, score = t.score } )
                .Skip( start ).Take( count ).ToArray();
            return new LeaderboardQueryResponse { entries = entries };
        }
    }
}
