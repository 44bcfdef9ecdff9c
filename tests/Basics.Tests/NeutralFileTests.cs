/*
 * Exercises the neutral-file document library from text to comparison. Text is written to a
 * temporary file and loaded into a Document, then read through its object groups, properties and
 * tables. Documents are also saved and reloaded, and compared with a DocumentComparer whose
 * numeric tolerance each test chooses. The tests share no state beyond the constant sample text,
 * and each one builds its own documents.
 */
using System.IO;
using System.Linq;
using Dordanor.Io.NeutralFile;
using Dordanor.Io.NeutralFile.Comparer;
using Dordanor.Io.NeutralFile.Exceptions;
using Xunit;

namespace Basics.Tests
{
    public class NeutralFileTests
    {
        /// <summary>
        /// The sample has a leading $ line, a [Model] group with a text and a numeric property, and
        /// a nested (Part) group with a property and a two-column table {x y} of two rows. Tests
        /// edit it by string replacement, so "1.5" and "count = 3" must each occur only once in it.
        /// </summary>
        private const string Text = "$ model data\n[Model]\nname = 'cooler'\nmass = 1.5\n(Part)\ncount = 3\n{x y}\n1 2\n3 4\n";

        /// <summary>
        /// Document.Load takes a path, so the text goes through a temporary file. The finally block
        /// deletes that file whether the load returns or throws.
        /// </summary>
        private static Document Load(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            try { return Document.Load(path); } finally { File.Delete(path); }
        }

        /// <summary>
        /// The comparer chain is built from the inside out. Properties use a NumericValueComparer
        /// with the given accuracy, registered for the Property type in a DocumentObjectComparer.
        /// An ObjectGroupComparer wraps that, and a DocumentComparer wraps the group comparer.
        /// </summary>
        private static bool Compare(Document a, Document b, double accuracy)
        {
            var objects = new DocumentObjectComparer();
            objects.AddComparer(typeof(Property), new PropertyComparer(new NumericValueComparer(accuracy)));
            return new DocumentComparer(new ObjectGroupComparer(objects)).Equals(a, b);
        }

        // L3: parse, format, save, load again and compare.
        [Fact]
        public void L3_ParseFormatSaveCompare()
        {
            var doc = Load(Text);
            var model = (ObjectGroup)doc.Root.GetChildrenNamed("Model").Single();
            Assert.Equal("cooler", model.GetFirstTextValue("name").Value);
            Assert.Equal(1.5, model.GetFirstNumericValue("mass").Value);
            var table = ((ObjectGroup)model.GetChildrenNamed("Part").Single()).Tables.Single();
            // Row and column 1 both pick the last cell of the "3 4" row, giving 4. This shows the
            // indices start at zero.
            Assert.Equal(4.0, ((NumericValue)table.GetValue(1, 1)).Value);

            var path = Path.GetTempFileName();
            doc.SaveTo(path);
            var saved = File.ReadAllText(path);
            var reloaded = Document.Load(path);
            File.Delete(path);
            // The saved file must hold exactly the text Root.Format produces, with nothing added
            // around it.
            Assert.Equal(doc.Root.Format(), saved);
            Assert.Contains("(Part)", saved);
            Assert.True(Compare(doc, reloaded, 0));
            // Changing count from 3 to 4 is a numeric difference of 1, which accuracy 0 must still
            // report.
            Assert.False(Compare(doc, Load(Text.Replace("count = 3", "count = 4")), 0));
        }

        // Numeric tolerance of the property comparer.
        [Theory]
        [InlineData("1.5001", 0.001, true)]
        [InlineData("1.6", 0.001, false)]
        [InlineData("'1.5'", 0.001, false)]
        public void L3_PropertyComparerTolerance(string mass, double accuracy, bool equal)
        {
            // Only the mass changes. 1.5001 lies 0.0001 from 1.5, inside 0.001, while 1.6 lies 0.1
            // away. The quoted '1.5' becomes a text value, which the comparer does not take as
            // equal to the number 1.5.
            Assert.Equal(equal, Compare(Load(Text), Load(Text.Replace("1.5", mass)), accuracy));
        }

        // Text holding a single quote is saved between double quotes and reads back unchanged.
        [Fact]
        public void L3_TextWithQuoteRoundTrips()
        {
            var text = new TextValue("Driver's cabin");
            // ToString gives the saved form of the value and Value.Parse reads it back, so the
            // equality checks the quoting round trip.
            Assert.Equal(text, Value.Parse(text.ToString()));
        }

        // Clear empties the column lists too.
        [Fact]
        public void L3_TableClearEmptiesContent()
        {
            var table = new Table(new[] { "A", "B" });
            table.AddRow(new Value[] { new NumericValue(1), new NumericValue(2) });
            table.Clear();
            table.AddRow(new Value[] { new NumericValue(3), new NumericValue(4) });
            // If Clear had kept the old cells, column A would read 1, 3 after the second row.
            Assert.Equal(new Value[] { new NumericValue(3) }, table.Content["A"]);
        }

        // Cells whose hashes add up past int.MaxValue (2.0 and 3.0) still hash.
        [Fact]
        public void L3_TableWithLargeCellHashesHashes()
        {
            var table = new Table(new[] { "A", "B" });
            table.AddRow(new Value[] { new NumericValue(2), new NumericValue(3) });
            var copy = new Table(new[] { "A", "B" });
            copy.AddRow(new Value[] { new NumericValue(2), new NumericValue(3) });
            // Both tables hold equal cells, so their hashes must match; computing them must also
            // not fail on the overflowing sum.
            Assert.Equal(table.GetHashCode(), copy.GetHashCode());
        }

        // A value that does not parse is kept as InvalidValue; a table row that does not parse aborts the load.
        [Fact]
        public void L3_UnparsableLines()
        {
            // abc is neither a number nor quoted, so it stays as an InvalidValue, and the
            // following property y still loads.
            var doc = Load("[A]\nx = abc\ny = 2\n");
            var group = doc.Root.GetChildren().Single();
            Assert.Equal(new InvalidValue("abc"), group.GetFirstValue("x"));
            Assert.Equal(2.0, group.GetFirstNumericValue("y").Value);

            // The header {a b} names two columns but the row has three values. The row error comes
            // back as the inner exception of a DeserializationException.
            var error = Assert.Throws<DeserializationException>(() => Load("{a b}\n1 2 3\n"));
            Assert.IsType<TableRowException>(error.InnerException);
        }
    }
}
