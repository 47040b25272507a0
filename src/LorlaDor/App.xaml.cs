using System.Windows;

namespace LorlaDor
{
    public partial class App : Application
    {
    }
}
