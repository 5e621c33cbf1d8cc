namespace DORNEMEX.Platform
{
	/// <summary>
	/// The motor of a force-feedback wheel.
	/// </summary>
	public interface IForceFeedbackDevice
	{
		void Initialize();
		void Destroy();
		void SetForce(float f);
	}
}
