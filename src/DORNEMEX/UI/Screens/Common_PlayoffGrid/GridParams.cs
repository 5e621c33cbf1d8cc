/*
 * Carries one season's progress and its view model together as the single argument to
 * InitializeCards.
 */
using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Common_PlayoffGrid
{
	public struct GridParams
	{
        public ISeasonProgress seasonProgress;
        public ISeasonProgressViewModel seasonProgressViewModel;

        public GridParams(ISeasonProgress season_progress, ISeasonProgressViewModel season_progress_view_model)
        {
            this.seasonProgress = season_progress;
            this.seasonProgressViewModel = season_progress_view_model;
        }
	}
}
