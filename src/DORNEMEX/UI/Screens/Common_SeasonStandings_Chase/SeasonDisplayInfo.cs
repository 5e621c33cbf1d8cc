/*
 * Bundles a view model, season info and current event index into one value, so a single SetDisplay
 * immediate action can carry all three to the chase screen.
 */
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Chase {
    public struct SeasonDisplayInfo {
        public GameState.ISeasonProgressViewModel viewModel;
        public ISeasonInfo seasonInfo;
        public int currentEventIndex;

        public SeasonDisplayInfo(GameState.ISeasonProgressViewModel view_model, ISeasonInfo season_info, int current_event_index) {
            viewModel = view_model;
            seasonInfo = season_info;
            currentEventIndex = current_event_index;
        }
    }
}
