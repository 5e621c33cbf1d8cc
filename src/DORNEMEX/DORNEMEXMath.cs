namespace DORNEMEX
{
	public static class DORNEMEXMath
	{
		/// <summary>
		/// Maps v from [in_min, in_max] onto [out_min, out_max]; v outside its range gives the
		/// nearer end.
		/// </summary>
		public static float Map(float in_min, float in_max, float out_min, float out_max, float v)
		{
			float t = Bound((v - in_min) / (in_max - in_min), 0f, 1f);
			return out_min + (out_max - out_min) * t;
		}

		public static float Bound(float v, float min, float max)
		{
			return v < min ? min : (v > max ? max : v);
		}

		public static float Min(float a, float b) { return a < b ? a : b; }

		public static int iMin(int a, int b) { return a < b ? a : b; }
	}
}
