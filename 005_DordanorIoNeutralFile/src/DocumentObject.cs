/*
 * Base for each parsed element: it holds a required designator and a line number that stays 0
 * until the parser sets it. Subclasses supply Format to produce their file text.
 */
using System;

namespace Dordanor.Io.NeutralFile
{
    public abstract class DocumentObject : IDocumentObject
    {
        protected DocumentObject(string designator)
        {
            if (designator == null)
            {
                throw new ArgumentNullException(nameof(designator));
            }

            LineNumber = 0;
            Designator = designator;
        }

        public int LineNumber { get; set; }

        public virtual string Designator { get; }

        public abstract string Format();
    }
}
