/*
 * Backs the main window: the constructor receives the view model and the async error reporter,
 * gives the localization provider to validation rules on the bound watermark text boxes, then sets
 * the DataContext and makes the window the parent for error pop-ups. Drag-and-drop handlers let a
 * text box take a dropped file path. Closing the window disposes the reporter and the view model
 * before shutting the application down.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

using FmuGenerator.Util;
using FmuGenerator.Validation;
using FmuGenerator.ViewModels;

using Telerik.Windows.Controls;

using Unity;

using DataFormats = System.Windows.DataFormats;

namespace FmuGenerator
{
    /// <summary>
    ///     Interaction logic for FmuGeneratorWindow.xaml
    /// </summary>
    public partial class FmuGeneratorWindow
    {
        private readonly AsyncOperationErrorReporter _errorReporter;
        private readonly FmuGeneratorViewModel _fmuGeneratorViewModel;

        [InjectionConstructor]
        public FmuGeneratorWindow(FmuGeneratorViewModel viewModel, AsyncOperationErrorReporter errorReporter)
        {
            _fmuGeneratorViewModel = viewModel;
            _errorReporter = errorReporter;

            InitializeComponent();

            // Runs after InitializeComponent, because the text boxes and their bindings exist only
            // once the XAML has been loaded.
            SetResourceProviderToValidationRules(viewModel.ResourceProvider, MainGrid.ChildrenOfType<RadWatermarkTextBox>());
            DataContext = viewModel;

            // Give the async error reporter a reference to this window after it has been created so the window
            // can act as parent for error message pop ups
            errorReporter.Parent = this;
        }

        /// <summary>
        /// For each text box, reads the binding on CurrentText and gives the resource provider to
        /// each LocalizableValidationRule on it, so the rule can build its error text.
        /// </summary>
        private static void SetResourceProviderToValidationRules(Dordanor.Translation.ILocalizedResourceProvider resourceProvider, IEnumerable<RadWatermarkTextBox> textBoxes)
        {
            foreach (var radWatermarkTextBox in textBoxes)
            {
                var binding = BindingOperations.GetBinding(radWatermarkTextBox, RadWatermarkTextBox.CurrentTextProperty);
                if (binding == null)
                {
                    continue;
                }

                foreach (var validationRule in binding.ValidationRules)
                {
                    if (validationRule is LocalizableValidationRule rule)
                    {
                        rule.InitializeErrorText(resourceProvider);
                    }
                }
            }
        }

        private void OnExitButtonClick(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Marking the preview event handled keeps the text box's own drag handling from running,
        /// so the drop below is accepted.
        /// </summary>
        private void TextBox_OnPreviewDragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        private void TextBox_OnPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        private void TextBox_OnPreviewDrop(object sender, DragEventArgs e)
        {
            var file = e.Data.GetData(DataFormats.FileDrop);
            var textBox = sender as RadWatermarkTextBox;

            if (textBox != null)
            {
                // Assign focus, so that the newly assigned text can only be changed through this drag-and-drop event
                // (and not by keyboard input) 
                textBox.Focus();
                // The drop data is cast to a string array and only its first path is kept; when
                // there is no file list the text becomes empty. Dropping "a.txt" and "b.txt"
                // together sets "a.txt".
                textBox.CurrentText = ((string[])file)?[0] ?? "";

                e.Handled = true;
            }
        }

        private void FmuGeneratorWindow_OnClosed(object sender, EventArgs e)
        {
            // The reporter and the view model are released before shutdown.
            _errorReporter.Dispose();
            _fmuGeneratorViewModel.Dispose();
            Application.Current.Shutdown();
        }
    }
}
