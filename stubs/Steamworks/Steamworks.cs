// Stand-in for the Steamworks SDK (Steamworks.NET) and its sample SteamManager script.
// Steam is not on this machine: the stand-in keeps what it is sent in memory. Its store lists the
// app's DLC from a file of its own (Steamworks/DLC.json) and owns nothing: it has no ownership to
// answer, and opening a store page in the overlay only prints which page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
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
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t( uint value ) { m_AppId = value; }
    }

    public enum EOverlayToStoreFlag
    {
        k_EOverlayToStoreFlag_None = 0,
        k_EOverlayToStoreFlag_AddToCart = 1,
        k_EOverlayToStoreFlag_AddToCartAndShow = 2,
    }

    /// <summary>The signed-in user is the one running the program; the overlay renders nothing.</summary>
    public static class SteamFriends
    {
        public static string GetPersonaName() { return System.Environment.UserName; }

        /// <summary>The overlay's page of a user, which here says whose profile it is.</summary>
        public static void ActivateGameOverlayToUser( string pchDialog, string user )
        {
            PlayerLoop.Output( "[steam] profile of " + user );
        }

        public static void ActivateGameOverlayToStore( AppId_t nAppID, EOverlayToStoreFlag eFlag )
        {
            SteamApps.DLC dlc = Array.Find( SteamApps.dlc(), d => d.appId == nAppID.m_AppId );
            PlayerLoop.Output( "[steam] store page " + nAppID.m_AppId + ( dlc != null ? " " + dlc.name : "" ) );
        }
    }

    /// <summary>The app's DLC as its Steam store lists them: whether each has a store page (available), and its name.</summary>
    public static class SteamApps
    {
        internal class DLC
        {
            public uint appId;
            public bool available;
            public string name;
        }

        static DLC[] s_dlc;

        internal static DLC[] dlc()
        {
            if ( s_dlc == null )
            {
                string file = Path.Combine( AppContext.BaseDirectory, "Steamworks", "DLC.json" );
                s_dlc = File.Exists( file ) ? JsonSerializer.Deserialize<DLC[]>( File.ReadAllText( file ), new JsonSerializerOptions { IncludeFields = true } ) : new DLC[0];
            }
            return s_dlc;
        }

        public static int GetDLCCount() { return dlc().Length; }

        /// <summary>As the SDK's, the name is cut to the buffer's size, less its terminating zero.</summary>
        public static bool BGetDLCDataByIndex( int iDLC, out AppId_t pAppID, out bool pbAvailable, out string pchName, int cchNameBufferSize )
        {
            bool found = iDLC >= 0 && iDLC < dlc().Length;
            DLC d = found ? dlc()[iDLC] : new DLC { name = "" };
            pAppID = new AppId_t( d.appId );
            pbAvailable = d.available;
            pchName = d.name.Length < cchNameBufferSize ? d.name : d.name.Substring( 0, Math.Max( 0, cchNameBufferSize - 1 ) );
            return found;
        }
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
