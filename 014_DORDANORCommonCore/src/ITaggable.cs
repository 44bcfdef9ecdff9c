using System.Collections.Generic;

namespace DORDANOR.Common.Core
{
    /// <summary>
    /// The idea of this class is to identify connectors
    /// as input signals or output signals or...
    /// This decides later if there is a path from one component
    /// to another, regardless of the connection type it is considered.
    /// </summary>
    /// <typeparam name="TTag">The type of the object which is used as a tag.</typeparam>
    public interface ITaggable<TTag>
    {
        /// <summary>
        /// Tags drive whether a signal path between components exists.
        /// </summary>
        IEnumerable<TTag> Tags { get; }

        /// <summary>
        /// The shown code does not define what happens on duplicate or missing tags.
        /// </summary>
        void Tag(TTag tag);
        void UnTag(TTag tag);
    }
}
