using System;
using System.Globalization;
using System.Xml;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.Diagnostics;
using Resources = Dordanor.HdmbLib.Properties.Resources;

namespace Dordanor.HdmbLib.Types
{
  ///<inheritdoc cref="IHdmbArray"/>
  public abstract class HdmbBaseArray : HdmbBaseType, IHdmbArray
  {
    #region Members

    /// <summary>
    /// Array which holds a collection of values
    /// </summary>
    protected Array val;

    #endregion Members

    #region Construction

    /// <summary>
    /// Constructor to be used by derived classes
    /// </summary>
    protected HdmbBaseArray()
    {
      // Nothing to do here
    }

    ///<inheritdoc cref="HdmbBaseType(string)"/>
    internal HdmbBaseArray(string id) : base(id)
    {
      // Nothing to do here
    }

    ///<inheritdoc cref="HdmbBaseType(XmlElement)"/>
    internal HdmbBaseArray(XmlElement element) : base(element)
    {
      // Nothing to do here
    }

    protected HdmbBaseArray(HdmbBaseArray st) : base(st)
    {
      // Nothing to do here
    }

    #endregion Construction

    #region Properties

    ///<inheritdoc/>
    public virtual int Count
    {
      // A null backing array counts as zero elements.
      get => val?.Length ?? 0;
      set
      {
        // Keeps the first min(old, new) elements; the typed arrays override this with their defaults.
        var tmp = Array.CreateInstance(val?.GetType().GetElementType() ?? typeof(object), value);
        if (val != null)
          Array.Copy(val, tmp, Math.Min(value, val.Length));
        val = tmp;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Reads the elements of the array from an <see cref="XmlElement"/>
    /// </summary>
    /// <param name="xmlElement">Element to read information from</param>
    protected abstract void ReadElementsFromXml(XmlElement xmlElement);

    /// <summary>
    /// Writes the elements of the array to an <see cref="XmlWriter"/>
    /// </summary>
    /// <param name="writer">Writer to save information to</param>
    protected virtual void WriteElementsToXml(XmlWriter writer)
    {
      foreach (var el in val)
      {
        writer.WriteStartElement(Resources.Value);
        // Each element is written with the invariant culture, so numbers read back the same
        // everywhere.
        writer.WriteString(Convert.ToString(el, CultureInfo.InvariantCulture));
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Function to assign to an Array.
    /// </summary>
    /// <param name="sourceArray">Array to be assigned from</param>
    protected virtual void AssignArray(Array sourceArray)
    {
      // Copies at most Count elements. A longer source is truncated with a warning. A shorter one
      // leaves the remaining slots unchanged and only logs a warning.
      int copyLength = sourceArray.Length;

      if (copyLength > Count)
      {
        Logger?.Warn(CallerMemberInfo.Create(GetType()), string.Format(Resources.ArrayToLong, ID, copyLength, Count));
        copyLength = Count;
      }
      else if (copyLength < Count)
      {
        Logger?.Warn(CallerMemberInfo.Create(GetType()), string.Format(Resources.ArrayToShort, ID, copyLength, Count));
      }

      Array.Copy(sourceArray, val, copyLength);
    }

    #endregion Methods
  }
}
