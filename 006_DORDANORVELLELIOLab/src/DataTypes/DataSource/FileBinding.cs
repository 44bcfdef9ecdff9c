using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.Net.Utilities.Io;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes.DataSource
{
    /// <summary>
    ///     This class is used to monitor or lock
    ///     documents (files).
    /// </summary>
    public class FileBinding
    {
        #region Keywords

        public const string KeywordElementDocument = "document";
        public const string KeywordElementName = "name";
        public const string KeywordElementHash = "hash";
        #endregion

        #region Lock Members

        private DateTime? _lastWriteTime;

        #endregion

        /// <summary>
        /// The current write time becomes the baseline, so a new binding is not outdated.
        /// </summary>
        public FileBinding(string filename)
        {
            Create(filename);
            _lastWriteTime = Source.LastWriteTime;
        }

        /// <summary>
        ///     Creates a file binding for the given filename fills the file information and hash value
        /// </summary>
        /// <param name="filename">Document filename</param>
        private void Create(string filename)
        {
            Source = new FileInfo(filename);
            Hash = VizPersistentData.Data.GetIdFromFullName(filename);
        }

        /// <summary>
        ///     Reference on file.
        /// </summary>
        public FileInfo Source { get; private set; }

        /// <summary>
        ///     Document hash value. The has was computed by using
        ///     the complete filename incl. version information.
        /// </summary>
        public string Hash { get; private set; }

        /// <summary>
        ///     Indicates wether the file binding subject is outdated (changed) or not.
        /// </summary>
        public bool Outdated
        {
            // Refresh is needed because FileInfo caches its state. Without it, changes on disk
            // would go unnoticed.
            get
            {
                Source.Refresh();
                // A file that has been deleted counts as outdated. After UpdateSource the baseline
                // is null, so the binding reads as outdated until Refresh succeeds.
                return Source.Exists == false || _lastWriteTime != Source.LastWriteTime;
            }
        }

        #region Serialization

        /// <summary>
        ///     Serializes this document.
        /// </summary>
        /// <returns>The XML data.</returns>
        public XElement Serialize(string projectPath)
        {
            lock (this)
            {
                // With a project path, the name is stored relative to the project's folder.
                // Without one, the absolute path is written.
                string documentFullName = projectPath != null ? PathUtil.GetRelativePath(Source.FullName, Path.GetDirectoryName(projectPath), true) : Source.FullName;

                string unescapedDocumentFullName = documentFullName;

                // Encoded spaces are turned back into real spaces, e.g. "a%20b.kdt" becomes "a
                // b.kdt".
                if (documentFullName.Contains("%20")) unescapedDocumentFullName = documentFullName.Replace("%20", " ");

                XElement doc = new XElement(KeywordElementDocument, new XElement(KeywordElementName, unescapedDocumentFullName));

                foreach (XElement element in GetContent())
                {
                    doc.Add(element);
                }

                return doc;
            }
        }

        public XElement Serialize()
        {
            return Serialize(null);
        }

        /// <summary>
        /// Subclasses add elements here. They are appended after the name element, in list order.
        /// </summary>
        protected virtual List<XElement> GetContent()
        {
            return new List<XElement>
            {
                new XElement(KeywordElementHash, Hash)
            };
        }

        /// <summary>
        ///     Deserializes document data.
        /// </summary>
        /// <param name="document">Data to deserialize.</param>
        public virtual void Deserialize(XElement document)
        {
            lock (this)
            {
                // A missing hash element keeps the hash computed from the filename.
                XElement hash = document.Element(KeywordElementHash);
                if (hash != null) Hash = hash.Value;
            }
        }

        #endregion

        #region Public methods

        public void Refresh()
        {
            // A missing file leaves the old baseline in place, so Outdated keeps returning true.
            if (Source.Exists)
            {
                Source.Refresh();
                _lastWriteTime = Source.LastWriteTime;
            }
        }

        public void UpdateSource(string filename)
        {
            // The same full path is ignored, so the baseline write time is kept. A different path
            // recomputes the hash and clears the baseline.
            if (new FileInfo(filename).FullName != Source.FullName)
            {
                Create(filename);
                _lastWriteTime = null;
            }
        }

        #endregion
    }
}
