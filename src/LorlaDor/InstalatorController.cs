using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using JPatch;

namespace LorlaDor
{
    public class InstalatorController
    {
        /// <summary>
        /// blocking runs the check on the caller's thread, else on a worker thread. A newer launcher is
        /// only flagged in State: the window's timer then asks or installs.
        /// </summary>
        public static void CheckForInstallerUpdatesAndInstallThem(bool blocking, bool triggeredFromUI)
        {
            if (blocking)
                CheckForInstallerUpdates(triggeredFromUI);
            else
                (new Thread(() => CheckForInstallerUpdates(triggeredFromUI))).Start();
        }

        static void CheckForInstallerUpdates(bool triggeredFromUI)
        {
            string thisVersion = StateModel.clearVersison(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            string newestVersion = AppController.getVersion(AppModel.StaticConfig.VERSIONS_URL, "installer", thisVersion);

            if (newestVersion != thisVersion)
            {
                AppModel.State.Set("newestInstallerVersion", newestVersion);
                AppModel.State.Set("shouldPromptUserForInstallerUpdate", triggeredFromUI);
                AppModel.State.Set("shouldShowNewVersionInfo", true);
                AppModel.State.Set("newInstallerVersionAvailable", true);
            }

            MatchVersionsInWindow();
        }

        static void MatchVersionsInWindow()
        {
            JThreading.StartSafeThread(AppModel.mainWindow, () => AppModel.mainWindow.MatchVersions());
        }

        /// <summary>
        /// Downloads the new launcher's installer, starts it and ends this program.
        /// </summary>
        public static void RunDownloadInstallerProcess(string version)
        {
            AppModel.State.Set("status", StateModel.StatusOptions.DownloadingInstaller);

            (new Thread(() =>
            {
                try
                {
                    string file = Path.Combine(Path.GetTempPath(), "LorlaDorSetup-" + version + ".exe");
                    JPatcher.DownloadFile(AppModel.StaticConfig.INSTALLER_URL, file);
                    Process.Start(file);
                    ExitApplicationInWindow();
                }
                catch (Exception e)
                {
                    JLog.LogToFile("Installer update failed: " + e.Message);
                    AppModel.State.Set("status", StateModel.StatusOptions.Idle);
                }
            })).Start();
        }

        static void ExitApplicationInWindow()
        {
            JThreading.StartSafeThread(AppModel.mainWindow, ExitApplication);
        }

        public static void HideMainWindow()
        {
            AppModel.mainWindow.Hide();
        }

        public static void ExitApplication()
        {
            AppModel.mainWindow.notifyIcon.Dispose();
            Application.Current.Shutdown();
        }
    }
}
