/*
 * Checks the controllers against a loopback TestServer that stands in for the download host, with
 * Options and State reset to a fresh temp folder by AppModelTest before each test. Each test fills
 * server.pages, calls a controller, then asserts on return values, saved options, State flags or
 * the requests the server recorded.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Xunit;

namespace LorlaDor.Tests
{
    public class ControllerTests : AppModelTest
    {
        TestServer server = new TestServer();

        public ControllerTests()
        {
            // AppModelTest's constructor runs first, so the fresh Options and State exist before
            // the three download URLs are pointed at this test's server port.
            AppModel.StaticConfig = new StaticConfigModel { VERSIONS_URL = server.url + "versions.txt", PLUGIN_URL = server.url + "plugin.zip", PLUGIN_CLASSIC_URL = server.url + "classic.zip" };
        }

        public override void Dispose()
        {
            server.Dispose();
            base.Dispose();
        }

        [Fact]
        public void GetVersionReadsItsFieldOrTheWholeLineOrTheDefault()
        {
            // Only the first line is meant to be read: installer is field 1, plugin field 2, and
            // so on, with the "v" and the trailing space expected to be dropped from "v2.0" and
            // "5.0 ".
            server.pages["/versions.txt"] = Encoding.UTF8.GetBytes("guides|9.1|v2.0|3.0|4.0|5.0 \nnext|line");
            Assert.Equal("9.1", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "installer", "1"));
            Assert.Equal("2.0", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "plugin", "1"));
            Assert.Equal("3.0", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "pluginClassic", "1"));
            Assert.Equal("4.0", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "pluginClassicEra", "1"));
            Assert.Equal("5.0", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "pluginClassicAnn", "1"));
            Assert.True(AppModel.State.online);

            server.pages["/versions.txt"] = Encoding.UTF8.GetBytes("v7.5|8\n1|2|3|4|5|6");
            // This line has too few fields for plugin, so the expected result is the whole line
            // with "v" and "|" removed: "v7.5|8" gives "7.58".
            Assert.Equal("7.58", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "plugin", "1"));

            server.Dispose();
            // With the server closed the fetch fails, so the default is returned, also without its
            // "v", and online is cleared.
            Assert.Equal("1.0", AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "plugin", "v1.0"));
            Assert.False(AppModel.State.online);
        }

        [Fact]
        public void DetectPathsKeepsSavedEditionPathsAndWritesTheLauncherPath()
        {
            AppModel.Options.Set("installPath", temp);
            AppModel.Options.Set("launcherPath", "old.exe");

            AppController.DetectPaths();
            // A new OptionsModel reads the saved file, so these asserts check what DetectPaths
            // persisted, not the in-memory copy.
            var saved = new OptionsModel();

            Assert.Equal(temp, saved.installPath);
            Assert.Equal("", saved.launcherPath);
        }

        [Fact]
        public void InstallUnpacksThePluginOverTheInstalledOne()
        {
            string addOn = Path.Combine(temp, "Interface", "AddOns", "Guides");
            Directory.CreateDirectory(addOn);
            File.WriteAllText(Path.Combine(addOn, "Guides.toc"), "## Title: Guides\n## Version: 1.0\n");
            var zip = new MemoryStream();
            // leaveOpen is true so the MemoryStream survives disposing the archive; the archive
            // must be disposed before ToArray, since that writes the zip's directory.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var toc = new StreamWriter(archive.CreateEntry("Guides/Guides.toc").Open()))
                toc.Write("## Title: Guides\n## Version: 2.5\n");
            server.pages["/plugin.zip"] = zip.ToArray();
            AppModel.Options.Set("installPath", temp);
            Assert.Equal("1.0", WOWController.currentVersion(WOWController.PluginType.retail));

            WOWController.RunDownloadAndInstallAllPluginsProcess(true);
            // The install runs in the background, so this polls for Idle for at most 100 × 50 ms,
            // five seconds.
            for (int i = 0; i < 100 && AppModel.State.status != StateModel.StatusOptions.Idle; i++)
                Thread.Sleep(50);

            Assert.Equal(StateModel.StatusOptions.Idle, AppModel.State.status);
            Assert.Equal("2.5", WOWController.currentVersion(WOWController.PluginType.retail));
            Assert.Equal("2.5", AppModel.State.currentVersion);
            // Exactly one request is expected, and it carries a trailing space because the server
            // records "path body" and the body is empty.
            Assert.Equal(new[] { "/plugin.zip " }, server.requests);
        }

        [Fact]
        public void LaunchGameNeedsAnExistingLauncher()
        {
            // Fresh options hold no launcher path, so there is nothing to start.
            Assert.False(WOWController.LaunchGame());

            AppModel.Options.Set("launcherPath", "/bin/true");
            Assert.True(WOWController.LaunchGame());
        }

        [Fact]
        public void InstallerCheckFlagsANewerLauncher()
        {
            server.pages["/versions.txt"] = Encoding.UTF8.GetBytes("guides|99.0|1|1|1|1");

            // The plug-in versions are matched in the window next, which does not run here.
            Assert.ThrowsAny<Exception>(() => InstalatorController.CheckForInstallerUpdatesAndInstallThem(true, true));

            // These flags are set before the call throws.
            Assert.Equal("99.0", AppModel.State.newestInstallerVersion);
            Assert.True(AppModel.State.newInstallerVersionAvailable);
            Assert.True(AppModel.State.shouldPromptUserForInstallerUpdate);
        }
    }
}
