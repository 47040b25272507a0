namespace LorlaDor
{
    /// <summary>
    /// Fixed settings. The addresses are instance fields, so that a test can point them elsewhere.
    /// </summary>
    public class StaticConfigModel
    {
        public const int timerGeneral_ms = 100;
        public const int timerUpdateNewImages_ms = 60 * 60000;
        public const int timerUpdateRssAndLogin_ms = 15 * 60000;
        public const int timerPluginAndInstallerUpdates_ms = 60 * 60000;
        public const int timerLoadMissingResources_ms = 30000;
        public const int pluginUpdatePause_ms = 10 * 60000;

        public static string defaultPartLogin = "body { font-family: Segoe UI; font-size: 9pt; } .h2 { font-size: 11pt; font-weight: bold; }";
        public static string defaultPartNews = "body { font-family: Segoe UI; font-size: 9pt; } .date { font-size: 8pt; }";
        public static string browserLoginDarkCSS = " body { color: #f0f0f0; } a { color: #ffcc00; }";
        public static string browserLoginLightCSS = " body { color: #202020; } a { color: #0055aa; }";
        public static string browserNewsDarkCSS = " body { color: #f0f0f0; } a { color: #ffcc00; } .date { color: #aaaaaa; }";
        public static string browserNewsLightCSS = " body { color: #202020; } a { color: #0055aa; } .date { color: #666666; }";

        public bool autodetectPathsOnFirstRun = true;
        public string topPictureImage = "https://guides-vendor.example/installer/top.png";
        public string bottomPictureImage = "https://guides-vendor.example/installer/bottom.png";
        public string RSS_URL = "https://guides-vendor.example/installer/rss.php";
        public string LOGIN_URL = "https://guides-vendor.example/installer/login.php";
        public string defaultReply = "<html><body><div class='h2'>Not logged in</div><br>Enter your login and password in Settings.</body></html>";
        public string NotifyIconTooltip = "LorlaDor";

        /// <summary>
        /// First line: name|installer|plugin|pluginClassic|pluginClassicEra|pluginClassicAnn
        /// </summary>
        public string VERSIONS_URL = "https://guides-vendor.example/installer/versions.txt";
        public string PLUGIN_URL = "https://guides-vendor.example/installer/plugin.zip";
        public string PLUGIN_CLASSIC_URL = "https://guides-vendor.example/installer/plugin-classic.zip";
        public string PLUGIN_CLASSIC_ERA_URL = "https://guides-vendor.example/installer/plugin-classic-era.zip";
        public string PLUGIN_CLASSIC_ANN_URL = "https://guides-vendor.example/installer/plugin-classic-ann.zip";
        public string INSTALLER_URL = "https://guides-vendor.example/installer/LorlaDorSetup.exe";
        public string CHANGELOG_URL = "https://guides-vendor.example/installer/changelog.txt";
        public string PLUGIN_FOLDER = "Guides";
    }
}
