/*
 * Shows an about window whose bindings read from the view model passed in by the Unity container;
 * its close button closes the window through the AboutWindow element.
 */
using System.Windows;
using System.Windows.Controls;

using FmuGenerator.ViewModels;

using Unity;

namespace FmuGenerator
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : Window
    {  
        [InjectionConstructor]
        public AboutDialog(AboutFmuGeneratorViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            AboutWindow.Close();
        }
    }
}
