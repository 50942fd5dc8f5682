using System;
using System.IO;
using System.Text;

namespace HandyToolkit
{
    /// <summary>
    /// Run log: every record is appended to a daily file in <see cref="LogFolder"/> and raised
    /// through <see cref="Recorded"/> for the screens that show it. Debug lines go to their own file.
    /// </summary>
    public static class RecordManager
    {
        private static readonly object gate = new object();

        /// <summary>0 information, 1 warning, 2 error, 3 debug.</summary>
        public static event Action<string, int> Recorded;

        public static string LogFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        public static string LogFilePath => Path.Combine(LogFolder, DateTime.Now.ToString("yyyyMMdd") + ".log");

        public static string DebugFilePath => Path.Combine(LogFolder, "Debug" + DateTime.Now.ToString("yyyyMMdd") + ".log");

        public static void LogInformation(string message) => Write(message, 0, "信息");

        public static void LogWarning(string message) => Write(message, 1, "警告");

        public static void LogError(string message) => Write(message, 2, "错误");

        internal static void LogDebug(string message) => Append(DebugFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}");

        private static void Write(string message, int level, string title)
        {
            Append(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{title}] {message}");
            Recorded?.Invoke(message, level);
        }

        private static void Append(string path, string line)
        {
            try
            {
                lock (gate)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, line + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
