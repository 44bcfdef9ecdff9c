/*
 * Extends the file binding with a list of table bindings. It writes them as one tableBindings
 * element after the base content and reads them back from the same shape.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io.Excel
{
    public class ExcelFileBinding : FileBinding
    {
        public const string KeywordElementTableBindings = "tableBindings";

        public ExcelFileBinding(string filename) : base(filename)
        {
            TableBindings = new List<ExcelTableBinding>();
        }

        public List<ExcelTableBinding> TableBindings { get; }

        /// <summary>
        /// The tableBindings container is added even when the list is empty, and each table binding
        /// is serialized in list order.
        /// </summary>
        protected override List<XElement> GetContent()
        {
            var bindings = base.GetContent();
            var tableBindings = new XElement(KeywordElementTableBindings);
            bindings.Add(tableBindings);
            foreach (ExcelTableBinding tableBinding in TableBindings)
            {
                tableBindings.Add(tableBinding.Serialize());
            }

            return bindings;
        }

        public override void Deserialize(XElement bindingNode)
        {
            lock (this)
            {
                base.Deserialize(bindingNode);
                // Existing table bindings are dropped first, so reading twice does not duplicate
                // them, and a missing tableBindings element leaves the list empty. Each child
                // element is read as a table binding, whatever its name.
                TableBindings.Clear();
                XElement tableBindingsNode = bindingNode.Element(KeywordElementTableBindings);
                if (tableBindingsNode != null)
                {
                    foreach (var tableBindingXNode in tableBindingsNode.Elements())
                    {
                        ExcelTableBinding tableBinding = new ExcelTableBinding(string.Empty);
                        tableBinding.Deserialize(tableBindingXNode);
                        TableBindings.Add(tableBinding);
                    }
                }
            }
        }
    }
}
