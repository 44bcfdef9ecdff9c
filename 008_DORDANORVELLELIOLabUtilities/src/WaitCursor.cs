/*
 * Shows the wait cursor across the application from construction until Dispose, then restores
 * whatever override was in place before. Nested uses unwind correctly when disposed in reverse
 * order, as using blocks do.
 */
using System;
using System.Windows.Input;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class WaitCursor : IDisposable {
        private Cursor _previous;
        public WaitCursor() {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose() {
            Mouse.OverrideCursor = _previous;
        }

        #endregion
    }
}
