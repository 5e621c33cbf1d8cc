/*
 * Two empty screen templates whose overrides do nothing: one is built directly on AScreen, the
 * other on StandardScreen. Command handling finishes after one frame in the first and immediately
 * in the second.
 */
using System.Collections;
using System.Xml.Serialization;

namespace DORNEMEX.UI.Screens.ScreenName
{
	// Source: Scene "SceneName"
	public class ProtoScreen : AScreen
	{
		protected override void ScreenStart()
		{
		}

                protected override System.Collections.IEnumerator HandleCommand(ScreenCommand command)
                {
                        yield return null;
                }
	}

	// Source: Scene "SceneName"
	public class ProtoStandardScreen : StandardScreen
	{
		protected override void SS_Start()
		{
		}

                protected override System.Collections.IEnumerator SS_HandleCommand(ScreenCommand command)
                {
                        yield break;
                }

		protected override void SS_HandleButton( string id )
		{
		}
	}
}
