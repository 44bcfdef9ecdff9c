/*
 * Implements IFileService with XmlSerializer. Deserialize reads the file and casts the result to
 * T, and Serialize creates or overwrites the file and writes the object as XML.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace Dordanor.Net.Utilities.Io
{
    [SuppressMessage(
        "ReSharper",
        "UseObjectOrCollectionInitializer",
        Justification = "no needed because of the 'using' statement")]
    public class XmlFileService : IFileService
    {
        public T Deserialize<T>(string sourceFileName)
        {
            using (var input = File.OpenRead(sourceFileName))
            {
                var serializer = new XmlSerializer(typeof (T));
                using (var reader = new StreamReader(input))
                {
                    return (T) serializer.Deserialize(reader);
                }
            }
        }

        public void Serialize<T>(string targetFileName, T source)
        {
            using (var output = File.Create(targetFileName))
            {
                // Serializing with the runtime type keeps the members of a derived class; a null
                // source falls back to typeof(T).
                var serializer = new XmlSerializer(source != null ? source.GetType() : typeof (T));
                serializer.Serialize(output, source);
                output.Close();
            }
        }
    }
}
