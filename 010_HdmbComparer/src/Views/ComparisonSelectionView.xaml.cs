/*
 * Selection form whose watermark text boxes accept dropped files and whose validation rules show
 * localized error text. After InitializeComponent builds the form, the code looks at each
 * RadWatermarkTextBox inside SelectionGrid that has a binding on CurrentText. Each
 * LocalizableValidationRule on that binding gets its error text from the resource provider, and
 * this happens before the DataContext is set. Dropping files onto a box puts the first dropped
 * path into its text.
 */
using HdmbComparer.Validation;
using HdmbComparer.ViewModels;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Dordanor.Translation;
using Telerik.Windows.Controls;

namespace HdmbComparer.Views
{
    public partial class ComparisonSelectionView
    {
        public ComparisonSelectionView(IComparisonSelectionViewModel comparisonSelectionViewModel, ILocalizedResourceProvider resourceProvider)
        {
            InitializeComponent();
            SetResourceProviderToValidationRules(resourceProvider, SelectionGrid.ChildrenOfType<RadWatermarkTextBox>());
            DataContext = comparisonSelectionViewModel;
        }

        private static void SetResourceProviderToValidationRules(ILocalizedResourceProvider resourceProvider, IEnumerable<RadWatermarkTextBox> textBoxes)
        {            
            foreach (RadWatermarkTextBox textBox in textBoxes)
            {
                var binding = BindingOperations.GetBinding(textBox, RadWatermarkTextBox.CurrentTextProperty);
                // Boxes with no binding on CurrentText have no rules to set up and are skipped.
                if(binding == null)
                {
                    continue;
                }

                foreach (var rule in binding.ValidationRules)
                {
                    if (rule is LocalizableValidationRule validationRule)
                    {
                        validationRule.InitializeErrorText(resourceProvider);
                    }
                }
            }
        }

        private void FileNameTextBox_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // Any effect is allowed and the event is marked handled, which stops further routing
            // of the event to the box's own drag handling.
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        private void FileNameTextBox_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        private void FileNameTextBox_PreviewDrop(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(DataFormats.FileDrop);
            if (sender is RadWatermarkTextBox item)
            {
                item.Focus();
                // GetData returns null when the drop holds no file list, which leaves the text
                // empty. When several files are dropped, only the first path is used.
                item.CurrentText = ((string[])data)?[0] ?? "";
                e.Handled = true;
            }
        }
    }
}
