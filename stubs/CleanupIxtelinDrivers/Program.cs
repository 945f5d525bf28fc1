// Stand-in for the maker's driver cleanup tool, which Step 3 starts: it removes nothing and writes
// the three lists that Step 4 copies into the service log folder, each saying which list it is and
// when it was written.
using System;
using System.IO;

namespace CleanupIxtelinDrivers
{
    internal static class Program
    {
        private static void Main()
        {
            foreach (var list in new[] { "devicelist", "driverlist", "audiodevicelist" })
            {
                File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, list + ".txt"),
                    $"{list}.txt written {DateTime.Now:yyyy-MM-dd HH:mm:ss} by the cleanup stand-in; nothing was removed.{Environment.NewLine}");
            }
        }
    }
}
