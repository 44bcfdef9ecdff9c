/*
 * Checks the shape of a selection: each method is true only for exactly one range that is one row
 * high or one column wide.
 */
using System.Linq;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    public class SelectionUtil
    {
        public static bool IsSingleRow(ISelection range)
        {
            // Count is tested first, so Single is never reached with several ranges, where it
            // would throw.
            return range.SelectionState.SelectedRanges.Count() == 1 &&
                   range.SelectionState.SelectedRanges.Single().RowCount == 1;
        }

        public static bool IsSingleColumn(ISelection range)
        {
            return range.SelectionState.SelectedRanges.Count() == 1 &&
                   range.SelectionState.SelectedRanges.Single().ColumnCount == 1;
        }
    }
}
