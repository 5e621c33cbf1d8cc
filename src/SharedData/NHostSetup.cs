namespace SharedData
{
	/// <summary>
	/// The parts of a setup that come per axle and per wheel.
	/// </summary>
	public static class NHostSetup
	{
		public struct ArbStruct
		{
			public float swaybar;
			public float toe;
			public float height;
			public float spoiler;
		}

		public struct WheelStruct
		{
			public float spring;
			public float bump;
			public float rebound;
			public float camber;
			public float tire_pressure;
		}
	}
}
