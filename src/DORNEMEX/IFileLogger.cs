/*
 * Provides named scratch folders under the operating system's temp path: the constructor creates
 * the shared root folder, and GetSubdir creates and returns a child of it.
 */
using System.IO;
using DORNEMEX.Utility.FileIO;
using UnityEngine;

namespace DORNEMEX
{
	public interface IPlatformTemporaryStorage
	{
		string GetSubdir(string name);
	}

	class PCPlatformTemporaryStorage : IPlatformTemporaryStorage
	{
		private readonly string m_root;

		public PCPlatformTemporaryStorage()
		{
			m_root = Path.Combine(Path.GetTempPath(), "mgitemp");
			Directory.CreateDirectory(m_root);
		}

		/// <summary>
		/// Directory.CreateDirectory does nothing if the folder already exists, so repeated calls
		/// with one name return the same path.
		/// </summary>
		string IPlatformTemporaryStorage.GetSubdir(string name)
		{
			string path = Path.Combine(m_root, name);
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
