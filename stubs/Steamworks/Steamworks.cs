// Stand-in for the Steamworks SDK (Steamworks.NET) and its sample SteamManager script.
// Steam is not on this machine: the stand-in keeps what it is sent in memory.
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; private set; }

    void Awake()
    {
        DontDestroyOnLoad( gameObject );
        Initialized = true;
    }

    void OnDestroy()
    {
        Initialized = false;
    }
}

namespace Steamworks
{
    /// <summary>The signed-in user is the one running the program.</summary>
    public static class SteamFriends
    {
        public static string GetPersonaName() { return System.Environment.UserName; }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> s_set = new HashSet<string>();
        static readonly HashSet<string> s_stored = new HashSet<string>();

        public static void RequestCurrentStats() { s_set.Clear(); s_set.UnionWith( s_stored ); }
        public static void SetAchievement( string name ) { s_set.Add( name ); }
        public static void StoreStats() { s_stored.UnionWith( s_set ); }
    }
}
