using UnityEngine;
using System.Runtime.InteropServices;
using System;

namespace DORNEMEX.Platform.PS4.Wheel
{
	public static class DORNEMEX_PS4_ThrustMasterDLL
	{
		[DllImport("PS4_ThrustMaster")]
		static extern int DORNEMEX_TMFFBModuleInit(int nVersionLib, UInt32 ulDeviceTypeFilter);

		[DllImport("PS4_ThrustMaster")]
		static extern int DORNEMEX_SceSysmoduleLoadModule(ushort id);

		[DllImport("PS4_ThrustMaster")]
		static extern int DORNEMEX_SceUsbdInit();

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_SceUserServiceInitialize(System.IntPtr initParams);

		[DllImport("PS4_ThrustMaster")]
		public static extern void DORNEMEX_TMFFBModuleExit();

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_SceUserServiceTerminate();

		[DllImport("PS4_ThrustMaster")]
		public static extern void DORNEMEX_SceUsbdExit();

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_SceSysmoduleUnloadModule(ushort id);

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_ScePadInit();

		/// <summary>
		/// Every dev_id below is the scePad handle cast to int.
		/// </summary>
		[DllImport("PS4_ThrustMaster")]
		public static extern bool DORNEMEX_TMFFBIsDeviceReady(int dev_id);  // cast your scePad id to an int

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_TMFFBSCEPadReadState(int dev_id, ref ScePadData pData);

		[DllImport("PS4_ThrustMaster")]
		public static extern UInt32 DORNEMEX_TMFFBGetCaps(int dev_id);  // cast your scePad id to an int

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_TMFFBGetGearshiftAddon(int dev_id);  // cast your scePad id to an int

		[DllImport("PS4_ThrustMaster")]
		public static extern int DORNEMEX_TMFFBGetPedalsAddon(int dev_id);  // cast your scePad id to an int

		[DllImport("PS4_ThrustMaster")]
		public static extern bool DORNEMEX_TMFFBIsSequential(int dev_id); // cast your scePad id to an int

		/// <summary>
		/// Forces are signed bytes, so each axis spans -128 to 127.
		/// </summary>
		[DllImport("PS4_ThrustMaster")]
		public static extern void DORNEMEX_TMFFBGSetForce(int dev_id, SByte xforce, SByte yforce); // cast your scePad id to an int

		[DllImport("PS4_ThrustMaster")]
		public static extern float DORNEMEX_TMFFBGGetWheelAngle(int dev_id); // cast your scePad id to an int

		[DllImport("PS4_ThrustMaster")]
		public static extern void DORNEMEX_TMFFBGSetWheelAngle(int dev_id, int angle); // cast your scePad id to an int

		/// <summary>
		/// Resets the module without the exit calls; the exit, terminate and unload functions are
		/// public for the caller to run in reverse order.
		/// </summary>
		[DllImport("PS4_ThrustMaster")]
		public static extern void DORNEMEX_TMFFBModuleReset();

		public static void Initialize()
		{
			// Order matters: the system module and USB stack are brought up before the wheel
			// module is initialised.
			DORNEMEX_SceSysmoduleLoadModule(0xb7);
			DORNEMEX_SceUsbdInit();
			// The return codes are ignored, so a failed init is not reported here.
			DORNEMEX_TMFFBModuleInit(0x332, 3);
		}
	}
}
