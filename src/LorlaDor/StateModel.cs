using System;
using System.Text.RegularExpressions;
using System.Threading;

namespace LorlaDor
{
    public class StateModel : BaseModel
    {
        public static class StatusOptions
        {
            public const string Idle = "Idle";
            public const string CheckingForPluginUpdates = "Checking for guide updates";
            public const string DownloadingPlugin = "Downloading guides";
            public const string InstallingPlugin = "Installing guides";
            public const string DownloadingInstaller = "Downloading the new installer";
            public const string StartingTheGame = "Starting the game";
        }

        public static DateTime lastPluginUpdateTimeUTC = DateTime.MinValue;

        /// <summary>
        /// Automatic plugin updates wait this long after the last one started.
        /// </summary>
        public static bool CanInstallPlugin
        {
            get { return DateTime.UtcNow - lastPluginUpdateTimeUTC > TimeSpan.FromMilliseconds(StaticConfigModel.pluginUpdatePause_ms); }
        }

        /// <summary>
        /// Only digits and dots are kept, so that "v1.2 " and "1.2" compare equal; null gives "".
        /// </summary>
        public static string clearVersison(string version)
        {
            return Regex.Replace(version ?? "", "[^0-9.]", "");
        }

        public bool online { get; set; }
        public bool isLoggedIn { get; set; }
        public string status { get; set; } = StatusOptions.Idle;
        public int processProgress { get; set; }
        public bool newInstallerVersionAvailable { get; set; }
        public bool shouldPromptUserForInstallerUpdate { get; set; }
        public bool shouldShowNewVersionInfo { get; set; }
        public string newestInstallerVersion { get; set; } = "";
        public string playUpdateButtonMode { get; set; } = "play";
        public string currentVersion { get; set; } = "";
        public string newestVersion { get; set; } = "";
        public string currentVersionClassic { get; set; } = "";
        public string newestVersionClassic { get; set; } = "";
        public string currentVersionClassicEra { get; set; } = "";
        public string newestVersionClassicEra { get; set; } = "";
        public string currentVersionClassicAnn { get; set; } = "";
        public string newestVersionClassicAnn { get; set; } = "";

        public bool IsAvailableNewPluginVersionRetail { get { return IsAvailable(AppModel.Options.installPath, currentVersion, newestVersion); } }
        public bool IsAvailableNewPluginVersionClassic { get { return IsAvailable(AppModel.Options.installPathWoWClassic, currentVersionClassic, newestVersionClassic); } }
        public bool IsAvailableNewPluginVersionClassicEra { get { return IsAvailable(AppModel.Options.installPathWoWClassicEra, currentVersionClassicEra, newestVersionClassicEra); } }
        public bool IsAvailableNewPluginVersionClassicAnn { get { return IsAvailable(AppModel.Options.installPathWoWClassicAnn, currentVersionClassicAnn, newestVersionClassicAnn); } }

        static bool IsAvailable(string installPath, string current, string newest)
        {
            return !string.IsNullOrEmpty(installPath) && clearVersison(current) != clearVersison(newest);
        }

        /// <summary>
        /// Sets the value, then holds it: returns after holdMs.
        /// </summary>
        public void Set(string name, object value, int holdMs)
        {
            Set(name, value);
            Thread.Sleep(holdMs);
        }
    }
}
