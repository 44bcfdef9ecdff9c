using System.Collections.ObjectModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Stores Unit preferences for particular Profiles.
    /// </summary>
    public class VizUnitCategorySettings : ObservableCollection<VizUnitCategorySettings.SettingsEntry>
    {
        /// <summary>
        /// Holds stored values.
        /// </summary>
        public class SettingsEntry
        {
            public string UnitCategoryId;
            public string UnitName;

            public bool UseCustomSettings;

            /// <summary>
            /// UseScientificBelow and UseScientificAbove are plain ints; their meaning is set by
            /// the consumer.
            /// </summary>
            public int MaxDecimalPlaces;
            public int UseScientificBelow;
            public int UseScientificAbove;
        }
    }
}
