using System.IO;
using DORNEMEX.Globals;

namespace DORNEMEX.Debug
{
	/// <summary>
	/// The game's report log: a file under the user directory, closed when the app ends.
	/// </summary>
	public class Log
	{
		public static readonly Log Instance = new Log();

		const string FILE_NAME = "log.txt";
		StreamWriter m_writer;

		public static void LogReportFormat(string format, string arg)
		{
			Instance.write(string.Format(format, arg));
		}

		public void LogEnd()
		{
			if (m_writer != null)
			{
				m_writer.Dispose();
				m_writer = null;
			}
		}

		void write(string line)
		{
			UnityEngine.Debug.Log(line);
			if (m_writer == null)
			{
				string dir = AppManager.GetApplicationUserDirectoryPath();
				Directory.CreateDirectory(dir);
				m_writer = new StreamWriter(Path.Combine(dir, FILE_NAME), true);
			}
			m_writer.WriteLine(line);
			m_writer.Flush();
		}
	}
}
