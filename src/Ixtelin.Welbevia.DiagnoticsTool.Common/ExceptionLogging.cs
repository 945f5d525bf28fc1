using System;
using System.IO;

namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    /// <summary>
    /// Appends timestamped entries to one log file in the tool's base directory.
    /// </summary>
    public static class ExceptionLogging
    {
        public static void WriteLogText(string text)
        {
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "Log.txt",
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {text}{Environment.NewLine}");
        }

        public static void SendErrorToText(this Exception ex)
        {
            WriteLogText(ex.ToString());
        }
    }
}
