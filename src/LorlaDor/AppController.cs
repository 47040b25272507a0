/*
 * Fetches a remote version string while recording whether the server answered, and fills saved
 * options with detected game and launcher paths. getVersion reads only the first line of the page
 * and picks a field from it by type, and every value it returns passes through
 * StateModel.clearVersison.
 */
using System;
using System.Windows;
using JGeneral;
using JWebProtocols;

namespace LorlaDor
{
    public class AppController
    {
        public static string getVersion(string url, string type, string defaultValue)
        {
            Result<string> response = JHttp.GetPage(url);
            if (response.Success)
            {
                AppModel.State.Set("online", true);
                var line = response.Value1.Trim();

                // Only the first line of the trimmed body counts, so any later lines never affect
                // the result.
                if (line.Contains("\n"))
                    line = line.Split('\n')[0];

                var fields = line.Split('|');
                // Field 0 is never returned. For "x|1.0|2.0|3.0|4.0|5.0" with type "plugin", the
                // result comes from "2.0". Any other field count or an unknown type falls through
                // to the whole line.
                if (fields.Length == 6)
                {
                    if (type == "installer") return StateModel.clearVersison(fields[1].Trim());
                    if (type == "plugin") return StateModel.clearVersison(fields[2].Trim());
                    if (type == "pluginClassic") return StateModel.clearVersison(fields[3].Trim());
                    if (type == "pluginClassicEra") return StateModel.clearVersison(fields[4].Trim());
                    if (type == "pluginClassicAnn") return StateModel.clearVersison(fields[5].Trim());
                }

                return StateModel.clearVersison(line);
            }
            else
            {
                // On a failed request, defaultValue is returned instead.
                AppModel.State.Set("online", false);
            }

            return StateModel.clearVersison(defaultValue);
        }

        public static void DetectPaths()
        {
            var path_rtl = WOWController.DetectInstallPath(WOWController.PluginType.retail);
            var path_wotlk = WOWController.DetectInstallPath(WOWController.PluginType.classic);
            var path_era = WOWController.DetectInstallPath(WOWController.PluginType.classicEra);
            var path_ann = WOWController.DetectInstallPath(WOWController.PluginType.classicAnn);

            // An empty detection leaves the stored path as it was.
            if (!string.IsNullOrEmpty(path_rtl))
                AppModel.Options.Set("installPath", path_rtl);

            if (!string.IsNullOrEmpty(path_wotlk))
                AppModel.Options.Set("installPathWoWClassic", path_wotlk);

            if (!string.IsNullOrEmpty(path_era))
                AppModel.Options.Set("installPathWoWClassicEra", path_era);

            if (!string.IsNullOrEmpty(path_ann))
                AppModel.Options.Set("installPathWoWClassicAnn", path_ann);

            var path_launcherPath = WOWController.DetectLauncherPathlPath();
            // Unlike the install paths, this is stored even when empty, overwriting any earlier
            // value.
            AppModel.Options.Set("launcherPath", path_launcherPath);
        }

    }

}
