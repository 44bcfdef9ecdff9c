/*
 * Reads and writes the line-based neutral file format. Deserialize walks the stream line by line
 * and tries each trimmed line as a comment, property, group header or table, in that order, and
 * otherwise as a row of the most recent table. The Create helpers attach each object to the
 * current group, which group headers move up and down the tree. Per-line failures go through
 * HandleError, which raises the Error event or rethrows when nobody listens. Parse state lives in
 * fields that are reset at the start of each Deserialize.
 */
using System.Runtime.Serialization;
using System.Text;
using System.IO;

using System;

using Dordanor.Io.NeutralFile.Exceptions;

namespace Dordanor.Io.NeutralFile
{
    /// <summary>
    /// Carries a failure together with the group and table the parser was filling when it happened,
    /// so a handler can repair the document in place.
    /// </summary>
    public class FormatterErrorEventArgs
    {
        public FormatterErrorEventArgs(Exception error, IObjectGroup pendingGroup, ITable pendingTable)
        {
            Error = error;
            PendingGroup = pendingGroup;
            PendingTable = pendingTable;
        }

        public Exception Error { get; }

        public ITable PendingTable { get; }

        public IObjectGroup PendingGroup { get; }
    }

    internal class Formatter : IFormatter
    {
        /// <summary>
        /// Code page 1252 with exception fallbacks: characters it cannot map throw instead of being
        /// replaced silently.
        /// </summary>
        public static readonly Encoding Encoding = Encoding.GetEncoding(1252, new EncoderExceptionFallback(), new DecoderExceptionFallback());

        // ReSharper disable once InconsistentNaming
        private IObjectGroup _curGroup;

        // ReSharper disable once InconsistentNaming
        private Table _curTable;

        private Document _doc;

        public event EventHandler<FormatterErrorEventArgs> Error;

        public Formatter()
        {
            _doc = null;
            _curTable = null;
            _curGroup = null;
        }

        /// <summary>
        /// These IFormatter members have no effect: setters discard the value, and getters return
        /// null or a fresh default context.
        /// </summary>
        public SerializationBinder Binder
        {
            get { return null; }
            set {}
        }

        public StreamingContext Context
        {
            get { return new StreamingContext(); }
            set {}
        }

        public ISurrogateSelector SurrogateSelector
        {
            get { return null; }
            set {}
        }

        private const string XmlTag = "<?xml";

        public object Deserialize(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding))
            {
                _doc = new Document();
                _curGroup = _doc.Root;

                int lineNumber = 0;
                try
                {
                    string curLine;
                    while ((curLine = reader.ReadLine()) != null)
                    {
                        // Counts every physical line, including blank ones, so reported numbers
                        // match the file.
                        lineNumber++;
                        string line = curLine.Trim();

                        // An XML declaration ends the neutral section, and the rest of the stream
                        // is not read.
                        if (line.StartsWith(XmlTag))
                        {
                            break;
                        }

                        if (line.Length > 0)
                        {
                            try
                            {
                                // Order matters. Any line containing '$' becomes a comment before
                                // property or header parsing sees it, and a line matching none of
                                // the four falls through to row handling.
                                var curObject = CreateComment(line) ?? (CreateProperty(line) ?? ((IDocumentObject)CreateItemGroup(line) ?? CreateTable(line)));

                                if (curObject != null)
                                {
                                    curObject.LineNumber = lineNumber;
                                    // A non-table object clears the current table, so later
                                    // unmatched lines are dropped until another table header
                                    // appears.
                                    _curTable = curObject as Table;
                                }
                                else if (_curTable != null)
                                {
                                    var tableRow = _curTable.ReadRow(line);
                                    if (tableRow != null)
                                    {
                                        _curTable.AddRow(tableRow);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                // With a listener that returns normally, the bad line is skipped
                                // and parsing resumes with the next one.
                                HandleError(new DeserializationException("Deserialization error", lineNumber, line, exception));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This is reached when HandleError rethrew. The exception goes through
                    // HandleError a second time, and whatever that throws leaves Deserialize.
                    HandleError(ex);
                }
                return _doc;
            }
        }

        protected void HandleError(Exception exception)
        {
            var temp = Error;
            if (temp == null)
            {
                throw exception;
            }
            temp(this, new FormatterErrorEventArgs(exception, _curGroup, _curTable));
        }

        public void Serialize(Stream stream, object o)
        {
            if (o == null || stream == null)
            {
                throw new ArgumentNullException();
            }

            var writer = new StreamWriter(stream, Encoding);

            var doc = o as Document;
            if (doc != null)
            {
                SerializeDocumentObject(writer, doc.Root);
            }
            else if (o is IDocumentObject)
            {
                SerializeDocumentObject(writer, (IDocumentObject)o);
            }
            else
            {
                HandleError(new SerializationException("unable to serialize unknown object type"));
            }

            // Closing the writer also closes the caller's stream.
            writer.Close();
        }

        private ObjectGroup CreateItemGroup(string line)
        {
            var group = ObjectGroup.Parse(line);
            if (group == null)
            {
                return null;
            }


            // A deeper header becomes a child of the current group. Otherwise the walk climbs from
            // the current group's parent to the ancestor one level above the new header. For
            // example, with current '(B)' at level 2 under '[A]', a new '[C]' at level 1 skips A
            // and attaches to the level-0 root.
            if (group.Level > _curGroup.Level)
            {
                _curGroup.Add(group);
                group.Parent = _curGroup;
                _curGroup = group;
            }
            else
            {
                var parentGroup = _curGroup.Parent;
                while (parentGroup != null && parentGroup.Level != group.Level - 1)
                {
                    parentGroup = parentGroup.Parent;
                }
                // If no such ancestor exists, the group is left unattached but still becomes
                // current, so the lines that follow attach to it rather than to the document.
                if (parentGroup != null)
                {
                    parentGroup.Add(group);
                    group.Parent = parentGroup;
                }
                _curGroup = group;
            }
            return group;
        }

        private Table CreateTable(string line)
        {
            var table = Table.Parse(line);
            if (table != null)
            {
                _curTable = table;
                // Tables join the current group. A duplicate table designator there makes Add
                // throw, which surfaces as a line error.
                _curGroup.Add(_curTable);
            }
            return table;
        }

        private Comment CreateComment(string line)
        {
            var comment = Comment.Parse(line);
            if (comment != null)
            {
                _curGroup.Add(comment);
            }

            return comment;
        }

        private Property CreateProperty(string line)
        {
            var property = Property.Parse(line);
            if (property != null)
            {
                _curGroup.Add(property);
            }

            return property;
        }

        private static void SerializeDocumentObject(StreamWriter stream, IDocumentObject item)
        {
            stream.Write(item.Format());
        }
    }
}
