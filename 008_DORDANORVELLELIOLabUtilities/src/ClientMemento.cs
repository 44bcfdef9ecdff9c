/*
 * Wraps an inner memento together with the undoable object it belongs to, so that restoring sends
 * the inner memento to that object's RestoreFrom. A care taker, when present, may supply another
 * receiver for the stored client; otherwise the stored client is used. A successful restore
 * returns a new wrapper around the memento that comes back, so undo and redo can alternate.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class ClientMemento : IMemento<IUndoable> {

        private IUndoable _client;
        private IMemento<IUndoable> _clientMemento;
        private IUndoRedoCareTaker _careTaker;

        public ClientMemento(IUndoRedoCareTaker careTaker, IUndoable client, IMemento<IUndoable> memento) {
            _careTaker = careTaker;
            _client = client;
            _clientMemento = memento;
        }
        public ClientMemento(IUndoable client, IMemento<IUndoable> memento) {
            _careTaker = null;
            _client = client;
            _clientMemento = memento;
        }
        #region IMemento<IUndoable> Members

        /// <summary>
        /// The target argument is not used; the receiver is found as described above. Returns null
        /// when RestoreFrom returns null, so no redo step is produced.
        /// </summary>
        public IMemento<IUndoable> Restore(IUndoable target) {
            IUndoable reciever = null;
            if (_careTaker != null) {
                reciever = _careTaker.GetReciever(_client);
            }
            if (reciever == null) {
                reciever = _client;
            }
            IMemento<IUndoable> restoredMemento = reciever.RestoreFrom(_clientMemento);
            if (restoredMemento != null) {
                return new ClientMemento(_careTaker, reciever, restoredMemento);
            }
            return null;
        }

        #endregion
        public override string ToString() {
            return "" + _clientMemento?.ToString();
        }
    }
}
