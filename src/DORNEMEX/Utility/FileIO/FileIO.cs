/*
 * Wraps FileStream for whole-file byte I/O: a writer needs Create, then any WriteBytes calls, then
 * Close; a reader needs Open, then GetBytes, then Close.
 */
using System.IO;

namespace DORNEMEX.Utility.FileIO
{
	public interface IFileWriter
	{
		void Create(string path);
		void WriteBytes(byte[] bytes);
		void Close();
	}

	public interface IFileReader
	{
		void Open(string path);
		byte[] GetBytes();
		void Close();
	}

	/// <summary>
	/// Writes a new file (replacing one that is there).
	/// </summary>
	public class FileWriter : IFileWriter
	{
		FileStream m_stream;

		public void Create(string path) { m_stream = File.Create(path); }

		public void WriteBytes(byte[] bytes) { m_stream.Write(bytes, 0, bytes.Length); }

		public void Close()
		{
			// Disposing flushes the written bytes and releases the file.
			m_stream.Dispose();
			m_stream = null;
		}
	}

	/// <summary>
	/// Reads a whole file.
	/// </summary>
	public class FileReader : IFileReader
	{
		FileStream m_stream;

		public void Open(string path) { m_stream = File.OpenRead(path); }

		public byte[] GetBytes()
		{
			var bytes = new byte[m_stream.Length];
			// Fills the array sized to the file's length, and throws if the file ends early.
			m_stream.ReadExactly(bytes);
			return bytes;
		}

		public void Close()
		{
			m_stream.Dispose();
			m_stream = null;
		}
	}
}
