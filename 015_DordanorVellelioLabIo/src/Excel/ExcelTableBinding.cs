/*
 * Describes which cells of one worksheet feed a table: one reference series and a list of data
 * series, each a DataSeriesBinding. Serialization nests them under the tableBinding, reference and
 * data elements.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Dordanor.VellelioLab.Io.Excel
{
    public class ExcelTableBinding
    {
        public const string KeywordElementTableBinding = "tableBinding";
        public const string KeywordElementWorksheet = "worksheet";
        public const string KeywordElementReference = "reference";
        public const string KeywordElementDataSeries = "data";

        public ExcelTableBinding(string worksheet)
        {
            Worksheet = worksheet;
            Reference = new DataSeriesBinding();
            DataSeries = new List<DataSeriesBinding>();
        }

        public string Worksheet { get; private set; }

        public DataSeriesBinding Reference { get; set; }
        public List<DataSeriesBinding> DataSeries { get; private set; }

        public XElement Serialize()
        {
            lock (this)
            {
                // Data series are written in list order, and an empty list still gives an empty
                // data element.
                var dataSeriesNode = new XElement(KeywordElementDataSeries);
                foreach (DataSeriesBinding binding in DataSeries)
                {
                    dataSeriesNode.Add(binding.Serialize());
                }

                return new XElement(KeywordElementTableBinding,
                    new XElement(KeywordElementWorksheet, Worksheet),
                    new XElement(KeywordElementReference, Reference.Serialize()),
                    dataSeriesNode);
            }
        }

        public void Deserialize(XElement tableBindingNode)
        {
            lock (this)
            {
                Worksheet = tableBindingNode.Element(KeywordElementWorksheet)?.Value;
                // Unlike the other elements, the reference element and its dataSeriesBinding child
                // must be present here. The existing Reference object is updated in place rather
                // than replaced.
                Reference.Deserialize(tableBindingNode.Element(KeywordElementReference).Element(DataSeriesBinding.KeywordElementDataSeries));
                // Clearing first keeps repeated reads from adding duplicates, and a missing data
                // element leaves the list empty.
                DataSeries.Clear();
                XElement dataSeriesNode = tableBindingNode.Element(KeywordElementDataSeries);
                if (dataSeriesNode != null)
                {
                    foreach (var dataXnode in dataSeriesNode.Elements())
                    {
                        DataSeriesBinding dataSeriesBinding = new DataSeriesBinding();
                        dataSeriesBinding.Deserialize(dataXnode);
                        DataSeries.Add(dataSeriesBinding);
                    }
                }
            }
        }
    }
}
