using System.Windows;
using System.Windows.Media;

namespace LorlaDor
{
    /// <summary>
    /// A window that follows the dark or light theme of the options.
    /// </summary>
    public class JWindow : Window
    {
        public void UpdateTheme()
        {
            JWPF.ApplySkin(this, AppModel.Options.darkTheme ? "DarkSkin" : "LightSkin");

            var bc = new BrushConverter();
            Background = (Brush)bc.ConvertFrom(AppModel.Options.darkTheme ? "#cc000000" : "#f0f0f0");
        }
    }
}
