/*
 * Feeds series entries to the basic vertical menu, which does all of the pairing, selection and
 * showing.
 */
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The vertical menu of series.
	/// </summary>
	public class MachLeagueVerticalMenuController : MachBasicVerticalMenuController
	{
		public void Initialize(List<MachLeagueDataElement> data_elements, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			// ConvertAll copies the entries into a new list typed as the base entries.
			base.Initialize(data_elements.ConvertAll<MachBasicMenuDataElement>(e => e), selected_id, anim_system);
		}
	}
}
