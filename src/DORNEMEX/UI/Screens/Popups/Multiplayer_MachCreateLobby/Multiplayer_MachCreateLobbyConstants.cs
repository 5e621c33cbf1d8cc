/*
 * Holds the option ids that the create-lobby handler sends to its screen to find each option,
 * along with the player caps it applies per league and when voice chat is on.
 */
namespace DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby
{
    class Multiplayer_MachCreateLobbyConstants
    {
        public const string LEAGUE_ID = "League";
        public const string LOBBY_TYPE_ID = "Lobby Type";
        public const string TRACK_CATEGORY_ID = "Track Category";
        /// <summary>
        /// The leading spaces are part of these two ids, so every lookup must use the exact string.
        /// </summary>
        public const string TRACK_CATEGORY_SUB_ID = "   Includes:";
        public const string TRACK_SELECTION_ID = "   Select:";
        public const string TIRE_WEAR_ID = "Tire Wear / Fuel Consumption";
        public const string RACE_LENGTH_ID = "Race Length";
        public const string MAX_PLAYER_COUNT_ID = "Max. Players";
        public const string VOICE_OPTION_ID = "Voice (Max. 8 Players)";
        public const string AI_OPPONENTS_ID = "AI Cars";
        public const string FLAG_OPTION_ID = "Flags";
        public const string STAGE_OPTION_ID = "Stages";
        public const string PHYSICS_ID = "Allow Stability Help";
        public const string CUSTOM_SETUP_ID = "Allow Custom Setups";
        /// <summary>
        /// The handler uses 40 as the cap for non-truck leagues, 32 for trucks and 8 when voice is
        /// on.
        /// </summary>
        public const int MAXIMUM_NUM_PLAYERS = 40;
        public const int MAXIMUM_TRUCK_PLAYERS = 32;
        public const int MAXIMUM_CHAT_PLAYERS = 8;
        public const int MINIMUM_NUM_PLAYERS = 2;
    }
}
