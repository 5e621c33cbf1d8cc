namespace DORNEMEX.Input
{
	/// <summary>
	/// One player's view of input: the devices they own, merged into game controls.
	/// </summary>
	public interface IPlayerControls
	{
		void AssociateDevice(IMGIInputDevice d);
		bool HasAssociatedDevice(IMGIInputDevice d);
		void ClearAssociatedDevices(bool ignore_persistence);
		IMGIInputDevice GetPrimaryDevice();
		bool HasPrimaryDevice();
		bool HasWheel();
		IGameControllerState GetGameControllerState();
		bool ButtonDown(GameDigitalControlType c);
		bool ButtonDownIgnoringUIEnabled(GameDigitalControlType c);
		bool ButtonHit(GameDigitalControlType c);
		bool ButtonHitIgnoringUIEnabled(GameDigitalControlType c);
		void ClearButtonHits();
		void SetForceFeedback(float force);
		void SetRumble(float rumble1, float rumble2);
		void NotifySpeedAndRPM(int speed, float rpm);
	}
}
