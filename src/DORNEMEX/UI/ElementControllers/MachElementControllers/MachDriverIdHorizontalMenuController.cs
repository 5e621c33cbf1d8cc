using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A row of driver seats of which the selected one shows; left and right wrap around the row.
	/// </summary>
	public class MachDriverIdHorizontalMenuController : MachTrackIdHorizontalMenuController
	{
		public void Initialize(List<MachTwoLineMenuDataElement> data_elements, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			base.Initialize(data_elements.ConvertAll<MachBasicMenuDataElement>(e => e), selected_id, anim_system);
		}
	}
}
