using System;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Delegate that defines how to create a value for a given key.
    /// </summary>
    /// <param name="key">the key</param>
    /// <returns>the value for this key</returns>
    public delegate TValue CreateValue<TKey, TValue>(TKey key);
}
