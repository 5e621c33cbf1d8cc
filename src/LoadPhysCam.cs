/*
 * Instantiates the race camera package from the physics prefab warehouse, parents it when a parent
 * is given, and sets single view mode. LoadPhysCamToScene parents it under this object.
 */
using UnityEngine;

using RaceCameras;

public class LoadPhysCam : MonoBehaviour
{
	public static void DoLoadPhysCam( Transform parent )
	{
		RaceCameraPackage o = DORNEMEXPhysicsPrefabWarehouse.GetGlobal().InstantiateRaceCameraPackage();

		if ( parent != null )
		    o.transform.SetParent( parent );

		o.SetMode(VIEW_MODE.SINGLE);
	}

	public void LoadPhysCamToScene()
	{
		DoLoadPhysCam( transform );
	}
}
