/*
 * Wraps the line formatter and repairs one kind of read error. A property line whose value fails
 * to parse is kept as a property holding an InvalidValue with the raw text, so loading continues.
 * Other errors are rethrown, and writing passes straight through.
 */
using System.Text;
using System.Runtime.Serialization;
using System.IO;

using Dordanor.Io.NeutralFile.Exceptions;

namespace Dordanor.Io.NeutralFile
{
    public class VariableReferenceSupportingFormatter : IFormatter
    {
        public static readonly Encoding Encoding = Encoding.GetEncoding(1252, new EncoderExceptionFallback(), new DecoderExceptionFallback());

        private readonly Formatter _formatter;

        public VariableReferenceSupportingFormatter()
        {
            _formatter = new Formatter();
        }

        public ISurrogateSelector SurrogateSelector
        {
            get { return _formatter.SurrogateSelector; }
            set { _formatter.SurrogateSelector = value; }
        }

        public SerializationBinder Binder
        {
            get { return _formatter.Binder; }
            set { _formatter.Binder = value; }
        }

        public StreamingContext Context
        {
            get { return _formatter.Context; }
            set { _formatter.Context = value; }
        }

        public object Deserialize(Stream serializationStream)
        {
            // The handler is attached only for this call and removed in finally, so reusing the
            // instance does not stack handlers.
            _formatter.Error += _formatter_Error;
            try
            {
                return _formatter.Deserialize(serializationStream);
            }
            finally
            {
                _formatter.Error -= _formatter_Error;
            }
        }

        public void Serialize(Stream serializationStream, object obj)
        {
            _formatter.Serialize(serializationStream, obj);
        }

        private static void _formatter_Error(object sender, FormatterErrorEventArgs args)
        {
            if (!FixInvalidPropertyValue(args))
            {
                // Rethrowing from inside the event makes the formatter's outer catch route the
                // error through the event again. It still cannot be fixed there, so it leaves
                // Deserialize.
                throw args.Error;
            }
        }

        private static bool FixInvalidPropertyValue(FormatterErrorEventArgs args)
        {
            var deserializationException = args.Error as DeserializationException;
            if (deserializationException != null)
            {
                var valueParsingException = args.Error.InnerException as ValueParsingException;
                string designator;
                // Recovery needs both a ValueParsingException as the cause and a designator before
                // '='. The new property goes into the group being filled, and Add may still reject
                // a duplicate name.
                if (valueParsingException != null && Property.TryParseDesignator(deserializationException.Line, out designator))
                {
                    var property = new Property(designator, new InvalidValue(valueParsingException.ParsedText)) { LineNumber = deserializationException.LineNumber };
                    args.PendingGroup.Add(property);
                    return true;
                }
            }
            return false;
        }
    }
}
