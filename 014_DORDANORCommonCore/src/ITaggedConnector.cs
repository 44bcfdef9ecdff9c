namespace DORDANOR.Common.Core
{
    /// <summary>
    /// Interface which combines the <see cref="IConnector"/>
    /// interface with the <see cref="ITaggable{TTag}"/> interface.
    /// </summary>
    /// <typeparam name="TTagType">Type of the tag to add.</typeparam>
    public interface ITaggedConnector<TTagType> : ITaggable<TTagType>
    {
        /// <summary>
        /// Identifies the connector independently of its tags.
        /// </summary>
        IIdentifier Id { get; }
    }
}
