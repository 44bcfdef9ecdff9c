/*
 * Immutable value that pairs a Unit with formatting options: the maximum decimal places, the
 * UseScientificBelow and UseScientificAbove limits, and a flag for unit-specific settings.
 */
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public struct UnitCategorySettings
    {
        public readonly Unit Unit;

        public readonly bool UseUnitSpecificSettings;

        public readonly int MaxDecimalPlaces;

        public readonly double UseScientificBelow;

        public readonly double UseScientificAbove;

        /// <summary>
        /// The constructor is internal, so outside this assembly only the default value can be
        /// created, with every field zero, false or default.
        /// </summary>
        internal UnitCategorySettings(
            Unit unit,
            int maxDecimalPlaces,
            double useScientificBelow,
            double useScientificAbove,
            bool useUnitSpecificSettings)
        {
            Unit = unit;
            UseUnitSpecificSettings = useUnitSpecificSettings;
            MaxDecimalPlaces = maxDecimalPlaces;
            UseScientificBelow = useScientificBelow;
            UseScientificAbove = useScientificAbove;
        }
    }
}
