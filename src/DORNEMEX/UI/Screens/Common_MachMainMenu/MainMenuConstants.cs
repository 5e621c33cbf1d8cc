/*
 * Display text for the main menu entries, kept as compile-time constants that are copied into each
 * assembly that uses them.
 */
namespace DORNEMEX.UI.Screens.Common_MachMainMenu {
//================================================================================
    public class MainMenuConstants {
//================================================================================
        public const string RACE_LABEL                = "QUICK RACE";
        public const string RACE_SPLITSCREEN_LABEL    = "SPLIT SCREEN";
        public const string CHAMPIONSHIP_LABEL        = "CHAMPIONSHIP";
        public const string CHALLENGES_LABEL          = "CHALLENGES";
        public const string CAREER_LABEL              = "CAREER";
        public const string MULTIPLAYER_LABEL         = "MULTIPLAYER";
        public const string NEWS_FEED_LIVE_LABEL      = "NEWS FEED";
        public const string MY_DRIVER_LABEL           = "MY DRIVER";
        /// <summary>
        /// The text shown, "STORE", differs from the constant's name; names and text are used as
        /// written.
        /// </summary>
        public const string DLC_PACKS_LABEL           = "STORE";
        public const string OPTIONS_LABEL             = "OPTIONS";
    }
}
