/*
 * Reads the dragged selection stored under the "VizTypeBase" data format. From it, it derives the
 * numeric data series to drop, whether the selection is a filter, and whether Ctrl asks for a drop
 * onto a new target. The overloads chain: the one with out parameters sets the two flags, then
 * delegates to the single-argument overload for the series.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class DragAndDropHelper
    {
        /// <summary>
        /// Returns null when the payload has no selection or no numeric series. Otherwise it
        /// returns a lazily filtered sequence of series that each hold at least one valid value.
        /// </summary>
        public static IEnumerable<INumericDataSeries> GetDataSeriesFromDragDropEventArgs(DragEventArgs args)
        {
            // only return DataSeries objects
            return NumericalUtility.GetValidNumericDataSeries(GetVizTypeSelection(args));
        }

        public static IEnumerable<INumericDataSeries> GetDataSeriesFromDragDropEventArgs(DragEventArgs args, out bool isToFilter, out bool dropOntoNew)
        {
            // Either Control key counts. The key state is read from the keyboard at call time, not
            // from the event args.
            dropOntoNew = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            isToFilter = IsSelectionToFilter(args);

            return GetDataSeriesFromDragDropEventArgs(args);
        }

        public static bool IsSelectionToFilter(DragEventArgs args)
        {
            if (args.Data.GetDataPresent("VizTypeBase"))
            {
                var selection = args.Data.GetData("VizTypeBase") as VizTypeSelection;
                if (selection != null)
                    return selection.IsToFilter;
            }
            // A missing format and a payload of another type both count as not a filter.
            return false;
        }

        public static VizTypeSelection GetVizTypeSelection(DragEventArgs args)
        {
            if (args.Data.GetDataPresent("VizTypeBase"))
            {
                var selection = args.Data.GetData("VizTypeBase") as VizTypeSelection;
                if (selection != null)
                    return selection;
            }
            return null;
        }
    }
}
