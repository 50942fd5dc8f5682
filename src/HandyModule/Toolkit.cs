/*
 * Forwards debug output, run logging and the file extension check to the HandyToolkit library.
 * Code in the HandyModule namespace can call them under the same names without referring to the
 * toolkit. Each member passes its arguments through unchanged and returns the toolkit's result.
 */
using System;

namespace HandyModule
{
    /// <summary>The toolkit's debug output, under the device library's namespace.</summary>
    public static class DebugHelper
    {
        public static void WriteLine(string message) => HandyToolkit.DebugHelper.WriteLine(message);

        public static void WriteException(Exception exception, string type) => HandyToolkit.DebugHelper.WriteException(exception, type);

        public static void WriteException(string message, string type) => HandyToolkit.DebugHelper.WriteException(message, type);
    }

    /// <summary>The toolkit's run log, under the device library's namespace.</summary>
    public static class RecordManager
    {
        public static void LogInformation(string message) => HandyToolkit.RecordManager.LogInformation(message);

        public static void LogWarning(string message) => HandyToolkit.RecordManager.LogWarning(message);

        public static void LogError(string message) => HandyToolkit.RecordManager.LogError(message);
    }

    public static class Helpers
    {
        public static bool CheckExtension(string fileName, string[] extensions) => HandyToolkit.Helpers.CheckExtension(fileName, extensions);
    }
}
