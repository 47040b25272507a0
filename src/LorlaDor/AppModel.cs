using System.Reflection;
using System.Windows;
using System.Windows.Forms;

namespace LorlaDor
{
    public static class AppModel
    {
        public static StateModel State = new StateModel();
        public static OptionsModel Options = new OptionsModel();
        public static StaticConfigModel StaticConfig = new StaticConfigModel();
        public static MainWindow mainWindow;

        /// <summary>
        /// Puts the tray icon up: a click shows the main window again, its menu's Exit ends the program.
        /// </summary>
        public static void OnAppStart()
        {
            mainWindow.notifyIcon = new NotifyIcon
            {
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location),
                Text = StaticConfig.NotifyIconTooltip,
                Visible = true,
                ContextMenu = new ContextMenu(new[] { new MenuItem("Exit", (s, e) => InstalatorController.ExitApplication()) }),
            };

            mainWindow.notifyIcon.Click += (s, e) =>
            {
                mainWindow.Show();
                mainWindow.ShowInTaskbar = true;
                mainWindow.WindowState = WindowState.Normal;
                mainWindow.Activate();
            };
        }
    }
}
