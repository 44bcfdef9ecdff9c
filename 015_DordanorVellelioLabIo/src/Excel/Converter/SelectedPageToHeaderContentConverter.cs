/*
 * Selects the localized header text for the bound wizard page index. On pages 2 to 5 it uses the
 * transposed wording when the reference range was selected as rows. The UserSelections property
 * must be assigned before the first conversion, because it is read before the bound value is
 * examined.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;

namespace Dordanor.VellelioLab.Io.Excel.Converter
{
    public class SelectedPageToHeaderContentConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the <see cref="UserSelections"/> object.
        /// </summary>
        public UserSelections UserSelections { get; set; }

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The flag is true only when a reference selection with a selection state exists and
            // that selection is a row selection. With no reference stored yet, the normal wording
            // is used.
            bool isTransposedSelection = UserSelections.ReferenceSelection.Selection?.SelectionState != null &&
                                         UserSelections.ReferenceSelection.Selection.IsRowSelection;

            if (value is int intValue)
            {
                // Index of this converter is based on the indicies of the Wizard Pages
                switch (intValue)
                {
                    // Indices follow the same page order as UserSelections: 0 file, 1 reference, 2
                    // value, 3 data, 4 header, 5 unit.
                    case 0:
                        return Resource.WizardPage_SelectFile_Header;
                    case 1:
                        return Resource.WizardPage_SelectReferenceRange_Header;
                    case 2:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectValueRange_Header_Transposed
                            : Resource.WizardPage_SelectValueRange_Header;
                    case 3:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectDataRange_Header_Transposed
                            : Resource.WizardPage_SelectDataRange_Header;
                    case 4:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectHeaderRange_Header_Transposed
                            : Resource.WizardPage_SelectHeaderRange_Header;
                    case 5:
                        return isTransposedSelection
                            ? Resource.WizardPage_SelectUnitRange_Header_Transposed
                            : Resource.WizardPage_SelectUnitRange_Header;
                }
            }

            // Any index outside 0 to 5, or a value that is not an int, yields null, so no header
            // text is shown.
            return null;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
