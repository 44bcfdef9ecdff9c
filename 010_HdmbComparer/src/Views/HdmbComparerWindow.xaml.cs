using System;
using System.Windows;
using HdmbComparer.Util;
using HdmbComparer.ViewModels;

namespace HdmbComparer.Views
{
    public partial class HdmbComparerWindow : IDisposable
    {
        /// <summary>
        /// Disposed when the application shuts down through this window.
        /// </summary>
        private readonly AsyncOperationErrorReporter _errorReporter;

        public HdmbComparerWindow(IHdmbComparerViewModel hdmbComparerViewModel, DataView dataView,
            AsyncOperationErrorReporter errorReporter, ComparisonSelectionView comparisonSelectionView)
        {
            InitializeComponent();
            _errorReporter = errorReporter;

            DataContext = hdmbComparerViewModel;

            DataView.Content = dataView;
            ComparisonSelectionView.Content = comparisonSelectionView;
        }

        /// <summary>
        /// Closing the main window by any means shuts down the whole application.
        /// </summary>
        private void MainWindow_OnClosed_OnClosed(object sender, System.EventArgs e)
        {
            CloseApplication();
        }
        
        private void OnExitButtonClick(object sender, RoutedEventArgs e)
        {
            CloseApplication();
        }
        
        /// <summary>
        /// The error reporter is disposed before Shutdown so it is released while the application
        /// is still running.
        /// </summary>
        private void CloseApplication()
        {
            Dispose();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Can run twice when Exit is clicked, since Shutdown closes the window and Closed calls
        /// this again.
        /// </summary>
        public void Dispose()
        {
            _errorReporter.Dispose();
        }

        private void DropDownContentButton_OnClick(object sender, RoutedEventArgs e)
        {
            // A button inside the drop-down takes focus when clicked, but the drop-down does not
            // close by itself, so it is closed here instead of staying open over what the button
            // opens.
            SettingsButton.IsOpen = false;
        }
    }
}
