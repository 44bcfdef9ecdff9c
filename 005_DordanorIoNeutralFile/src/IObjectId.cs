/*
 * An object identifier with a Label that can itself compare identifiers.
 */
using System.Collections.Generic;

namespace Dordanor.Io.NeutralFile {

    public interface IObjectId : IEqualityComparer<IObjectId> {
        string Label { get; }
    }
}
