using System;
using System.Runtime.Serialization;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Represents and uniquely identifies any entity.
  /// <para/>
  /// It is the base of <see cref="CountedIdentifier"/>, which combines the name of the entity followed by a unique serial as
  /// a pseudo-single string.
  /// </summary>
  /// <seealso cref="IdentifierBase"/>
  /// <seealso cref="CountedIdentifier"/>
  /// <seealso cref="IIdentifier"/>
  /// <seealso cref="ISerializable"/>
  /// <remarks>
  /// If your recipe/unit/connector don't use a serial, then use a string, otherwise, use <see cref="CountedIdentifier"/>
  /// </remarks>
  public class IdentifierBase : IIdentifier
  {
    #region Public Constructors and Destructors

    /// <summary>
    /// Rejects null and empty ids, so Id is never null or empty on a constructed instance.
    /// </summary>
    public IdentifierBase(string id)
    {

      if (id == null)
      {
        throw new ArgumentNullException(nameof(id));
      }

      if (id == string.Empty)
      {
        throw new ArgumentException(nameof(id));
      }

      this.Id = id;
    }

    #endregion

    #region Public Methods and Operators

    public bool Equals(IIdentifier other)
    {
      // Identifiers of unrelated implementations are never equal.
      return this.Equals(other as IdentifierBase);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException(nameof(info));
      }

      // Only Id is written; a derived serial is not part of this data.
      info.AddValue("Id", this.Id);
    }

    public override string ToString()
    {
      return this.Id;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The equals.
    /// </summary>
    /// <param name="obj">
    /// The <see cref="object"/> 
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public override bool Equals(object obj)
    {
      return this.Equals(obj as IdentifierBase);
    }


    /// <summary>
    /// Compares the hash codes of both identifiers.
    /// </summary>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    protected bool Equals(IdentifierBase other)
    {
      // Equality is decided by hash codes alone, so two different ids with colliding hashes
      // compare equal.
      return other != null && this.GetHashCode() == other.GetHashCode();
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
      // Id is never null after construction, so the zero fallback is not reached for constructed
      // instances.
      return this.Id?.GetHashCode() ?? 0;
    }
    #endregion

    /// <summary>
    /// Identifier <see langword="string"/> value.
    /// </summary>
    protected readonly string Id;
  }
}
