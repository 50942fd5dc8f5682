/*
 * Every overload ends in the message-only WriteLine. That method stamps the trace line to the
 * millisecond and hands the unstamped message to RecordManager, which adds its own date stamp.
 */
using System;
using System.Diagnostics;

namespace HandyToolkit
{
    /// <summary>
    /// Debug output: each line goes to the trace listeners and to the debug log file of RecordManager.
    /// </summary>
    public static class DebugHelper
    {
        public static void WriteLine(string message)
        {
            Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {message}");
            RecordManager.LogDebug(message);
        }

        public static void WriteLine(string format, params object[] args)
        {
            WriteLine(string.Format(format, args));
        }

        /// <summary>
        /// With record false, the line reaches only the trace listeners and not the debug file.
        /// </summary>
        public static void WriteLine(string message, bool record)
        {
            if (record)
                WriteLine(message);
            else
                Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {message}");
        }

        /// <summary>
        /// A null exception yields a line of just "[type] " with no text after it.
        /// </summary>
        public static void WriteException(Exception exception, string type = "Exception")
        {
            WriteException(exception?.ToString(), type);
        }

        public static void WriteException(string message, string type)
        {
            WriteLine($"[{type}] {message}");
        }
    }
}
