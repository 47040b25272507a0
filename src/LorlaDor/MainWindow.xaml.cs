/*
 * Drives the launcher's main window: it loads a news feed and a login panel over HTTP, rewrites
 * the login reply into displayable HTML, and starts installer updates, plugin updates or the game.
 * Five Windows Forms timers are created already running and get their Tick handlers in the
 * constructor. One refreshes progress, buttons and pending updates; one reloads the two pictures;
 * one refreshes news and login; one checks for updates; one retries whatever failed to load.
 * Shared state lives in AppModel.State and AppModel.Options, whose flags the general timer reads
 * to decide what to show and what to start.
 */
using LorlaDor.Properties;
using JIniFileHandling;
using JPatch;
using JWebProtocols;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LorlaDor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : JWindow
    {
        #region General variables and elements

        public System.Windows.Forms.NotifyIcon notifyIcon;
        public System.Windows.Forms.Timer timerGeneral = new System.Windows.Forms.Timer() { Interval = StaticConfigModel.timerGeneral_ms, Enabled = true };
        public System.Windows.Forms.Timer timerUpdateNewImages = new System.Windows.Forms.Timer() { Interval = StaticConfigModel.timerUpdateNewImages_ms, Enabled = true };
        public System.Windows.Forms.Timer timerUpdateRssAndLogin = new System.Windows.Forms.Timer() { Interval = StaticConfigModel.timerUpdateRssAndLogin_ms, Enabled = true };
        public System.Windows.Forms.Timer timerPluginAndInstallerUpdates = new System.Windows.Forms.Timer() { Interval = StaticConfigModel.timerPluginAndInstallerUpdates_ms, Enabled = true };
        public System.Windows.Forms.Timer timerLoadMissingResources = new System.Windows.Forms.Timer() { Interval = StaticConfigModel.timerLoadMissingResources_ms, Enabled = true };
        public OptionsForm options;
        const int oneMunute = 60000;
        const int oneHour = oneMunute * 60;

        #endregion General variables and elements

        #region Init

        public MainWindow()
        {
            // Set before any request is made, because the constructor already fetches the RSS
            // feed, the login panel and update information.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            JLog.LogToFile("MainWindow constructor");
            InitializeComponent();
            JLog.LogToFile("MainWindow initialized components");
            // Assigned before OnAppStart runs, so the window is reachable through AppModel from
            // that point on.
            AppModel.mainWindow = this;

            AppModel.OnAppStart();

            timerGeneral.Tick += TimerGeneral_Tick;
            timerUpdateNewImages.Tick += TimerUpdateNewImages_Tick;
            timerUpdateRssAndLogin.Tick += TimerUpdateRssAndLogin_Tick;
            timerPluginAndInstallerUpdates.Tick += timerPluginAndInstallerUpdates_Tick;
            timerLoadMissingResources.Tick += TimerLoadMissingResources_Tick;

            // An autostart launch stays out of sight: it is minimized, removed from the taskbar
            // and hidden.
            if (JWPF.HasArgument("-autostart")) // for auto update feature
            {
                WindowState = WindowState.Minimized;
                ShowInTaskbar = false;
                Hide();
            }

            // Starting from empty text lets the missing-resources timer see an empty login panel
            // and retry if the first login request fails.
            browserLogin.Text = "";

            if (AppModel.Options.firstTime && AppModel.StaticConfig.autodetectPathsOnFirstRun)
            {
                JLog.LogToFile("Detecting paths");
                AppController.DetectPaths();
            }

            RefreshRssFeed();
            RefreshLoginInfo();

            // An anonymous object exposes only State and StaticConfig to the XAML bindings.
            DataContext = new
            {
                State = AppModel.State,
                StaticConfig = AppModel.StaticConfig,
            };

            options = new OptionsForm();

            // The window's own scroll bars stand in for the HTML panels' scrolling; their
            // ValueChanged handlers below move the panel offsets.
            browserNews.scrollControlReplacement = scrollBarNews;
            browserLogin.scrollControlReplacement = scrollBarLogin;

            CheckForInstalerAndPluginUpdates();
        }

        #endregion Init

        #region Timers code

        /// <summary>
        /// IgnoreImageCache makes every call fetch the image again, even for a URL that was loaded
        /// before. A forced refresh therefore shows the current picture rather than a cached copy.
        /// BeginInit and EndInit must bracket the property changes.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage GetImageFromURL(string url)
        {
            BitmapImage i = new BitmapImage();
            i.BeginInit();
            i.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            i.UriSource = new Uri(url);
            i.EndInit();

            return i;
        }

        /// <summary>
        /// A picture is reloaded when it has no source, when its width is still 0 (not yet loaded
        /// or failed), or when the caller forces a fresh download.
        /// </summary>
        void UpdateImages(bool forceDownloadAgain)
        {
            if (pictureTop.Source == null || pictureTop.Source.Width == 0 || forceDownloadAgain)
            {
                pictureTop.Source = GetImageFromURL(AppModel.StaticConfig.topPictureImage);
            }

            if (pictureBottom.Source == null || pictureBottom.Source.Width == 0 || forceDownloadAgain)
            {
                pictureBottom.Source = GetImageFromURL(AppModel.StaticConfig.bottomPictureImage);
            }
        }

        private void TimerLoadMissingResources_Tick(object sender, EventArgs e)
        {
            UpdateImages(false);

            // The online flag is captured before RefreshLoginInfo, which sets it, so a change from
            // offline to online can be detected and trigger an update check.
            bool wasOnline = AppModel.State.online;
            if (browserLogin.Text.Trim() == "" || !AppModel.State.online)
            {
                RefreshLoginInfo();

                if (AppModel.State.online && !wasOnline)
                {
                    CheckForInstalerAndPluginUpdates();
                }
            }

            if (browserNews.Text.Trim() == "")
            {
                RefreshRssFeed();
            }
        }

        private void timerPluginAndInstallerUpdates_Tick(object sender, EventArgs e)
        {
            // Clearing the prompt flag makes an installer update found by this periodic check
            // start without asking, through the non-prompt branch in UpdateProgressAnDisableState.
            AppModel.State.shouldPromptUserForInstallerUpdate = false; // user does not trigger this one

            CheckForInstalerAndPluginUpdates();
        }

        private void TimerUpdateRssAndLogin_Tick(object sender, EventArgs e)
        {
            RefreshRssFeed();
            RefreshLoginInfo();
        }

        private void TimerUpdateNewImages_Tick(object sender, EventArgs e)
        {
            UpdateImages(true);
        }

        /// <summary>
        /// Moves the bar 10% of the way toward an intermediate target on each call, easing it over
        /// repeated timer ticks. For example, at 20 with a target of 60 it becomes 24. Targets of 1
        /// or less and 99 or more are applied directly, so the bar can reach 0 or 100. The bar
        /// colour follows the value as a 0 to 1 fraction.
        /// </summary>
        void SetProgress(double val)
        {
            double s = progressMain.Value;
            double diff = val - s;

            if ((val < 99) && (val > 1))
            {
                val = s + diff * 0.1;
            }

            progressMain.Value = val;
            progressMain.Foreground = new SolidColorBrush(JColor.ColorGradient(val / 100));
        }

        /// <summary>
        /// Runs on every general timer tick, but does nothing while the options dialog is open or
        /// not yet created. Installer and plugin updates are started only when the status is Idle.
        /// Each one-shot flag is cleared as soon as it is acted on, so the same update or balloon
        /// is not repeated on the next tick.
        /// </summary>
        void UpdateProgressAnDisableState()
        {
            if (options == null || options.IsVisible)
            {
                return;
            }

            SetProgress(AppModel.State.processProgress);

            if (AppModel.State.newInstallerVersionAvailable && AppModel.State.status == StateModel.StatusOptions.Idle)
            {
                // Cleared before starting the download, so the update is offered only once even if
                // the user declines.
                AppModel.State.newInstallerVersionAvailable = false;

                if (AppModel.State.shouldPromptUserForInstallerUpdate)
                {
                    if (JMessageBox.ShowPrompt("There is a newer version of installer available. Update now?", "Not Now", "Update") == "Update")
                    {
                        InstalatorController.RunDownloadInstallerProcess(AppModel.State.newestInstallerVersion);
                    }
                }
                else // start update
                {
                    InstalatorController.RunDownloadInstallerProcess(AppModel.State.newestInstallerVersion);
                }

                AppModel.State.shouldPromptUserForInstallerUpdate = false;
            }

            // The automatic plugin install needs a newer version of any plugin type, Idle status,
            // automatic updates turned on and StateModel.CanInstallPlugin. The time of the install
            // is recorded afterwards.
            if (AppModel.State.IsAvailableNewPluginVersionRetail || AppModel.State.IsAvailableNewPluginVersionClassic || AppModel.State.IsAvailableNewPluginVersionClassicEra || AppModel.State.IsAvailableNewPluginVersionClassicAnn)
            {
                if (AppModel.State.status == StateModel.StatusOptions.Idle && AppModel.Options.autoGuidesUpdate && StateModel.CanInstallPlugin)
                {
                    Console.WriteLine("Tick");
                    WOWController.RunDownloadAndInstallAllPluginsProcess(false);
                    StateModel.lastPluginUpdateTimeUTC = DateTime.UtcNow;
                }
            }


            // The button reads Update only when a newer plugin exists, automatic updates are off
            // and the status is Idle. In every other case it reads Play, and the bar is filled to
            // 100 while Idle.
            if (AppModel.State.IsAvailableNewPluginVersionRetail || AppModel.State.IsAvailableNewPluginVersionClassic || AppModel.State.IsAvailableNewPluginVersionClassicEra || AppModel.State.IsAvailableNewPluginVersionClassicAnn)
            {
                if (!AppModel.Options.autoGuidesUpdate && AppModel.State.status == StateModel.StatusOptions.Idle)
                {
                    buttonUpdatePlay.Content = "Update";
                    AppModel.State.playUpdateButtonMode = "update";
                }
                else
                {
                    buttonUpdatePlay.Content = "Play";
                    AppModel.State.playUpdateButtonMode = "play";

                    if (AppModel.State.status == StateModel.StatusOptions.Idle)
                    {
                        SetProgress(100);
                    }
                }
            }
            else
            {
                buttonUpdatePlay.Content = "Play";
                AppModel.State.playUpdateButtonMode = "play";
                if (AppModel.State.status == StateModel.StatusOptions.Idle)
                {
                    SetProgress(100);
                }
            }

            // Every action button is disabled while any process is running, so two operations
            // cannot be started at once.
            bool allowClikcing = (AppModel.State.status == StateModel.StatusOptions.Idle);

            buttonUpdatePlay.IsEnabled = allowClikcing;
            buttonReinstall.IsEnabled = allowClikcing;
            buttonSettings.IsEnabled = allowClikcing;
            buttonRefresh.IsEnabled = allowClikcing;

            if (AppModel.State.shouldShowNewVersionInfo)
            {
                // The balloon stays for 5000 ms; the flag is cleared so it is shown once per
                // notice.
                notifyIcon.ShowBalloonTip(5000, AppModel.StaticConfig.NotifyIconTooltip, "New version availabe!", System.Windows.Forms.ToolTipIcon.Info);
                AppModel.State.shouldShowNewVersionInfo = false;
            }
        }

        private void TimerGeneral_Tick(object sender, EventArgs e)
        {
            UpdateProgressAnDisableState();
        }
        #endregion Timers code

        #region Information loading

        /// <summary>
        /// A successful fetch marks the app online and replaces the news panel with HTML converted
        /// from the RSS. A failed fetch only marks it offline and leaves the old text.
        /// </summary>
        private void RefreshRssFeed()
        {
            JLog.LogToFile("RefreshRssFeed");
            JGeneral.Result<string> res = JHttp.GetPage(AppModel.StaticConfig.RSS_URL);

            if (res.Success)
            {
                AppModel.State.Set("online", true);
                string html = JRss.JRssParser.Rss2HTML(res.Value1);
                browserNews.Text = html;
                // Reapplied after new content so the panel keeps the current theme's stylesheet.
                UpdateTheme();
            }
            else
            {
                AppModel.State.Set("online", false);
            }
        }

        /// <summary>
        /// Posts the stored user name and password. A failed request only marks the app offline and
        /// keeps the panel text. A reply containing Error| counts as a rejected login: it shows the
        /// default reply and resets the credentials. Any other reply is rewritten to display with
        /// the panel's stylesheet.
        /// </summary>
        public void RefreshLoginInfo()
        {
            JLog.LogToFile("RefreshLoginInfo");
            var postData = new System.Collections.Specialized.NameValueCollection();
            postData.Add("user", AppModel.Options.userLogin);
            postData.Add("pass", AppModel.Options.userPassword);
            JGeneral.Result<string> res = JHttp.GetPagePOST(AppModel.StaticConfig.LOGIN_URL, postData);

            if (res.Success)
            {
                AppModel.State.Set("online", true);

                if (res.Value1.Contains("Error|"))
                {
                    browserLogin.Text = AppModel.StaticConfig.defaultReply;
                    UpdateTheme();

                    // Rejected credentials are replaced with the trial login, so later refreshes
                    // use it instead.
                    AppModel.Options.Set("userLogin", "$$trial");
                    AppModel.Options.Set("userPassword", "--");
                    AppModel.State.Set("isLoggedIn", false);
                }
                else
                {
                    string html = res.Value1;

                    // try to fix broken html - frontend badge is broken
                    if (!html.Contains("<body>"))
                    {
                        html = html.Replace("</head>", "</head><body>");
                        html = html.Replace("</html>", "</body></html>");
                    }

                    // Order matters here. Closing font tags become closing divs first. The size-3
                    // font becomes an h2-class div before the general pattern turns every
                    // remaining font tag into a plain div. Double breaks are then protected by a
                    // placeholder while single breaks are removed, and the placeholder is turned
                    // back into one break. For example, a<br><br>b<br>c becomes a<br>bc. The swap
                    // of </div></b> keeps the bold and div tags properly nested.
                    html = html.Replace("</font>", "</div>");
                    html = Regex.Replace(html, "<font size=\"3\">", "<div class='h2'>");
                    html = Regex.Replace(html, "<font.*?>", "<div>");
                    html = html.Replace("<br><br>", "NEWLINE");
                    html = html.Replace("<br>", "");
                    html = html.Replace("</div></b>", "</b></div>");
                    html = html.Replace("NEWLINE", "<br>");

                    browserLogin.Text = html;
                    UpdateTheme();
                    AppModel.State.Set("isLoggedIn", true);
                }

                // Notifies listeners of the options that the login outcome has changed.
                AppModel.Options.Notify("state");
            }
            else
            {
                AppModel.State.Set("online", false);
            }
        }
        #endregion Information loading

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            JWPF.StartDragWindow(this, e);
        }

        private void Image_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // Opens the vendor's page with the system's default handler.
            Process.Start("https://guides-vendor.example/installer/redirect.php");
        }

        /// <summary>
        /// The options dialog is created on first use if needed and shown modally.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (options == null)
            {
                options = new OptionsForm();
            }

            options.ShowDialog();
        }

        /// <summary>
        /// Update mode looks up the versions and, when automatic updates are off, installs the
        /// newer plugins directly. With automatic updates on, installation is left to the general
        /// timer. Play mode launches the game on a separate thread so the window keeps responding.
        /// </summary>
        private void buttonUpdatePlay_Click(object sender, RoutedEventArgs e)
        {
            if (AppModel.State.playUpdateButtonMode == "update")
            {
                // The status is set and the state refreshed at once, so the buttons are disabled
                // before the version lookup starts.
                AppModel.State.Set("status", StateModel.StatusOptions.CheckingForPluginUpdates);
                UpdateProgressAnDisableState();
                MatchVersions();
                // The status goes back to Idle once the lookup is done, whether or not an install
                // follows, so the buttons are enabled again when no update is left.
                AppModel.State.status = StateModel.StatusOptions.Idle;
                if (!AppModel.Options.autoGuidesUpdate)
                {
                    if (AppModel.State.IsAvailableNewPluginVersionRetail || AppModel.State.IsAvailableNewPluginVersionClassic || AppModel.State.IsAvailableNewPluginVersionClassicEra || AppModel.State.IsAvailableNewPluginVersionClassicAnn)
                    {
                        WOWController.RunDownloadAndInstallAllPluginsProcess(true);
                    }
                }
            }
            else // play
            {
                (new Thread(() =>
                {
                    // The status is set to StartingTheGame and passed 5000, then returned to Idle
                    // once LaunchGame returns, whatever the result.
                    AppModel.State.Set("status", StateModel.StatusOptions.StartingTheGame, 5000);
                    bool success = WOWController.LaunchGame();
                    AppModel.State.Set("status", StateModel.StatusOptions.Idle);

                    // The window is hidden or the application exits only after a successful
                    // launch, depending on the minimize-on-close option.
                    JThreading.StartSafeThread(this, () =>
                    {
                        if (success)
                        {
                            if (AppModel.Options.minimizeOnClose)
                            {
                                InstalatorController.HideMainWindow();
                            }
                            else
                            {
                                InstalatorController.ExitApplication();
                            }
                        }
                    });
                })).Start();
            }
        }

        /// <summary>
        /// Reads the newest and the installed version for each of the four plugin types and stores
        /// all eight in the shared state. The button is set to Play when the retail and classic
        /// versions both match. The era and anniversary versions are stored but not part of that
        /// check.
        /// </summary>
        public void MatchVersions()
        {
            string newVersion = WOWController.getNewVersion();
            string currentVersion = WOWController.currentVersion(WOWController.PluginType.retail);
            string newVersionClassic = WOWController.getNewVersionClassic();
            string currentVersionClassic = WOWController.currentVersion(WOWController.PluginType.classic);
            string newVersionClassicEra = WOWController.getNewVersionClassicEra();
            string currentVersionClassicEra = WOWController.currentVersion(WOWController.PluginType.classicEra);
            string newVersionClassicAnn = WOWController.getNewVersionClassicAnn();
            string currentVersionClassicAnn = WOWController.currentVersion(WOWController.PluginType.classicAnn);
            if (newVersion == currentVersion && newVersionClassic == currentVersionClassic)
            {
                buttonUpdatePlay.Content = "Play";
            }

            AppModel.State.Set("currentVersion", currentVersion);
            AppModel.State.Set("newestVersion", newVersion);
            AppModel.State.Set("currentVersionClassic", currentVersionClassic);
            AppModel.State.Set("newestVersionClassic", newVersionClassic);
            AppModel.State.Set("currentVersionClassicEra", currentVersionClassicEra);
            AppModel.State.Set("newestVersionClassicEra", newVersionClassicEra);
            AppModel.State.Set("currentVersionClassicAnn", currentVersionClassicAnn);
            AppModel.State.Set("newestVersionClassicAnn", newVersionClassicAnn);
        }

        /// <summary>
        /// Always asks the installer controller for a blocking check, and passes on whether the
        /// user started it.
        /// </summary>
        public void CheckForInstalerAndPluginUpdates(bool triggeredFromUI = false)
        {
            JLog.LogToFile("MainWindow->CheckForInstalerAndPluginUpdates");
            InstalatorController.CheckForInstallerUpdatesAndInstallThem(blocking: true, triggeredFromUI);
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The recorded time of the last plugin update is set to its earliest possible value
            // before a check the user starts.
            StateModel.lastPluginUpdateTimeUTC = DateTime.MinValue;

            CheckForInstalerAndPluginUpdates(triggeredFromUI: true);
        }

        /// <summary>
        /// Minimizing hides the window entirely when the minimize-on-close option is set.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized && AppModel.Options.minimizeOnClose)
            {
                InstalatorController.HideMainWindow();
            }
        }

        /// <summary>
        /// Closing is always cancelled here. The window is either hidden or the controller exits
        /// the application, so the close itself never goes through.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (AppModel.Options.minimizeOnClose)
            {
                InstalatorController.HideMainWindow();
            }
            else
            {
                InstalatorController.ExitApplication();
            }

            e.Cancel = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ChangeLog changeLog = new ChangeLog();
            changeLog.ShowDialog();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            JWPF.ApplySkin(this, "DarkSkin");

            var bc = new BrushConverter();
            Background = (Brush)bc.ConvertFrom("#77444444"); // Very important to have half transparency color in order to continue to have dynamic background color
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            JWPF.ApplySkin(this, "LightSkin");

            var bc = new BrushConverter();
            Background = (Brush)bc.ConvertFrom("#77bbbbbb"); // Very important to have half transparency color in order to continue to have dynamic background color
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // Reinstalls all plugins regardless of whether newer versions exist.
            WOWController.RunDownloadAndInstallAllPluginsProcess(true);
        }

        /// <summary>
        /// Without a login the options dialog opens modally first. Otherwise the login panel and
        /// the update check are refreshed. The theme is applied in both cases.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!AppModel.State.isLoggedIn)
            {
                if (options == null)
                {
                    options = new OptionsForm();
                }

                options.ShowDialog();
            }
            else
            {
                AppModel.mainWindow.RefreshLoginInfo();
                AppModel.mainWindow.CheckForInstalerAndPluginUpdates();
            }

            UpdateTheme();
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// The bar value is treated as a fraction of the panel's scroll range. With a minimum of 0
        /// and a maximum of 400, a value of 0.25 scrolls to 100.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double min = browserNews.VerticalScrollBar.Minimum;
            double max = browserNews.VerticalScrollBar.Maximum;

            browserNews.VerticalScrollBar.Value = min + (max - min) * e.NewValue;
            browserNews.UpdateScrollOffsets();
        }

        /// <summary>
        /// Same fraction-to-offset mapping as for the news panel, applied to the login panel.
        /// </summary>
        private void scrollBarLogin_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double min = browserLogin.VerticalScrollBar.Minimum;
            double max = browserLogin.VerticalScrollBar.Maximum;

            browserLogin.VerticalScrollBar.Value = min + (max - min) * e.NewValue;
            browserLogin.UpdateScrollOffsets();
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            JWPF.ApplySkin(this, "DarkSkin");

            var bc = new BrushConverter();
            // Unlike the half-transparent skins above, this background uses a higher alpha. The
            // panels are invalidated so they redraw against it.
            Background = (Brush)bc.ConvertFrom("#cc000000");

            browserLogin.InvalidateVisual();
            browserNews.InvalidateVisual();
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            JWPF.ApplySkin(this, "LightSkin");

            var bc = new BrushConverter();
            // This colour has no alpha part, so the background is opaque.
            Background = (Brush)bc.ConvertFrom("#f0f0f0");
        }

        /// <summary>
        /// Each panel's stylesheet is its fixed default part followed by the dark or light CSS
        /// chosen by the darkTheme option. The panels are invalidated so the new styles are drawn.
        /// </summary>
        public void UpdateTheme()
        {
            base.UpdateTheme();

            if (AppModel.Options.darkTheme)
            {
                browserLogin.BaseStylesheet = StaticConfigModel.defaultPartLogin + StaticConfigModel.browserLoginDarkCSS;
                browserNews.BaseStylesheet = StaticConfigModel.defaultPartNews + StaticConfigModel.browserNewsDarkCSS;
            }
            else
            {
                browserLogin.BaseStylesheet = StaticConfigModel.defaultPartLogin + StaticConfigModel.browserLoginLightCSS;
                browserNews.BaseStylesheet = StaticConfigModel.defaultPartNews + StaticConfigModel.browserNewsLightCSS;
            }

            browserLogin.InvalidateVisual();
            browserNews.InvalidateVisual();
        }

        /// <summary>
        /// Behaves like Window_Closing: the window hides or the application exits, according to the
        /// minimize-on-close option.
        /// </summary>
        private void CloseBox_OnCloseClicked(object sender, EventArgs e)
        {
            if (AppModel.Options.minimizeOnClose)
            {
                InstalatorController.HideMainWindow();
            }
            else
            {
                InstalatorController.ExitApplication();
            }
        }

        private void CloseBox_OnMinimizeClicked(object sender, EventArgs e)
        {
            // Minimize always hides the window, whatever the minimize-on-close option says.
            InstalatorController.HideMainWindow();
        }
    }
}
