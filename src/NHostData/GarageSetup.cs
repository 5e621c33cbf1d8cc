using SharedData;

namespace NHostData
{
	/// <summary>
	/// A car's garage setup, as the track data fills it for the player and for the AI.
	/// </summary>
	public class GarageSetup
	{
		public NHostSetup.ArbStruct front;
		public NHostSetup.ArbStruct rear;
		public NHostSetup.WheelStruct wheel_lf;
		public NHostSetup.WheelStruct wheel_rf;
		public NHostSetup.WheelStruct wheel_lr;
		public NHostSetup.WheelStruct wheel_rr;
		public float wheel_lock;
		public float brake_bias;
		public float gearbox_0;
		public float gearbox_1;
		public float gearbox_2;
		public float gearbox_3;
		public float gearbox_4;
		public float gearbox_5;
		public float gearbox_6;
		public float rear_end_ratio;
		public float wedge;
		public float left_weight;
		public float nose_weight;
		public float fuel_level;
		public float trim;
		public float trackbar_l;
		public float trackbar_r;
		public float tilt;
		public float reserved0;
		public float reserved1;
		public float qualify_time;
	}
}
