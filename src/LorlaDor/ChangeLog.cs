using System.Windows;
using System.Windows.Controls;
using JWebProtocols;

namespace LorlaDor
{
    /// <summary>
    /// The changelog, fetched from the vendor's server each time it is opened.
    /// </summary>
    public class ChangeLog : Window
    {
        public ChangeLog()
        {
            Title = "Changelog";
            Width = 600;
            Height = 450;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var page = JHttp.GetPage(AppModel.StaticConfig.CHANGELOG_URL);
            Content = new TextBox
            {
                Text = page.Success ? page.Value1 : "The changelog could not be loaded.",
                IsReadOnly = true,
                TextWrapping = TextWrapping.Wrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            };
        }
    }
}
