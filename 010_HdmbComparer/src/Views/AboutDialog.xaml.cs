/*
 * Code-behind for the about dialog: it uses the injected view model as data context and closes the
 * AboutWindow element when the close button is clicked.
 */
using HdmbComparer.ViewModels;
using System.Windows;

namespace HdmbComparer.Views
{
    public partial class AboutDialog
    {
        public AboutDialog(IAboutDialogViewModel viewModel)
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
