using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Dordanor.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;
using Marshal = System.Runtime.InteropServices.Marshal;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;

namespace DORDANOR.VELLELIO.Lab.Utilities.Excel
{
    /// <summary>
    /// A class to wrap the interop calls to the Excel COM server, especially to keep track 
    /// of all the interop types so that lingering Excel processes can be avoided.
    /// </summary>
    public class ExcelProxy : IDisposable
    {
        #region Construction and Virtual Members

        /// <summary>
        /// The container may be null. In that case nothing is logged.
        /// </summary>
        public ExcelProxy(
            CommonServiceLocator.IServiceLocator unityContainer)
        {
            _logger = unityContainer?.GetInstance<ILogger>();
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Test whether the Registry key for the Excel COM server is available
        /// </summary>
        /// <returns>True, if Excel is available</returns>
        public bool IsExcelAvailable()
        {
            _logger?.TraceEntry(CallerMemberInfo.Create(GetType()), this);

            // Checks only that the ProgID is registered under HKEY_CLASSES_ROOT. It does not start
            // Excel.
            bool result = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Excel.Application") != null;

            _logger?.TraceExit(CallerMemberInfo.Create(GetType()), this, result);

            return result;
        }

        /// <summary>
        /// Creates a range
        /// </summary>
        /// <remarks>The function creates an instance of an Excel range that will be added to internal list of COMObjects relevant for clean-up later.</remarks>
        /// <param name="left">Column number for left coord of range</param>
        /// <param name="top">Row number for top coord of range</param>
        /// <param name="right">Column number for right coord of range</param>
        /// <param name="bottom">Row number for bottom coord of range</param>
        /// <param name="ws">Worksheet in which to create the range</param>
        /// <param name="r">The created range</param>
        public void CreateExcelRange(
            int left,
            int top,
            int right,
            int bottom,
            Excel::Worksheet ws,
            out Excel::Range r)
        {
            _logger?.TraceEntry(CallerMemberInfo.Create(GetType()), this,
                left, top, right, bottom, ws, "Range");

            // The parameters are zero-based and Excel cells are one-based. For example, left 0 and
            // top 0 map to row 1, column 1, which is A1.
            var topLeftCell = ws.Cells[top + 1, left + 1] as Excel::Range;
            var bottomRightCell = ws.Cells[bottom + 1, right + 1] as Excel::Range;

            // The range is tracked here and released in Dispose, so it stays usable until the
            // proxy is disposed.
            r = ws.Range[topLeftCell, bottomRightCell];
            COMObjects.Add(r);

            _logger?.Log(LogLevel.Info, CallerMemberInfo.Create(GetType()), 
                $"Added Excel range object (row/column): {r.Row}/{r.Column}, updated number of {nameof(COMObjects)}: {COMObjects.Count}");

            // The corner cells are needed only to build the range, so their COM references are
            // released at once instead of being tracked.
            if (topLeftCell != null)
                Marshal.ReleaseComObject(topLeftCell);
            if (bottomRightCell != null)
                Marshal.ReleaseComObject(bottomRightCell);

            _logger?.TraceExit(CallerMemberInfo.Create(GetType()), this);
        }
        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Traces references returned from any of the wrapped Excel interop calls.
        /// ONLY if all these references are released properly, will the application manage to close its active instance of Excel.
        /// </summary>
        /// <remarks>Use with "using" -statement or wrap the use of ExcelProxy instance via explicit call to Dispose</remarks>
        public void Dispose()
        {
            _logger?.TraceEntry(CallerMemberInfo.Create(GetType()), this);

            // Each tracked reference is released here. Excel references obtained outside this
            // proxy have to be released by whoever obtained them, or Excel can keep running.
            foreach (var obj in COMObjects)
            {
                Marshal.ReleaseComObject(obj);
            }
            _logger?.TraceExit(CallerMemberInfo.Create(GetType()), this);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Holds every COM reference this proxy hands out. Derived classes can add their own
        /// references to it.
        /// </summary>
        protected List<object> COMObjects = new List<object>();
        private readonly ILogger _logger;

        #endregion
    }
}
