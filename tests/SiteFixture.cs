using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Lorrolio.CRMS.Tests
{
    /// <summary>
    /// Starts the site and its services once for the whole run through the README's start command
    /// (./start.sh, which does nothing for what already runs) and gives their addresses.
    /// </summary>
    public class SiteFixture
    {
        public static readonly string Root = FindRoot();
        public string BaseUrl { get { return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/"; } }

        public SiteFixture()
        {
            ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "start.sh") + "\" start")
            {
                UseShellExecute = false,
                WorkingDirectory = Root,
            };
            using (Process p = Process.Start(start))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("start.sh failed with exit code " + p.ExitCode);
            }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
