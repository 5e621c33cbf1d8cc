/*
 * Reports whether the process was started with the switch that resets graphics settings.
 */
using System;

namespace DORNEMEX.Platform.PC
{
	public class PCPlatformCommandLineParams : IPlatformCommandLineParams
	{
		bool IPlatformCommandLineParams.ShouldResetGraphics()
		{
			// The loop starts at 1 because element 0 holds the program name. The match is exact
			// and case-sensitive.
			for (int i = 1; i < System.Environment.GetCommandLineArgs().Length; ++i)
			{
				if (System.Environment.GetCommandLineArgs()[i] == "-DORNEMEX-reset-graphics-settings")
				{
					return true;
				}
			}
			return false;
		}
	}
}
