/*
 * Represents a trailing comment. The text after the first '$' on a line becomes the designator,
 * trimmed, and is written back as '$ text'. Equality and hashing use only that text.
 */
namespace Dordanor.Io.NeutralFile
{
    public class Comment : DocumentObject, System.IEquatable<Comment>
    {
        public const char Delimitor = '$';

        public Comment(string text) : base(text?.Trim()) { }

        public static Comment Parse(string line, int startIndex = 0)
        {
            var commentIndex = line.IndexOf(Delimitor, startIndex);
            if (commentIndex != -1)
            {
                // Everything after the delimiter is kept, so "A = 1 $ note" yields a comment whose
                // designator is "note".
                return new Comment(line.Substring(commentIndex + 1));
            }
            return null;
        }
        
        public override string ToString()
        {
            return Delimitor + " " + Designator;
        }

        public override string Format()
        {
            return ToString();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Comment);
        }

        public bool Equals(Comment other)
        {
            return other != null && Designator == other.Designator;            
        }

        public override int GetHashCode()
        {
            return Designator.GetHashCode();
        }
    }
}
