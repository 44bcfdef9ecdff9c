/*
 * Implements a resizable, default-filled typed array on top of HdmbBaseArray, with XML and binary
 * reading and writing driven by per-type hooks. Derived classes set the static size for their
 * element type and supply element read/write, text parsing and a default value. The element count
 * must be set, by the constructor or the Length attribute, before elements are read. Reading from
 * XML or binary fills the existing array by index, and binary reading also checks the stored byte
 * count against Size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Properties;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    /// Basically implements all features that needed for 
    /// implementing arrays of simple data types. Also used
    /// as basetype of <see cref="HdmbBaseArrayValue{T}"/>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class HdmbBaseArray<T> : HdmbBaseArray
    {
        /// <summary>
        /// Bytes per element, static per closed generic type, so one value serves every subclass
        /// with the same T; it stays -1 until a derived static constructor sets it.
        /// </summary>
        protected static int size = -1;

        /// <summary>
        /// The extra 4 bytes are the Int32 byte-count prefix that WriteToBinary writes before the
        /// elements.
        /// </summary>
        public override int Size { get => (HdmbBaseArray<T>.size >= 0) ? (HdmbBaseArray<T>.size * Count + 4) : throw new InvalidOperationException(); }
        public override int Count
        {
            get { return base.Count; }
            set
            {
                if (value != Count)
                {
                    // Resizing builds a fresh default-filled array and copies the first min(old,
                    // new) elements. For example, growing from 3 to 5 keeps three values and adds
                    // two defaults, and shrinking from 5 to 2 keeps the first two. Count still
                    // reads the old length here because val is replaced last.
                    var tmp = GetDefaultValues(value);

                    if (val != null)
                    {
                        int copyLength = value < Count ? value : Count;
                        System.Array.Copy(val, tmp, copyLength);
                    }

                    // Assign new array. The array i could be completely populated or resized array
                    val = tmp;
                }
            }
        }
        protected T[] GetDefaultValues(int length)
        {
            var ret = (T[])Array.CreateInstance(typeof(T), length);
            for (int i = 0; i < length; i++)
            {
                ret[i] = DefaultValue;
            }
            return ret;
        }

        internal ICollection<T> GetCollection() { return Array.AsReadOnly((T[])val); } // method call instead of a property seems to avoid intellisense clutterling!

        public T[] Val { get => (T[])val; set => AssignArray(value); }
        internal virtual T this[long i] { get => ((T[])val)[i]; set => ((T[])val)[i] = value; }

        //---------------------------------------------------------------------
        protected HdmbBaseArray() { }
        internal HdmbBaseArray(string id, int count) : base(id)
        {
            // Zero or negative lengths are rejected before any array is allocated.
            if (count <= 0) throw new HdmbException(string.Format(Resources.LogNoValidTableOrArrayCount, id));
            Count = count;
        }
        internal HdmbBaseArray(XmlElement element) : base(element) { ReadTypeInfo(element); }
        protected HdmbBaseArray(HdmbBaseArray<T> st) : base(st)
        {
            Count = st.Count;
        }

        #region internal methods
        internal override void ReadTypeInfo(XmlElement xmlElement)
        {
            id = xmlElement.InnerText;
            Count = int.Parse(xmlElement.GetAttribute(Resources.Length));

            ReadOutputPositionInfo(xmlElement);
        }
        protected override void ReadElementsFromXml(XmlElement xmlElement)
        {
            var tmpHandle = xmlElement.GetEnumerator();

            var i = 0;
            while (tmpHandle.MoveNext())
            {
                // Only child elements named by Resources.Value count, and i advances only on
                // those, so other nodes are skipped. More Value elements than Count raise an index
                // exception.
                if (tmpHandle.Current is XmlElement e && e.Name == Resources.Value)
                {
                    this[i] = ValueFromString(e.InnerText);
                    i++;
                }
            }
        }
        internal override void WriteToBinary(BinaryWriter writer)
        {
            writer.Write(this.Size);

            foreach (var value in GetCollection())
            {
                WriteElementToBinary(writer, value);
            }
        }
        internal override void ReadFromBinary(BinaryReader reader)
        {
            // The prefix must equal Size for the current Count, for example 16 for three floats. A
            // mismatch throws InvalidOperationException before any element is read.
            if(reader.ReadInt32() != Size)
                throw new InvalidOperationException("Reading target is invalid at this input stream position!");


            for (long i = 0; i < Count; ++i)
            {
                this[i] = ReadElementFromBinary(reader);
            }
        }
        #endregion
        #region protected methods
        protected abstract void WriteElementToBinary(BinaryWriter writer, T el);
        protected abstract T ReadElementFromBinary(BinaryReader reader);
        #endregion
        #region internal virtual methods
        internal abstract T ValueFromString(string text);
        #endregion
        #region Absstract properties
        public abstract T DefaultValue { get; }
        #endregion
    }
}
