/*
 * Wraps a root object group and loads or saves it as a neutral text file through
 * VariableReferenceSupportingFormatter. Load opens the file read-only while still letting others
 * read it. It returns null if the formatter yields something other than a Document.
 */
using System;

namespace Dordanor.Io.NeutralFile
{
    public class Document : IDocument
	{
	    private readonly ObjectGroup _root;

		public class CancelEventArgs : System.ComponentModel.CancelEventArgs
		{
			public CancelEventArgs(IDocumentObject obj = null, bool cancel = false) : base(cancel)
			{
				Object = obj;
			}

			public IDocumentObject Object { get; }
		}

		public delegate void CancelEventHandler(Document document, CancelEventArgs args);

		public Document()
		{
			_root = new ObjectGroup("DocumentRoot", 0);
		}

		public IObjectGroup Root => _root;

	    public static Document Load(string filePath)
		{
			using (var fileStream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				var result = new VariableReferenceSupportingFormatter().Deserialize(fileStream);
				return result as Document;
			}
		}

		public void SaveTo(string filePath)
		{
			// FileMode.Create truncates an existing file before writing.
			using (var stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
			{
				new VariableReferenceSupportingFormatter().Serialize(stream, this);
			}
		}
	}
}
