using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using JPatch;
using Microsoft.Win32;

namespace LorlaDor
{
    public class WOWController
    {
        public enum PluginType { retail, classic, classicEra, classicAnn }

        static string[] editionFolders = { "_retail_", "_classic_", "_classic_era_", "_anniversary_" };

        /// <summary>
        /// The game's folder, as its installer writes it in the registry; null when there is none, or
        /// no registry on this platform.
        /// </summary>
        static string GameFolder()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\World of Warcraft"))
                {
                    return key?.GetValue("InstallLocation") as string;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string DetectInstallPath(PluginType type)
        {
            string folder = GameFolder();
            if (folder == null)
                return null;

            string path = Path.Combine(folder, editionFolders[(int)type]);
            return Directory.Exists(path) ? path : null;
        }

        public static string DetectLauncherPathlPath()
        {
            string folder = GameFolder();
            if (folder == null)
                return null;

            string path = Path.Combine(folder, "World of Warcraft Launcher.exe");
            return File.Exists(path) ? path : null;
        }

        static string InstallPath(PluginType type)
        {
            return new[] { AppModel.Options.installPath, AppModel.Options.installPathWoWClassic, AppModel.Options.installPathWoWClassicEra, AppModel.Options.installPathWoWClassicAnn }[(int)type];
        }

        /// <summary>
        /// The "## Version:" line of the installed plugin's .toc, cleaned; "" when it is not installed.
        /// </summary>
        public static string currentVersion(PluginType type)
        {
            string path = InstallPath(type);
            if (string.IsNullOrEmpty(path))
                return "";

            string folder = Path.Combine(path, "Interface", "AddOns", AppModel.StaticConfig.PLUGIN_FOLDER);
            if (!Directory.Exists(folder))
                return "";

            foreach (string toc in Directory.GetFiles(folder, "*.toc"))
            {
                foreach (string line in File.ReadAllLines(toc))
                {
                    if (line.StartsWith("## Version:"))
                        return StateModel.clearVersison(line.Substring("## Version:".Length));
                }
            }

            return "";
        }

        public static string getNewVersion()
        {
            return AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "plugin", currentVersion(PluginType.retail));
        }

        public static string getNewVersionClassic()
        {
            return AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "pluginClassic", currentVersion(PluginType.classic));
        }

        public static string getNewVersionClassicEra()
        {
            return AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "pluginClassicEra", currentVersion(PluginType.classicEra));
        }

        public static string getNewVersionClassicAnn()
        {
            return AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "pluginClassicAnn", currentVersion(PluginType.classicAnn));
        }

        /// <summary>
        /// all: every edition with a path (Reinstall, Update); else only those with a newer version.
        /// The status leaves Idle before the worker thread starts, so nothing else starts meanwhile.
        /// </summary>
        public static void RunDownloadAndInstallAllPluginsProcess(bool all)
        {
            bool[] wanted =
            {
                all || AppModel.State.IsAvailableNewPluginVersionRetail,
                all || AppModel.State.IsAvailableNewPluginVersionClassic,
                all || AppModel.State.IsAvailableNewPluginVersionClassicEra,
                all || AppModel.State.IsAvailableNewPluginVersionClassicAnn,
            };

            AppModel.State.Set("processProgress", 0);
            AppModel.State.Set("status", StateModel.StatusOptions.DownloadingPlugin);
            (new Thread(() => DownloadAndInstallPlugins(wanted))).Start();
        }

        static void DownloadAndInstallPlugins(bool[] wanted)
        {
            string[] urls = { AppModel.StaticConfig.PLUGIN_URL, AppModel.StaticConfig.PLUGIN_CLASSIC_URL, AppModel.StaticConfig.PLUGIN_CLASSIC_ERA_URL, AppModel.StaticConfig.PLUGIN_CLASSIC_ANN_URL };

            for (int i = 0; i < urls.Length; i++)
            {
                string path = InstallPath((PluginType)i);
                if (!wanted[i] || string.IsNullOrEmpty(path))
                    continue;

                // The zip is unpacked only once it is downloaded whole, so a failed download leaves
                // the installed files as they were.
                string zip = Path.GetTempFileName();
                try
                {
                    AppModel.State.Set("status", StateModel.StatusOptions.DownloadingPlugin);
                    JPatcher.DownloadFile(urls[i], zip);
                    AppModel.State.Set("status", StateModel.StatusOptions.InstallingPlugin);
                    JPatcher.Unzip(zip, Path.Combine(path, "Interface", "AddOns"));
                }
                catch (Exception e)
                {
                    JLog.LogToFile("Plugin install from " + urls[i] + " failed: " + e.Message);
                }

                File.Delete(zip);
                AppModel.State.Set("processProgress", 100 * (i + 1) / urls.Length);
            }

            AppModel.State.Set("currentVersion", currentVersion(PluginType.retail));
            AppModel.State.Set("currentVersionClassic", currentVersion(PluginType.classic));
            AppModel.State.Set("currentVersionClassicEra", currentVersion(PluginType.classicEra));
            AppModel.State.Set("currentVersionClassicAnn", currentVersion(PluginType.classicAnn));
            AppModel.State.Set("processProgress", 100);
            AppModel.State.Set("status", StateModel.StatusOptions.Idle);
        }

        /// <summary>
        /// Starts the game's launcher; false when it is not set, missing or does not start.
        /// </summary>
        public static bool LaunchGame()
        {
            string path = AppModel.Options.launcherPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;

            try
            {
                return Process.Start(path) != null;
            }
            catch (Exception e)
            {
                JLog.LogToFile("LaunchGame: " + e.Message);
                return false;
            }
        }
    }
}
