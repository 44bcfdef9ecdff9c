/*
 * Connector identified by a non-empty string, wrapped in an IdentifierBase, that keeps a list of
 * tags without duplicates in the order they were first added.
 */
using System.Collections.Generic;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Implementation of <see cref="ITaggedConnector{TTagType}"/>
  /// </summary>
  /// <typeparam name="TTagType">
  /// Tag type.
  /// </typeparam>
  public class TaggedConnector<TTagType> : ITaggedConnector<TTagType>
  {
    #region Fields
    private readonly IdentifierBase _identifier;
    private readonly List<TTagType> _tagList;
    #endregion

    #region Constructors

    public TaggedConnector(string identifier)
    {
      // Null is rejected here; the IdentifierBase constructor also rejects an empty string.
      if (identifier == null)
      {
        throw new System.ArgumentNullException(nameof(identifier));
      }

      this._identifier = new IdentifierBase(identifier);
      this._tagList = new List<TTagType>();
    }
    #endregion

    #region Public Properties

    /// <inheritdoc/>
    public virtual IIdentifier Id
    {
      get
      {
        return this._identifier;
      }
    }
    #endregion

    #region Public Methods and Operators

    /// <inheritdoc/>
    public virtual void Tag(TTagType tag)
    {
      // Tagging twice with an equal tag leaves one entry; equality is TTagType's default.
      if (!this._tagList.Contains(tag))
      {
        this._tagList.Add(tag);
      }
    }

    /// <inheritdoc/>
    public virtual void UnTag(TTagType tag)
    {
      // Because Tag keeps the list free of duplicates, Remove takes out the only matching entry.
      if (this._tagList.Contains(tag))
      {
        this._tagList.Remove(tag);
      }
    }

    /// <inheritdoc/>
    public virtual IEnumerable<TTagType> Tags
    {
      get
      {
        // Returns the list itself. Later Tag or UnTag calls show through it, and changing tags
        // while enumerating it makes the enumeration throw.
        return this._tagList;
      }
    }
    #endregion
  }
}
