/*
 * Lazily builds two drag-and-drop cursors from embedded resource bytes and caches them in static
 * fields. The first getter call parses the cursor, and later calls return the same instance.
 */
using System.IO;
using System.Windows.Input;
using DORDANOR.VELLELIO.Lab.Utilities.Properties;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public static class CustomCursors
    {
        public static Cursor DragDropFilterNewCursor
        {
            get
            {
                // The memory stream lives only for the Cursor constructor call, which reads the
                // cursor bytes from it.
                if (dragDropFilterNewCursor == null)
                    using (var mem = new MemoryStream(Resources.DragDropFilterNew))
                        dragDropFilterNewCursor = new Cursor(mem);
                return dragDropFilterNewCursor;
            }
        }

        public static Cursor DragDropFilterExistingCursor
        {
            get
            {
                if (dragDropFilterExistingCursor == null)
                    using (var mem = new MemoryStream(Resources.DragDropFilterExisting))
                        dragDropFilterExistingCursor = new Cursor(mem);
                return dragDropFilterExistingCursor;
            }
        }

        private static Cursor dragDropFilterNewCursor;
        private static Cursor dragDropFilterExistingCursor;
    }

}
