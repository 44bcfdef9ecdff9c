using System.Windows;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
