using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Dordanor.VellelioLab.Io;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Most recently used files come first; adding a present entry moves it to the top and the list
    /// never grows past MaxCount.
    /// </summary>
    public sealed class LastUsedFileBindingList : ObservableCollection<VizFileBindingMenuItem>, IXmlSerializable
    {
        private readonly FileBindingFactory _fileBindingFactory;
        /// <summary>
        /// The default holds five entries.
        /// </summary>
        private int _maxCount = 5;

        public LastUsedFileBindingList()
        {
            _fileBindingFactory = new FileBindingFactory(UnityContainerCreator.CreateFileFormatRelationships());
            CollectionChanged += LastUsedFileList_CollectionChanged;
        }

        /// <summary>
        /// Each item gets a command bound to this list when added and loses it when removed, so
        /// removed menu entries can no longer raise Load.
        /// </summary>
        private void LastUsedFileList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VizFileBindingMenuItem item in e.NewItems)
                {
                    item.Command = new OpenFileCommand(this, item);
                }
            }

            if (e.OldItems != null)
            {
                foreach (VizFileBindingMenuItem Item in e.OldItems)
                {
                    Item.Command = null;
                }
            }
        }

        public int MaxCount
        {
            get => _maxCount;
            // The limit only changes to a value above the current count and at most 20; other
            // values are silently ignored.
            set
            {
                //it makes no sence to increase the max count if the count is already to big
                if (value > Count && value <= 20)
                {
                    _maxCount = value;
                }
            }
        }


        public void Add(FileBinding fileBinding)
        {
            if (fileBinding == null) return;

            var newItem = new VizFileBindingMenuItem(fileBinding, null);

            // Contains and Remove rely on the menu item's equality, since a new item is built for
            // the lookup.
            if (Contains(newItem))
            {
                Remove(newItem);
            }
            else if (Count == MaxCount)
            {
                // At full size the oldest, last, entry is dropped before the new one goes in
                // front.
                RemoveAt(Count - 1);
            }

            Insert(0, newItem);
        }

        public void Remove(FileBinding fileBinding)
        {
            if (fileBinding == null) return;

            var tmpItem = new VizFileBindingMenuItem(fileBinding, null);
            if (Contains(tmpItem))
            {
                Remove(tmpItem);
            }
        }

        /// <summary>
        ///     Returns an XML Schema Definition Language-schema (XSD) description
        ///     of the xml representation of the vizualization data.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        ///     Deserializes the Xml stream en populates this instance with the pathnames
        ///     found in it.
        /// </summary>
        /// <param name="reader">A reader stream.</param>
        public void ReadXml(XmlReader reader)
        {
            // Items are rebuilt through Add, so their order is restored only because WriteXml
            // writes them oldest first.
            reader.MoveToAttribute("elements");
            reader.MoveToContent();
            var doc = XElement.Load(reader);

            if (!doc.HasElements) return;

            foreach (XElement documentNode in doc.Elements("document"))
            {
                string name = documentNode.Element("name")?.Value;
                if (!string.IsNullOrEmpty(name))
                {
                    // A name the factory cannot turn into a binding yields null, which Add then
                    // ignores.
                    FileBinding fileBinding = _fileBindingFactory?.Create(name);
                    fileBinding?.Deserialize(documentNode);
                    Add(fileBinding);
                }
            }
        }

        /// <summary>
        ///     Serializes this instance to xml using the given stream.
        /// </summary>
        /// <param name="writer">A writer stream.</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("elements", Count.ToString());
            // Writes from the oldest to the newest so that reading back with Add, which inserts at
            // the front, rebuilds the same order.
            for (int i = Count - 1; i >= 0; i--)
            {
                this[i].FileBinding.Serialize().WriteTo(writer);
            }

        }

        /// <summary>
        ///     Triggers the controller or entities that uses this class to open the provided
        ///     file binding.
        /// </summary>
        /// <param name="fileBinding"></param>
        public delegate void LoadFileBindingEventHandler(FileBinding fileBinding);

        public event LoadFileBindingEventHandler Load;

        #region OpenFileCommand

        public class OpenFileCommand : ICommand
        {
            private readonly LastUsedFileBindingList _actor;
            private readonly VizFileBindingMenuItem _item;
            private bool _enabled = true;

            public OpenFileCommand(LastUsedFileBindingList actor, VizFileBindingMenuItem item)
            {
                _actor = actor;
                _item = item;
            }

            /// <summary>
            /// Enablement never changes, so handlers are not stored.
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public virtual void Execute(object parameter)
            {
                // Raises Load; a click does nothing when no handler is attached.
                _actor?.Load?.Invoke(_item.FileBinding);
            }

            public virtual bool CanExecute(object parameter)
            {
                return _enabled;
            }
        }

        #endregion
    }
}
