/*
 * Shows the playoff grid in career mode, one league at a time. At init it collects each league
 * that the player is in and whose chase is active, and starts on the one matching the current
 * league. On entry it fills the grid from that league's season progress and shows the league
 * button only when more than one league qualifies. In the loop, cancel exits, left and right
 * scroll, and ALT1 moves to the next league, wrapping around to the first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_PlayoffGrid
{
	public class Career_PlayoffGridReturn : HandlerReturn
	{

	}
	
	public class Career_PlayoffGridHandler : AMachScreenHandler<Career_PlayoffGridReturn>
	{
		private GameState.ICareerProgress m_career_progress;
        /// <summary>
        /// An index into m_showable_leagues. It stays 0 unless a qualifying league matches the
        /// current league.
        /// </summary>
        private int m_current_idx = 0;
		
		public Career_PlayoffGridReturn retVal = new Career_PlayoffGridReturn();

        /// <summary>
        /// Filled once, in mach_init.
        /// </summary>
        private List<LeagueType> m_showable_leagues = new List<LeagueType>();

		public Career_PlayoffGridHandler() : base(typeof(Common_PlayoffGrid).ToString())
		{
		}
		
        /// <summary>
        /// Must run before mach_transition_on, because that method reads m_showable_leagues at the
        /// current index. If no league qualifies, that read throws.
        /// </summary>
        protected override void mach_init()
        {
            base.mach_init();
            m_career_progress = GameState.GSProxy.gameState.GetCareerProgress();
            initialize_showable_leagues();
        }

		protected override IEnumerator mach_transition_on ()
		{
            // Builds the grid from the progress and view model of the league at m_current_idx.
            LeagueType activeLeague = this.m_showable_leagues[this.m_current_idx];
            var inputParams = new GridParams(this.m_career_progress.GetSeasonProgressByLeague(activeLeague), this.m_career_progress.GetSeasonProgressViewModelByLeague(activeLeague));
			m_screen.DoImmediateAction<GridParams>("InitializeCards", inputParams);

            // hide the league button if there is only one league showable
            m_screen.DoImmediateAction<bool>("ShowLeagueButton", this.m_showable_leagues.Count > 1);

			yield return base.mach_transition_on ();
		}
		
		protected override IEnumerator mach_update ()
		{
			bool should_exit = false;
			while (!should_exit)
			{
				if (m_input_state.CANCEL_BTN)
				{
					should_exit = true;
				}
				else if (m_input_state.LEFT)
				{
						yield return m_screen.DoAction ("ScrollLeft");
				}
				else if (m_input_state.RIGHT)
				{
						yield return m_screen.DoAction ("ScrollRight");
				}
                else if (m_input_state.ALT1_BTN)
                {
                    // we have to increment the current idx, but it might need to be reset to the beginning of the list
                    this.m_current_idx++;
                    // Example: with 3 leagues, index 2 becomes 3 and wraps to 0. With a single
                    // league, ALT1 rebuilds the same cards.
                    if (m_current_idx >= this.m_showable_leagues.Count)
                    {
                        m_current_idx = 0;
                    }

                    var newLeague = this.m_showable_leagues[this.m_current_idx];
                    m_screen.DoImmediateAction<GridParams>("InitializeCards", new GridParams(m_career_progress.GetSeasonProgressByLeague(newLeague), m_career_progress.GetSeasonProgressViewModelByLeague(newLeague)));
                }				
		
				yield return null;
			}
		}
		
		public override Career_PlayoffGridReturn GetExitValue ()
		{
			return new Career_PlayoffGridReturn ();
		}

        private void initialize_showable_leagues()
        {
            var playerState = this.m_career_progress.GetCareerPlayerState();
            // Walks every LeagueType value from 0 up to, but not including, MAX.
            for (int cursor = 0; cursor < (int)LeagueType.MAX; cursor++)
            {
                var currLeague = (LeagueType)cursor;
                
                // these two things should compare pretty cheap, should be OK to include them in initialization
                if ( playerState.PlayerIsInLeague(currLeague) && this.m_career_progress.GetSeasonProgressViewModelByLeague(currLeague).IsChaseActive())
                {
                    // that means we need to show it
                    this.m_showable_leagues.Add(currLeague);

                    // determine the starter index
                    if (LeagueManager.Instance.CurrentLeagueMatches(currLeague))
                    {
                        // This is the index of the league just added. If several leagues match,
                        // the last one wins.
                        this.m_current_idx = (this.m_showable_leagues.Count - 1);
                    }
                }
            }
        }
	}
}
