/*
 * XML Category element, which holds only the log category's name attribute.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType(TypeName = "Category")]
    public class FmiLogCategory
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }
}
