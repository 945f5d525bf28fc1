using System;
using System.IO;

namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    /// <summary>
    /// Starts the tool again at the next sign-in through an Internet shortcut file in the user's
    /// Startup folder.
    /// </summary>
    public static class StartUpManager
    {
        private const string AppName = "Device Detection Troubleshoot Tool";

        private static string ShortCutPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), AppName + ".url");

        public static void CreateAppShortCut()
        {
            var exePath = AppDomain.CurrentDomain.BaseDirectory + AppName + ".exe";
            File.WriteAllText(ShortCutPath, "[InternetShortcut]" + Environment.NewLine + "URL=" + new Uri(exePath).AbsoluteUri + Environment.NewLine);
        }

        public static void DeletShortCut()
        {
            File.Delete(ShortCutPath);
        }
    }
}
