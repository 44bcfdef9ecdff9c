using System;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Object to represent geometry of circular shapes
    /// </summary>
    public class CircularShape : IShape
    {
        /// <summary>
        /// Diameter of circular representation
        /// </summary>
        public readonly Length Diameter;
        /// <summary>
        /// Creates an instance of circular shape with specified diameter
        /// </summary>
        /// <param name="diameter">Diameter of the circular representation</param>
        public CircularShape(Length diameter)
        {
            Diameter = diameter;
        }

        /// <summary>
        /// Area of circular representation
        /// </summary>
        public virtual Area Area
        {
            // Area is pi times d squared over 4; for example, d = 2 m gives about 3.14 m².
            get { return Math.PI * Diameter * Diameter / 4.0; }
        }
        /// <summary>
        /// Perimeter of circular representation
        /// </summary>
        public virtual Length Perimeter
        {
            // The perimeter is pi times d; for example, d = 2 m gives about 6.28 m.
            get { return Math.PI * Diameter; }
        }
    }
}
