using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Object to represent geometry of rectangular shapes
    /// </summary>
    public class RectangularShape : IShape
    {
        /// <summary>
        /// Width of the rectangular representation
        /// </summary>
        public readonly Length Width;
        /// <summary>
        /// Height of the rectangular representation
        /// </summary>
        public readonly Length Height;
        /// <summary>
        /// Creates an instance of rectangular shape with specified width and height
        /// </summary>
        /// <param name="width">Width of the rectangular representation</param>
        /// <param name="height">Height of the rectangular representation</param>
        public RectangularShape(Length width, Length height)
        {
            // The constructor does not reject zero or negative sizes, so Area and Perimeter are
            // only meaningful for positive inputs.
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Area of rectangular representation
        /// </summary>
        public virtual Area Area
        {
            // Area is width times height; for example, 2 m by 3 m gives 6 m².
            get { return Width * Height; }
        }
        /// <summary>
        /// Perimeter of rectangular representation
        /// </summary>
        public virtual Length Perimeter
        {
            // The perimeter is twice the sum of the sides; for example, 2 m by 3 m gives 10 m.
            get { return 2.0 * (Width + Height); }
        }
    }
}
