using System;
using System.Runtime.Serialization;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Uniquely identifies an entity (recipe, unit, connector); see <see cref="IdentifierBase"/>.
  /// </summary>
  public interface IIdentifier : IEquatable<IIdentifier>, ISerializable
  {
  }
}
