/*
 * Stores a fixed-length array of single-precision floats and supplies the element-specific pieces
 * that the generic array base classes call. These pieces are a 4-byte element size, binary read
 * and write of one element, parsing from XML text and a NaN default. Length handling, the XML
 * layout and the length-prefixed binary block come from the base classes.
 */
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Properties;
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    /// A HdmbArrayFloat encapsulates an array of floats.
    /// </summary>
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBArrayFloat")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBArrayFloat")]
    class HdmbArrayFloat : HdmbBaseArrayValue<float>
    {
        static HdmbArrayFloat()
        {
            // Sets the per-element byte count shared by every HdmbBaseArray<float>, so Size
            // becomes 4 * Count + 4; for example, 3 elements give 16 bytes.
            size = 4;
        }

        internal HdmbArrayFloat(string id, int length) : base(id, length)
        {

        }
        internal HdmbArrayFloat(XmlElement xmlElement) : base(xmlElement)
        {
        }

        protected HdmbArrayFloat(HdmbArrayFloat st) : base(st) { }

        #region public properties
        public override string ValueKeyword => Resources.FloatArray;
        #endregion

        #region public methods
        public override object Clone()
        {
            var ret = new HdmbArrayFloat(this);

            // Buildup the cloned Type
            this.UnityContainer?.BuildUp(ret);

            return ret;
        }
        #endregion

        #region protected methods
        protected override void WriteElementToBinary(BinaryWriter writer, float el)
        {
            writer.Write(el);
        }
        protected override float ReadElementFromBinary(BinaryReader reader)
        {
            return reader.ReadSingle();
        }
        #endregion

        #region internal methods
        internal override float ValueFromString(string text)
        {
            // Parses with en-US number rules, so "1.5" yields 1.5, while "1,5" or empty text fails
            // and yields NaN instead of throwing.
            return float.TryParse(
                text,
                NumberStyles.Float,
                CultureInfo.GetCultureInfo("en-us"),
                out float res
                ) ? res : float.NaN;
        }

        internal override void SetValue(int iteration)
        {
        }
        #endregion

        #region public properties
        public override float DefaultValue => float.NaN;
        #endregion
    }
}
