/*
 * P/Invoke bindings to the logiWheel native library for wheel setup, reading state, force effects
 * and RPM LEDs. Every binding returns the native int result. The init entry point is private, so
 * callers reach it only through Initialize, which passes a fixed version value and discards the
 * result.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace DORNEMEX.Platform.PS4.Wheel
{
	public static class DORNEMEXLogiWheelDLL
	{
		[DllImport("logiWheel")]
		static extern int logiWheelInit(int version);

		[DllImport("logiWheel")]
		public static extern int logiWheelEnableMultiturn(bool enable);

		[DllImport("logiWheel")]
		public static extern int logiWheelEnableDefaultSpring(bool enable);

		[DllImport("logiWheel")]
		public static extern int logiWheelSetWheelRange(int range, bool enableSoftWalls);

		[DllImport("logiWheel")]
		public static extern int logiWheelDeInit();

		[DllImport("logiWheel")]
		public static extern int logiWheelReadState(ref logiWheelData data);

		/// <summary>
		/// The effect id is passed by reference, so the native side can write an id back. Update
		/// and Start take an id by value.
		/// </summary>
		[DllImport("logiWheel")]
		public static extern int logiWheelDownloadForceEffect(ref int effectid, ref logiForceEffect forceEffect);

		[DllImport("logiWheel")]
		public static extern int logiWheelUpdateForceEffect(int effectid, ref logiForceEffect forceEffect);

		[DllImport("logiWheel")]
		public static extern int logiWheelStartForceEffect(int effectid);

		[DllImport("logiWheel")]
		public static extern int logiWheelStopAllForceEffects();

		[DllImport("logiWheel")]
		public static extern int logiWheelDestroyAllForceEffects();

		[DllImport("logiWheel")]
		public static extern int logiWheelSetRpmLeds(byte leds);

		public static void Initialize()
		{
			logiWheelInit(65550);
		}
	}
}
