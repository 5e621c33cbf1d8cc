/*
 * Stores save blobs as files in the user directory's SaveData folder, one file per blob index.
 * Save turns the string into ASCII bytes and XORs each byte with the repeating key before writing.
 * Load reads the file back and applies the same XOR, which undoes it, then yields the decoded
 * string as the coroutine's value.
 */
using DORNEMEX.GameState;
using DORNEMEX.Utility.FileIO;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

namespace DORNEMEX.Platform.PC
{
	public class PCMemCardTransport : IMemCardTransport
	{
		const string XOR_KEY = "SAVE_XOR_KEY_PLACEHOLDER";

		string get_dirname()
		{
			string u_dir = Globals.AppManager.GetApplicationUserDirectoryPath();
			return u_dir + "/SaveData";
		}

		string get_filename(int blob_idx)
		{
			string dir = get_dirname();
			// Index 0 gives savedata.dat and index 3 gives savedata_3.dat, so the first blob keeps
			// the name without a suffix.
			string suffix = blob_idx == 0 ? string.Empty : "_" + blob_idx;
			return dir + "/savedata" + suffix + ".dat";
		}

		public bool SaveExists(int blob_idx)
		{
			return System.IO.File.Exists(get_filename(blob_idx));
		}

		public IEnumerator Save(int blob_idx, string data)
		{
			if (!Directory.Exists(get_dirname()))
			{
				Directory.CreateDirectory(get_dirname());
			}
			IFileWriter fw = new FileWriter();
			fw.Create(get_filename(blob_idx));
			// ASCII encoding replaces any non-ASCII character with '?', so such characters do not
			// survive a save and load.
			byte[] bytes = Encoding.ASCII.GetBytes(data);
			for (int i = 0; i < bytes.Length; ++i)
			{
				var b = bytes[i];
				bytes[i] = (byte)(b ^ XOR_KEY[i % XOR_KEY.Length]);
			}
			fw.WriteBytes(bytes);
			fw.Close();
			yield break;
		}

		public IEnumerator Load(int blob_idx)
		{
			IFileReader fr = new FileReader();
			fr.Open(get_filename(blob_idx));
			byte[] bytes = fr.GetBytes();
			fr.Close();

			for (int i = 0; i < bytes.Length; ++i)
			{
				var b = bytes[i];
				bytes[i] = (byte)(b ^ XOR_KEY[i % XOR_KEY.Length]);
			}
			var data = Encoding.ASCII.GetString(bytes);

			yield return data;
		}
	}
}
