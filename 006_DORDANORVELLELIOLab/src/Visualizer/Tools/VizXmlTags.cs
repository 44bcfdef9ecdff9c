/*
 * Collects fixed tag strings, grouped into scalar value kinds, array kinds, table kinds and a few
 * structural names, so code that reads and writes the XML shares one spelling for each.
 */
namespace Visualizer.Tools
{
	public class VizXmlTags
	{
		public const string Node = "Node";
		public const string Bool = "BoolValue";
		public const string Date = "DateValue";
		public const string Double = "DoubleValue";
		public const string Long = "LongValue";
		public const string String = "StringValue";

		public const string LongArray = "LongArray";
		public const string DoubleArray = "DoubleArray";
		public const string StringArray = "StringArray";

		public const string Table = "Table";
		public const string TableArray = "TableArray";

		public const string Iteration = "Iteration";
		public const string Value = "Value";
		public const string ID = "ID";

		public const string Visualizer = "Visualizer";

		public const string NodeData = "NodeData";
	}
}
