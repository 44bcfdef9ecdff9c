/*
 * Compares two documents by passing their root groups to an injected comparer. On a mismatch it
 * raises CompareFailed with the first document as sender, then returns false.
 */
using System.Collections;

namespace Dordanor.Io.NeutralFile.Comparer {
    public class DocumentComparer {
        protected IEqualityComparer ItemComparer;

        public DocumentComparer(IEqualityComparer itemComparer) {
            ItemComparer = itemComparer;
        }

        public event Document.CancelEventHandler CompareFailed;

        /// <summary>
        /// Vergleicht zwei IDocument's 
        /// </summary>
        /// <param name="x">zu vergleichendes IDocument</param>
        /// <param name="y">zu vergleichendes IDocument</param>
        /// <returns>True if the given IDocument's are equal</returns>
        public bool Equals(Document x, Document y) {

            IObjectGroup one = x?.Root;
            IObjectGroup two = y?.Root;

            if (this.ItemComparer.Equals(one, two)) {
                return true;
            }

            // With no subscribers, a mismatch returns false at once.
            if (this.CompareFailed == null) {
                return false;
            }

            // The event args carry the first root and false, and false is returned whatever the
            // handler does.
            var eventArgs = new Document.CancelEventArgs(one, false);
            this.CompareFailed(x, eventArgs);

            return false;
        }
    }
}
