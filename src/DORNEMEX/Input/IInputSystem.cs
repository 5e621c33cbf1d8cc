/*
 * Declares the contract of the input root. InputSys.Global creates the single instance, a
 * DORNEMEXInput2, and replaces it whenever the MessageRelay instance changes.
 */
using System.Collections.Generic;

namespace DORNEMEX.Input
{
	public enum InputSystemUpdateModeType
	{
		UI,
		AT_TRACK,
	}

	/// <summary>
	/// The game's input root: the registered devices and each player's controls.
	/// </summary>
	public interface IInputSystem
	{
		void RegisterDevice(IMGIInputDevice d);
		void DeregisterDevice(IMGIInputDevice d);
		void DeregisterAllDevices();
		void ClearAllDeviceAssociations();
		void ClearDeviceAssociations(IMGIInputDevice d);
		bool AnyPlayerOwnsDevice(IMGIInputDevice d);
		IList<IMGIInputDevice> GetRegisteredDevices();
		int GetNumberPrimaryDevicesRegistered();
		IMGIInputDevice FindDevicePressingButton(ControllerDigitalControlType b);
		/// <summary>
		/// DisconnectedControllerMonitor calls this for each index below its player count and
		/// checks HasPrimaryDevice on the result.
		/// </summary>
		IPlayerControls GetPlayerControls(int player_idx);
		void SetUpdateMode(InputSystemUpdateModeType mode);
		void SetUIEnabled(bool enabled);
		bool IsUIEnabled();
		bool Debug_GetKeyDown(UnityEngine.KeyCode key);
		bool Debug_GetKeyHit(UnityEngine.KeyCode key);
	}
}
