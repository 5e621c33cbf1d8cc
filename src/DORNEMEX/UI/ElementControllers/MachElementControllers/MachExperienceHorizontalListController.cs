using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The input-device row of cards, whose cards also show a description under their title.
	/// </summary>
	public class MachExperienceHorizontalListController : InputHorizontalListController
	{
		public void Initialize(List<MachExperienceListDataElement> cards, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			base.Initialize(cards.ConvertAll<InputListDataElement>(card => card), selected_id, anim_system);
		}

		protected override GameObject make_card(InputListDataElement card)
		{
			GameObject go = base.make_card(card);
			go.AddComponent<MachExperienceListDisplayElement>().SetBody(((MachExperienceListDataElement)card).body);
			return go;
		}
	}
}
