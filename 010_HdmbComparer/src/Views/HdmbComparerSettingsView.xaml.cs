/*
 * Code-behind for the comparer settings window. It tracks whether the user has committed any cell
 * edit in the settings grid that actually changed a value. When the window is closing with such
 * pending changes, it asks a translated yes/no question through IMessageBoxService. Answering No
 * cancels the close. Otherwise the flag is cleared and the view model's
 * LoadEmbeddedComparerSettingsCommand runs. Clicking apply or restore defaults clears the flag
 * without asking.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using HdmbComparer.UIServices;
using HdmbComparer.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Dordanor.Translation;

namespace HdmbComparer.Views
{
    public partial class HdmbComparerSettingsView
    {
        /// <summary>
        /// Resource keys used to translate the caption and text of the closing prompt.
        /// </summary>
        private const string PendingChangesCaptionKey = "PendingChangesCaption";
        private const string PendingChangesTextKey = "PendingChangesText";

        private readonly ILocalizedResourceProvider _resourceProvider;
        private readonly IMessageBoxService _messageBoxService;

        private bool _pendingChanges;
        private readonly IComparerSettingsViewModel _comparerSettingsViewModel;


        public HdmbComparerSettingsView(IComparerSettingsViewModel comparerSettingsViewModel,
            ILocalizedResourceProvider resourceProvider, IMessageBoxService messageBoxService)
        {
            _comparerSettingsViewModel = comparerSettingsViewModel;
            _resourceProvider = resourceProvider;
            _messageBoxService = messageBoxService;
            InitializeComponent();
            DataContext = comparerSettingsViewModel;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            SettingsWindow.Close();
        }

        private void SettingsTable_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            if (!IsValueEqual(e))
            {
                // The flag is only ever set here. It is cleared either on closing or by
                // ApplyOrRestoreDefaults_OnClick.
                _pendingChanges = true;
            }
        }

        private bool IsValueEqual(GridViewCellEditEndedEventArgs e)
        {
            // An edit that was not committed, for example a cancelled one, counts as unchanged.
            if (e.EditAction != GridViewEditAction.Commit)
            {
                return true;
            }

            // In the Threshold column, clearing a cell whose old value was zero counts as
            // unchanged; for example, old 0 and new "" returns true. This branch casts OldData to
            // double.
            if (e.Cell.Column.UniqueName == "Threshold" && Math.Abs((double)e.OldData) <= 0 &&
                e.NewData.ToString() == string.Empty)
            {
                return true;
            }

            // Any other cell counts as unchanged exactly when the old and new values format to the
            // same string under the current UI culture.
            return Convert.ToString(e.OldData, Thread.CurrentThread.CurrentUICulture) ==
                   Convert.ToString(e.NewData, Thread.CurrentThread.CurrentUICulture);
        }


        private void HdmbComparerSettingsView_OnClosing(object sender, CancelEventArgs e)
        {
            if (CheckForPendingChangesAndAskUserToProceed() == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                _pendingChanges = false;
                // Runs on every close that is not cancelled, including closes with nothing
                // pending.
                _comparerSettingsViewModel.LoadEmbeddedComparerSettingsCommand.Execute(null);
            }
        }

        private MessageBoxResult CheckForPendingChangesAndAskUserToProceed()
        {
            // Defaults to Yes, so the window closes without a prompt when no changes are pending.
            var userChoice = MessageBoxResult.Yes;

            if (_pendingChanges)
            {
                userChoice =
                    _messageBoxService.Show(this, _resourceProvider.GetTranslation(PendingChangesTextKey),
                        _resourceProvider.GetTranslation(PendingChangesCaptionKey), MessageBoxButton.YesNo,
                        MessageBoxImage.Question);
            }

            return userChoice;
        }

        private void ApplyOrRestoreDefaults_OnClick(object sender, RoutedEventArgs e)
        {
            _pendingChanges = false;
        }
    }
}
