// Stand-in for the maker's Common.UI controls: plain WPF bases, so that the XAML that names them
// compiles. The maker's styling and behaviour are not rebuilt.
using System.Windows;
using System.Windows.Controls;

namespace Common.UI.Controls
{
    public class AdvancedWindow : Window
    {
    }

    public class MetroButton : Button
    {
    }
}
