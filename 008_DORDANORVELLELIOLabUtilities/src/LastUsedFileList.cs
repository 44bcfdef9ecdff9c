using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Same most recently used behaviour as LastUsedFileBindingList, keyed by the pathname text.
    /// </summary>
    public class LastUsedFileList : ObservableCollection<VizMenuItem<ICommand>>, IXmlSerializable
    {
        public delegate void LoadEventHandler(string pathname);

        public event LoadEventHandler Load;

        private int _maxCount = 5;

        public LastUsedFileList()
        {
            CollectionChanged += LastUsedFileList_CollectionChanged;
        }

        private void LastUsedFileList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VizMenuItem<ICommand> item in e.NewItems)
                {
                    item.Command = new OpenFileCommand(this, item);
                }
            }

            if (e.OldItems != null)
            {
                foreach (VizMenuItem<ICommand> Item in e.OldItems)
                {
                    Item.Command = null;
                }
            }
        }

        public int MaxCount
        {
            get => _maxCount;
            set
            {
                //it makes no sence to increase the max count if the count is already to big
                if (value > Count && value <= 20)
                {
                    _maxCount = value;
                }
            }
        }


        /// <summary>
        /// Null or empty pathnames are ignored, so they never reach the menu.
        /// </summary>
        public void Add(string pathname)
        {
            if (string.IsNullOrEmpty(pathname)) return;

            var newItem = new VizFileNameMenuItem(pathname, null);

            if (Contains(newItem))
            {
                Remove(newItem);
            }
            else if (Count == MaxCount)
            {
                RemoveAt(Count - 1);
            }

            Insert(0, newItem);
        }

        public void Remove(string pathname)
        {
            if (string.IsNullOrEmpty(pathname)) return;

            var tmpItem = new VizFileNameMenuItem(pathname, null);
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
            //The reader is on the wrapping element; read the file count from its attribute
            //first, and consume the closing tag after the names (an empty element has none).
            var isEmpty = reader.IsEmptyElement;
            reader.MoveToAttribute("elements");
            var count = reader.ReadContentAsInt();
            reader.ReadStartElement();
            for (int i = 0; i < count; i++)
            {
                var str = reader.ReadElementString("element");
                Add(str);
            }
            if (!isEmpty)
                reader.ReadEndElement();
        }

        /// <summary>
        ///     Serializes this instance to xml using the given stream.
        /// </summary>
        /// <param name="writer">A writer stream.</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("elements", Count.ToString());
            // Oldest first, for the same reason as in ReadXml: Add puts each read entry in front.
            for (int i = Count - 1; i >= 0; i--)
            {
                writer.WriteElementString("element", this[i].Text);
            }
        }

        #region OpenFileCommand

        public class OpenFileCommand : ICommand
        {
            private LastUsedFileList _actor;
            private VizMenuItem<ICommand> _item;
            private bool _enabled = true;

            public OpenFileCommand(LastUsedFileList actor, VizMenuItem<ICommand> item)
            {
                _actor = actor;
                _item = item;
            }

            public event EventHandler CanExecuteChanged;

            public virtual void Execute(object parameter)
            {
                // The menu item text is the pathname; a click does nothing when no handler is
                // attached.
                _actor?.Load?.Invoke(_item.Text);
            }

            public virtual bool CanExecute(object parameter)
            {
                return _enabled;
            }
        }

        #endregion
    }
}
