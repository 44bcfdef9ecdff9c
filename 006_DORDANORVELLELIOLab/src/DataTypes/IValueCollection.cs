using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A collection of double values.
    /// </summary>
    public interface IValueCollection
    {
        /// <summary>
        /// Gets or sets a collection of double values.
        /// </summary>
        IBindingList Values { get; set; }

        /// <summary>
        /// Gets or sets name title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets unit of data sereis..
        /// </summary>
        string Unit { get; set; }
    }
}
