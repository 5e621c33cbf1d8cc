namespace DORNEMEX.Input
{
	/// <summary>
	/// A physical (or merged) device as the game's input system reads it.
	/// </summary>
	public interface IMGIInputDevice
	{
		/// <summary>
		/// Writes every control of the device into the state.
		/// </summary>
		void GetState(ref VirtualControllerState state);
		bool IsPrimaryDevice();
		bool IsWheel();
		/// <summary>
		/// Degrees of rotation from full left to full right; 0 for a device that is not a wheel.
		/// </summary>
		float GetWheelSteeringRange();
		/// <summary>
		/// True for a device that stays with its player when associations are cleared.
		/// </summary>
		bool DoesPersistAssociation();
		void SetForceFeedback(float force);
		void SetRumble(float rumble1, float rumble2);
		void NotifySpeedAndRPM(int speed, float rpm);
	}
}
