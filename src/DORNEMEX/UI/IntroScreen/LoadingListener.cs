using UnityEngine;

namespace DORNEMEX.UI.IntroScreen
{
	/// <summary>
	/// The object of a front-end scene that the screens find by its name, "LoadingListener".
	/// </summary>
	public class LoadingListener : MonoBehaviour
	{
	}
}
