/*
 * Supplies the localized description text for the bound wizard page index. Pages 2 to 5 have
 * transposed variants that are used once the reference range is a row selection. UserSelections
 * has to be set before any conversion, since its ReferenceSelection is read on every call.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;

namespace Dordanor.VellelioLab.Io.Excel.Converter
{
    public class SelectedPageToHeaderDescriptionConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the <see cref="UserSelections"/> object.
        /// </summary>
        public UserSelections UserSelections { get; set; }

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: a reference stored as a row selection makes page 3 show the transposed data
            // range description, while a column selection or no stored reference keeps the normal
            // one.
            bool isTransposedSelection = UserSelections.ReferenceSelection.Selection?.SelectionState != null &&
                                         UserSelections.ReferenceSelection.Selection.IsRowSelection;

            if (value is int intValue)
            {
                // Index of this converter is based on the indicies of the Wizard Pages
                switch (intValue)
                {
                    case 0:
                        return Resource.WizardPage_SelectFile_Description;
                    // Pages 0 and 1 have no transposed variant, so the flag only affects the pages
                    // after the reference range.
                    case 1:
                        return Resource.WizardPage_SelectReferenceRange_Description;
                    case 2:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectValueRange_Description_Transposed
                            : Resource.WizardPage_SelectValueRange_Description;
                    case 3:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectDataRange_Description_Transposed
                            : Resource.WizardPage_SelectDataRange_Description;
                    case 4:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectHeaderRange_Description_Transposed
                            : Resource.WizardPage_SelectHeaderRange_Description;
                    case 5:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectUnitRange_Description_Transposed
                            : Resource.WizardPage_SelectUnitRange_Description;
                }
            }

            // Values that are not ints and indices outside 0 to 5 return null.
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack is unsupported, so bindings must be one-way.
            throw new NotSupportedException();
        }
    }
}
