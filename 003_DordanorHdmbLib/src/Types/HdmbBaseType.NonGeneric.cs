/*
 * Holds the non-generic state shared by all types: an ID, a modified flag, a tag list,
 * translations with a default text, an output position, and injected Unity and logging
 * dependencies. The XML write and read helpers here are called by derived types from their
 * WriteTypeInfo and ReadTypeInfo overrides. The format version is recorded per class through
 * HdmbDocument on write. On read, the version comes from the same registry or, failing that, from
 * the element's "ver" attribute. Translations can also be filled from a multilingual dictionary,
 * keyed either by the type's own ID or, for components, by a fixed key. Once TypeLocked is set, it
 * cannot be cleared, and tags cannot be registered or removed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Properties;
using Dordanor.Translation;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    public abstract class HdmbBaseType : IHdmbBaseType, ICloneable
    {
        public const string KeywordElementTags = "Tags";
        public const string KeywordElementTag = "Tag";
        public const string KeywordAttributeTag = "Value";
        public const string KeywordAttributeVersion = "ver";

        public const string KeywordElementTranslation = "Translation";
        public const string KeywordAttributeLocal = "local";

        protected string id;

        /// <summary>
        /// Maps a culture name such as "de-DE" to translated text. The map stays null until
        /// translations are copied, read or assigned.
        /// </summary>
        private IDictionary< string, string > Translations { get; set; }

        /// <summary>
        /// New instances start as modified so that their type info gets written; the copy
        /// constructors clear the flag.
        /// </summary>
        protected bool modified = true;
        private List< string > _tags;
        private bool _typeLocked;

        protected HdmbBaseType()
        {
        }

        /// <summary>
        /// A null or empty ID is rejected, so every instance built through this constructor has a
        /// usable key.
        /// </summary>
        internal HdmbBaseType(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new HdmbException(Resources.EmptyIDNotAllowed);
            }

            this.id = id;
        }

        internal HdmbBaseType(XmlElement element)
        {
        }

        protected HdmbBaseType(HdmbBaseType type)
        {
            if (type.ID != null)
            {
                this.id = type.ID;
            }

            if (type._tags != null)
            {
                // Tags are copied through RegisterTag. The new instance is not yet locked, so this
                // cannot hit the lock check.
                foreach (var tag in type._tags)
                {
                    this.RegisterTag(tag);
                }
            }

            if (type.Translations != null)
            {
                // The copied translations are looked up ignoring case, for example "EN-us" finds
                // the "en-US" entry.
                this.Translations = new Dictionary< string, string >(type.Translations, StringComparer.InvariantCultureIgnoreCase);
            }

            this.DefaultTranslation = type.DefaultTranslation;

            this.modified = false;
            this.OutputPosition = type.OutputPosition;
        }

        protected HdmbBaseType(HdmbBaseType type, string id)
        {
            this.id = id;
            this.modified = false;

            if (type._tags != null)
            {
                foreach (var tag in type._tags)
                {
                    this.RegisterTag(tag);
                }
            }

            if (type.Translations != null)
            {
                this.Translations = new Dictionary< string, string >(type.Translations, StringComparer.InvariantCultureIgnoreCase);
            }

            this.DefaultTranslation = type.DefaultTranslation;
            this.OutputPosition = type.OutputPosition;
        }

        private IUnityContainer _unityContainer;

        [Dependency]
        public IUnityContainer UnityContainer
        {
            get => this._unityContainer;
            set
            {
                this._unityContainer = value;
                this.BuildUpDependencies();
            }
        }

        protected virtual void BuildUpDependencies()
        {
        }

        [Dependency]
        public ILogger Logger { get; set; }

        public string ID => this.id;

        public bool Modified { get => this.modified; set => this.modified = value; }

        public string DefaultTranslation { get; set; }

        /// <summary>
        /// Locking only goes one way: setting false while locked throws, while setting true again
        /// is allowed.
        /// </summary>
        protected bool TypeLocked
        {
            get => this._typeLocked;
            set
            {
                if (this.TypeLocked && !value)
                {
                    throw new HdmbException(Resources.ErrorTypeIsLocked);
                }

                this._typeLocked = value;
            }
        }

        public string OutputPosition { get; set; }

        public abstract int Size { get; }

        public abstract string ValueKeyword { get; }

        protected void WriteTypeInfoFormatVersion(XmlWriter writer, int versionNum)
        {
            // Nothing is written to the XML here; the class and its version are only registered
            // with HdmbDocument.
            HdmbDocument.RegisterUsedClass(this.GetType(), versionNum);
        }

        protected int ReadTypeInfoFormatVersion(XmlElement xmlElement)
        {
            // A nonzero version registered for this class wins. Only when it is 0 is the element's
            // "ver" attribute read, and a missing attribute keeps the version at 0.
            var version = HdmbDocument.GetLoadedClassVersion(this.GetType());
            if (version == 0)
            {
                var att = xmlElement.GetAttribute(KeywordAttributeVersion);

                if (att != string.Empty)
                {
                    // A non-numeric "ver" attribute makes int.Parse throw a FormatException.
                    version = int.Parse(att);
                }
            }

            return version;
        }

        internal void WriteTypeInfoTags(XmlWriter writer)
        {
            // A type that never had a tag writes no Tags element at all.
            if (this._tags != null)
            {
                writer.WriteStartElement(KeywordElementTags);
                foreach (var tag in this._tags)
                {
                    writer.WriteStartElement(KeywordElementTag);
                    writer.WriteAttributeString(KeywordAttributeTag, tag);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        internal void ReadTypeInfoTags(XmlElement element)
        {
            var tagsNodes = element.ChildNodes;

            if (tagsNodes.Count > 0)
            {
                foreach (var child in tagsNodes)
                {
                    // Every child node is cast to XmlElement, so the element must contain only
                    // element children; a text or comment node makes the cast throw.
                    if (((XmlElement)child).Name == KeywordElementTags)
                    {
                        foreach (var tag in ((XmlElement)child).ChildNodes)
                        {
                            if (((XmlElement)tag).Name == KeywordElementTag)
                            {
                                var att = ((XmlElement)tag).GetAttribute(KeywordAttributeTag);
                                // A component already holds its type's tags.
                                if (!string.IsNullOrEmpty(att) && !this.HasTag(att))
                                {
                                    this.RegisterTag(att);
                                }
                            }
                        }

                        // Only the first Tags element is read, and any later ones are ignored.
                        break;
                    }
                }
            }
        }

        internal abstract void WriteTypeInfo(XmlWriter writer);

        internal abstract void ReadTypeInfo(XmlElement element);

        protected void WriteTranslations(XmlWriter writer)
        {
            if (this.DefaultTranslation != string.Empty)
            {
                writer.WriteAttributeString(Resources.DefaultTranslation, this.DefaultTranslation);
            }

            if (this.Translations != null && this.Translations.Count > 0)
            {
                foreach (var translation in this.Translations)
                {
                    writer.WriteStartElement(KeywordElementTranslation);
                    writer.WriteAttributeString(KeywordAttributeLocal, translation.Key);
                    writer.WriteValue(translation.Value);
                    writer.WriteEndElement();
                }
            }
        }

        protected void WriteOutputPositionInfo(XmlWriter writer)
        {
            if (this.OutputPosition != string.Empty)
            {
                writer.WriteAttributeString(Resources.OutputPosition, this.OutputPosition);
            }
        }

        protected void ReadOutputPositionInfo(XmlElement xmlElement)
        {
            this.OutputPosition = xmlElement.GetAttribute(Resources.OutputPosition);
        }

        /// <summary>
        /// A missing DefaultTranslation attribute gives an empty string, because GetAttribute
        /// returns empty for absent attributes.
        /// </summary>
        protected virtual void ReadTranslations(XmlElement xmlElement)
        {
            this.DefaultTranslation = xmlElement.GetAttribute(Resources.DefaultTranslation);

            var transNodes = xmlElement.GetElementsByTagName(KeywordElementTranslation);

            if (transNodes.Count > 0 && this.Translations == null)
            {
                // This dictionary uses the default case-sensitive comparer, unlike the
                // case-insensitive ones made in the copy constructors and dictionary setters.
                this.Translations = new Dictionary< string, string >();
            }

            foreach (XmlNode node in transNodes)
            {
                // GetElementsByTagName also finds nested elements; only this element's own
                // translations are taken.
                if (node.ParentNode == xmlElement)
                {
                    var element = ( XmlElement )node;

                    var local = element.GetAttribute(KeywordAttributeLocal);
                    var text = element.InnerText;

                    // A culture that appears twice keeps the text of its last element.
                    if (this.Translations.ContainsKey(local))
                    {
                        this.Translations[local] = text;
                    }
                    else
                    {
                        this.Translations.Add(local, text);
                    }
                }
            }
        }

        public string GetTranslation(CultureInfo cultureInfo)
        {
            if (cultureInfo != null)
            {
                // The key is the culture's name, for example "de-DE". A null culture or a missing
                // entry both yield an empty string.
                var key = cultureInfo.ToString();
                if (this.Translations != null && this.Translations.ContainsKey(key))
                {
                    return this.Translations[key];
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The multilingual dictionary is read from the ILDB
        /// In order to assign the translations for every type defined in the ILDB it is
        /// necessary to get the key-value-pairs from the MLD.
        /// </summary>
        /// <param name="multilingualDictionary">The multilingual dictionary.</param>
        public void SetMultiLingualDictionary(IMultilingualDictionary multilingualDictionary)
        {
            if (multilingualDictionary is null)
            {
                return;
            }

            // If the dictionary has no entries for this ID, translations, default text and output
            // position are all left unchanged.
            var trans = multilingualDictionary.GetTranslations(this.id);

            if (trans.Count > 0)
            {
                // If no "en-US" entry exists, FirstOrDefault returns a default pair, so
                // DefaultTranslation becomes null.
                this.DefaultTranslation = trans.FirstOrDefault(t => t.Key == "en-US").Value;
                this.Translations = new Dictionary< string, string >(trans, StringComparer.InvariantCultureIgnoreCase);

                var index = multilingualDictionary.GetIndexOf(this.id);

                if (index > -1)
                {
                    // The output position is the entry's index in the dictionary, stored as an
                    // invariant string, for example index 3 gives "3"; -1 leaves the position
                    // unchanged.
                    this.OutputPosition = index.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Only components take part. They are given the translations stored under one fixed key
        /// instead of their own ID.
        /// </summary>
        public void SetComponentTranslations(IMultilingualDictionary multilingualDictionary)
        {
            if (!(this is HdmbComponent))
            {
                return;
            }

            const string tagName = "TXT§ComponentLongName";
            var trans = multilingualDictionary.GetTranslations(tagName);

            if (trans.Count > 0)
            {
                this.DefaultTranslation = trans.FirstOrDefault(t => t.Key == "en-US").Value;
                this.Translations = new Dictionary< string, string >(trans, StringComparer.InvariantCultureIgnoreCase);

                var index = multilingualDictionary.GetIndexOf(tagName);

                if (index > -1)
                {
                    this.OutputPosition = index.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        /// <summary>
        /// Only translations and tags are cleared here; the ID and other fields remain as they are.
        /// </summary>
        internal virtual void FreeMemory()
        {
            this.Translations?.Clear();
            this._tags?.Clear();
        }

        internal abstract void WriteToBinary(BinaryWriter writer);

        internal abstract void ReadFromBinary(BinaryReader reader);

        internal abstract void WriteToXml(XmlWriter writer);
        internal abstract void ReadFromXml(XmlElement element);
        public abstract object Clone();

        public void RegisterTag(string tag)
        {
            if (this.TypeLocked)
            {
                throw new InvalidOperationException("Cannot register a tag for a locked type");
            }

            if (this._tags == null)
            {
                this._tags = new List< string >();
            }

            // Registering a duplicate tag throws, so readers must check HasTag first, as
            // ReadTypeInfoTags does.
            if (this._tags.Contains(tag))
            {
                throw new ArgumentException("Tag [" + tag + "] already registered");
            }

            this._tags.Add(tag);
        }

        public void UnRegisterTag(string tag)
        {
            if (this.TypeLocked)
            {
                throw new InvalidOperationException("Cannot unregister a tag for a locked type");
            }

            // Removing a tag that is absent, or removing any tag before the first one was
            // registered, throws ArgumentException.
            if (this._tags != null && this._tags.Contains(tag))
            {
                this._tags.Remove(tag);
            }
            else
            {
                throw new ArgumentException("Tag [" + tag + "] not found");
            }
        }

        public bool HasTag(string tag)
        {
            if (this._tags is null)
            {
                return false;
            }
            else
            {
                return this._tags.Contains(tag);
            }
        }

        public IList<string> GetSimilarTags(string tag)
        {
            if (this._tags != null)
            {
                // Matches by prefix, for example "Temp" finds "TempIn" and "TempOut". The result
                // is null if no tag was ever registered, and an empty list if none matches.
                return this._tags.FindAll(testee => testee.StartsWith(tag));
            }
            else
            {
                return null;
            }
        }

        public string GetSimilarTag(string tag)
        {
            var list = this.GetSimilarTags(tag);

            if (list != null && list.Count > 0)
            {
                // Returns the first prefix match in registration order.
                return list[0];
            }
            else
            {
                return null;
            }
        }

        internal abstract void SetValue(int iteration);
    }
}
