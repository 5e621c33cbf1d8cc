/*
 * Lists downloadable-content files in the DLC folder of the user directory. GetAllDLCPaths returns
 * the sorted file list and keeps it as a snapshot, and IsNewDLCAvailable compares a fresh sorted
 * listing against that snapshot. Mounting needs no work here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DORNEMEX;
using DORNEMEX.Globals;
using DORNEMEX.Debug;

namespace DORNEMEX.Platform
{
	public class PCPlatformDLCLoader : IPlatformDLCLoader
	{
		List<string> files = new List<string>();

		private static string get_dlc_dir()
		{
			var dir_path = AppManager.GetApplicationUserDirectoryPath();
			return Path.Combine(dir_path, "DLC");
		}

		private static string[] get_dlc_files()
		{
			var dlc_dir_path = get_dlc_dir();
			if (!Directory.Exists(dlc_dir_path))
			{
				// A missing folder counts as no DLC rather than as an error.
				return new string[0];
			}
			return Directory.GetFiles(dlc_dir_path);
		}

		IEnumerator IPlatformDLCLoader.MountAllDLC()
		{
			yield break;
		}

		string[] IPlatformDLCLoader.GetAllDLCPaths()
		{
			files.Clear();
			var dlc_files = get_dlc_files();
			files.AddRange(dlc_files);
			files.Sort();
			return files.ToArray();
		}

		bool IPlatformDLCLoader.IsNewDLCAvailable()
		{
			var dlc_files = new List<string>(get_dlc_files());
			dlc_files.Sort();
			// Any added, removed or renamed file makes the lists differ. Before GetAllDLCPaths has
			// run, the snapshot is empty, so any file present gives true.
			if (dlc_files.Count != files.Count)
			{
				return true;
			}
			for (int i = 0; i < dlc_files.Count; ++i)
			{
				if (dlc_files[i] != files[i])
				{
					return true;
				}
			}
			return false;
		}
	}
}
