using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Basic object to represent a shape
    /// </summary>
    public sealed class Shape : IShape
    {
        /// <summary>
        /// Creates an instance of shape with specified area and perimeter
        /// </summary>
        /// <param name="area">area of shape</param>
        /// <param name="perimeter">perimeter of the shape</param>
        public Shape(Area area, Length perimeter)
        {
            // Area and perimeter are taken as given and stay settable, so unlike the circular and
            // rectangular shapes they are not derived from sizes.
            Area = area;
            Perimeter = perimeter;
        }
        /// <summary>
        /// Area of shape
        /// </summary>
        public Area Area { get; set; }
        /// <summary>
        /// Perimeter of the shape
        /// </summary>
        public Length Perimeter { get; set; }
    }
}
