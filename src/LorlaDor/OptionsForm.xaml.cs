using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LorlaDor
{
    /// <summary>
    /// MainWindow shows the same instance again and again, so closing only hides it.
    /// </summary>
    public partial class OptionsForm : Window
    {
        public OptionsForm()
        {
            InitializeComponent();
        }

        void LoadOptions()
        {
            foreach (TextBox box in panel.Children.OfType<TextBox>())
                box.Text = (string)typeof(OptionsModel).GetProperty((string)box.Tag).GetValue(AppModel.Options);

            foreach (CheckBox check in panel.Children.OfType<CheckBox>())
                check.IsChecked = (bool)typeof(OptionsModel).GetProperty((string)check.Tag).GetValue(AppModel.Options);

            textPassword.Password = AppModel.Options.userPassword;
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
                LoadOptions();
        }

        private void Detect_Click(object sender, RoutedEventArgs e)
        {
            AppController.DetectPaths();
            LoadOptions();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            foreach (TextBox box in panel.Children.OfType<TextBox>())
                AppModel.Options.Set((string)box.Tag, box.Text);

            foreach (CheckBox check in panel.Children.OfType<CheckBox>())
                AppModel.Options.Set((string)check.Tag, check.IsChecked == true);

            AppModel.Options.Set("userPassword", textPassword.Password);
            Hide();

            AppModel.mainWindow.RefreshLoginInfo();
            AppModel.mainWindow.UpdateTheme();
            AppModel.mainWindow.CheckForInstalerAndPluginUpdates(triggeredFromUI: true);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
