using System;

namespace DORNEMEX.Types
{
	/// <summary>
	/// An enum value read back from its name.
	/// </summary>
	public class EnumString<T> where T : struct, Enum
	{
		public readonly T enumVal;

		public EnumString(string name)
		{
			enumVal = (T)Enum.Parse(typeof(T), name);
		}
	}
}
