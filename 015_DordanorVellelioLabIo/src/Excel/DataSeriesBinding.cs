/*
 * Holds three cell references for one data series (a name cell, a unit cell and a data range) as
 * strings, and turns them to and from an XML element whose child element names are the public
 * keyword constants.
 */
using System.Xml.Linq;

namespace Dordanor.VellelioLab.Io.Excel
{
    public class DataSeriesBinding
    {
        public const string KeywordElementDataSeries = "dataSeriesBinding";
        public const string KeywordElementNameCell = "nameCell";
        public const string KeywordElementUnitCell = "unitCell";
        public const string KeywordElementDataRange = "dataRange";
        /// <summary>
        /// Starts every reference as an empty string; ExcelTableBinding builds bindings this way
        /// and then calls Deserialize to overwrite them.
        /// </summary>
        public DataSeriesBinding() : this(string.Empty, string.Empty, string.Empty) { }
        public DataSeriesBinding(string nameCell, string unitCell, string dataRange)
        {
            NameCell = nameCell;
            UnitCell = unitCell;
            DataRange = dataRange;
        }

        public string NameCell { get; private set; }
        public string UnitCell { get; private set; }
        public string DataRange { get; private set; }

        public XElement Serialize()
        {
            lock (this)
            {
                return new XElement(KeywordElementDataSeries,
                    new XElement(KeywordElementNameCell, NameCell),
                    new XElement(KeywordElementUnitCell, UnitCell),
                    new XElement(KeywordElementDataRange, DataRange));
            }
        }

        public void Deserialize(XElement dataSeriesBindingNode)
        {
            lock (this)
            {
                // A missing child element yields null rather than an empty string, so a read
                // binding can hold null where the constructor would give empty.
                NameCell = dataSeriesBindingNode.Element(KeywordElementNameCell)?.Value;
                UnitCell = dataSeriesBindingNode.Element(KeywordElementUnitCell)?.Value;
                DataRange = dataSeriesBindingNode.Element(KeywordElementDataRange)?.Value;
            }
        }
    }
}
