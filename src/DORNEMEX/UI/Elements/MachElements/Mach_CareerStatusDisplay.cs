using DORNEMEX.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// Where the player's career stands: the season, the money, the fans, and momentum if the
	/// player has it.
	/// </summary>
	public class Mach_CareerStatusDisplay : MonoBehaviour
	{
		[SerializeField]
		Text m_season;

		[SerializeField]
		Text m_money;

		[SerializeField]
		Text m_fans;

		[SerializeField]
		Text m_momentum;

		public void SetData(int season, long money, long fans, bool has_momentum)
		{
			m_season.text = "SEASON " + season;
			m_money.text = StringUtil.MakeCashString(money);
			m_fans.text = fans.ToString("N0") + " FANS";
			m_momentum.text = has_momentum ? "MOMENTUM" : "";
		}
	}
}
