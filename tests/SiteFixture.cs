using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Lorrolio.CRMS.Tests
{
    /// <summary>
    /// Starts the site and its services once for the whole run through the README's start command
    /// (./start.sh, which does nothing for what already runs) and gives their addresses; at the end it puts back
    /// web/Files/ReportIndex.xml, which the site's report service rewrites, as it found it.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        private static readonly string ReportIndex = Path.Combine(Root, "web", "Files", "ReportIndex.xml");
        private readonly byte[] reportIndex = File.ReadAllBytes(ReportIndex);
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

        public void Dispose()
        {
            File.WriteAllBytes(ReportIndex, reportIndex);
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
