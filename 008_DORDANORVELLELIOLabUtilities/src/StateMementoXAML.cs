/*
 * Snapshots an object as a XAML string with XamlWriter at construction and parses a fresh copy
 * back each time GetRestoredObject is called. The base class's Restore passes this memento to the
 * target's RestoreFrom.
 */
using System.Windows.Markup;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class StateMementoXAML<T> : MementoIUndoable {
        readonly string _savedState;
        public StateMementoXAML(T savedObject) {
            _savedState = XamlWriter.Save(savedObject);
        }
        public T GetRestoredObject() {
            return (T) XamlReader.Parse(_savedState);
        }
    }
}
