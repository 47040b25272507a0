using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LorlaDor
{
    public static class JWPF
    {
        public static bool HasArgument(string argument)
        {
            return Environment.GetCommandLineArgs().Contains(argument);
        }

        public static void StartDragWindow(Window window, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                window.DragMove();
        }

        /// <summary>
        /// Replaces the window's skin with the ResourceDictionary of that name (DarkSkin.xaml, LightSkin.xaml).
        /// </summary>
        public static void ApplySkin(Window window, string name)
        {
            window.Resources.MergedDictionaries.Clear();
            window.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/LorlaDor;component/" + name + ".xaml", UriKind.Relative) });
        }
    }
}
