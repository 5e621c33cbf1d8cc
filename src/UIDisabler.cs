using UnityEngine;

using DORNEMEX.Types;

public class UIDisabler : MonoBehaviour
{
    public void DisableUI()
    {
        MonoLazySingleton<DORNEMEX.UI.UISceneWrangler>.Instance.DisableScene();
    } // public void DisableUI()
} // public class UIDisabler : MonoBehaviour
