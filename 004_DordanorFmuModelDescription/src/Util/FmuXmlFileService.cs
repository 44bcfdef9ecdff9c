/*
 * Reads and writes XML files with XmlSerializer. The generator uses it for the model description
 * template and for the finished file.
 */
using System.IO;
using System.Xml.Serialization;
using Dordanor.Diagnostics;
using Dordanor.Net.Utilities.Io;

namespace Dordanor.Fmu.ModelDescription.Util
{
    public class FmuXmlFileService : IFileService
    {
        public T Deserialize<T>(string filePath)
        {
            using var file = File.OpenRead(path: filePath);
            var serializer = new XmlSerializer(type: typeof(T));
            using var streamReader = new StreamReader(stream: file);
            return (T) serializer.Deserialize(textReader: streamReader);
        }

        public void Serialize<T>(string targetFileName, T data)
        {
            // File.Create overwrites an existing file.
            using var file = File.Create(path: targetFileName);
            // Serializing by runtime type lets a value typed as object be written as its concrete
            // class. When data is null, the code uses T.
            var serializer = new XmlSerializer(type: data?.GetType() ?? typeof(T));
            var namespaces = new XmlSerializerNamespaces();
            // An empty prefix and namespace stop the xsi and xsd declarations from appearing on
            // the root element.
            namespaces.Add(prefix: "", ns: "");
            serializer.Serialize(stream: file, o: data, namespaces: namespaces);
            file.Close();
        }
    }
}
