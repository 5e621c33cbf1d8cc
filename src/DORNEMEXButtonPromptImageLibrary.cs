using DORNEMEX.Types;
using UnityEngine;

// This singleton holds the sprites used for various button prompt images drawn in game.
// This exists to make it possible to (partially) automatically change between platform types (when applicable) and to make it easier
// to use the right button prompt icons from various locations that don't or shouldn't have access to the actual button prompt images themselves
public class DORNEMEXButtonPromptImageLibrary : MonoSingleton<DORNEMEXButtonPromptImageLibrary>
{
	/// <summary>
	/// Returns the PS4 set only on PS4 and the other set on every other platform. Returns null in
	/// edit mode, so callers must handle null.
	/// </summary>
	public static Sprite[] GetButtonPromptImages()
	{
		//The application must be playing to get the base platform, this avoids extraneous logging during edit mode by some systems using this singleton
		if (Application.isPlaying == true)
        {
			// Calls into the platform layer, which is only asked while playing.
			if (DORNEMEX.PlatformProxy.platformFeatures.GetPlatformType().platform == DORNEMEX.PlatformType.Platform.PS4)
			{
				return DORNEMEXButtonPromptImageLibrary.Instance.m_ps4_image_lib;
			}
			else
			{
				return DORNEMEXButtonPromptImageLibrary.Instance.m_xbone_image_lib;
			}
		}
		else
        {
			return null;
        }
	}
	
	private void Start()
    {
		check_button_arrays();
	}
    

    #region Member Variables
    private void check_button_arrays()
    {
	}

	[SerializeField] private Sprite[] m_xbone_image_lib = null;
	[SerializeField] private Sprite[] m_ps4_image_lib = null;
	#endregion Member Variables
}
