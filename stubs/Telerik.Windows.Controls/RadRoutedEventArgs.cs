// Stand-in for Telerik.Windows.RadRoutedEventArgs: the base of the Telerik controls' event data,
// here WPF's RoutedEventArgs.
using System.Windows;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
    }
}
