using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// The manager for units.
    /// </summary>
    public class UnitManagerVELLELIO : IUnitManager
    {
        /// <summary>
        /// An access to all unit groups this encapsulates
        /// </summary>
        public Dictionary<string, UnitGroup> Groups { get; private set; }
        /// <summary>
        /// An access to all unit categories this encapsulates
        /// </summary>
        public Dictionary<string, UnitCategory> Categories { get; private set; }

        private readonly VizUnitManager _vellelioUnitSystem = new VizUnitManager();

        private readonly Dictionary<string, Unit> _units = new Dictionary<string, Unit>();

        /// <summary>
        /// Initializes the unit manager, by loading the units and unit categories
        /// </summary>
        public UnitManagerVELLELIO()
        {
            // Groups and _units must be filled first, because categories look up their group and
            // default unit there.
            LoadGroupsNUnits();
            LoadCategories();
        }

        private void LoadGroupsNUnits()
        {
            Groups = new Dictionary<string, UnitGroup>();
            _vellelioUnitSystem.LoadGroupsNUnits(Groups, _units);
        }

        private void LoadCategories()
        {
            Categories = new Dictionary<string, UnitCategory>();

            //get the path of the executable
            var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The file is resolved next to the executing assembly. XElement.Load throws if it is
            // missing or malformed.
            var xDoc = XElement.Load(Path.Combine(exePath, "UnitCategoriesDictionary.xml"));
            var entries = xDoc.Elements("category").Select(c => c);
            foreach (var categoryNode in entries)
            {
                // create the unit category with the name of the unit group and with attached attribute
                var name = categoryNode.Attribute("name").Value;
                var groupName = categoryNode.Attribute("unitgroup").Value;
                string defaultUnitName = "";
                var atDef = categoryNode.Attribute("defaultUnit");
                if (atDef != null)
                {
                    defaultUnitName = atDef.Value;
                }
                // Entries naming an unknown group are skipped without a log entry.
                if (Groups.ContainsKey(groupName) )
                {
                    // if the group is a known one
                    UnitCategory unitCategory;
                    // Repeated names merge into one category. The first entry's group and default
                    // unit win; later entries only add attributes.
                    if (Categories.ContainsKey(name))
                    {
                        unitCategory = Categories[name];
                    }
                    else
                    {
                        unitCategory = new UnitCategory(name, Groups[groupName]);
                       
                        // An empty defaultUnit, or one that is not a key in _units, keeps the
                        // group's default.
                        if (!string.IsNullOrEmpty(defaultUnitName) && _units.ContainsKey(defaultUnitName))
                        {
                            unitCategory.CurrentUnit.Value = _units[defaultUnitName];
                        }
                       
                        Categories.Add(name, unitCategory);
                    }

                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    var atb = categoryNode.Attribute("info1");
                    if (atb != null)
                    {
                        info1 = atb.Value;
                    }
                    atb = categoryNode.Attribute("info2");
                    if (atb != null)
                    {
                        info2 = atb.Value;
                    }
                    // info1 and info2 default to empty strings when the attributes are absent.
                    var viztAttr = new UnitCategoryAttributes(groupName, info1, info2);
                    unitCategory.Attributes.Add(viztAttr);
                }

                
            }
        }
        private static char[] AT_CSV_SEPARATORS = new[] { ',', ' ' };

        #region IUnitManager implementation

        /// <summary>
        /// Converts a double value from the source unit to the target unit
        /// </summary>
        /// <param name="sourceValue">the double value to convert</param>
        /// <param name="groupName">the unit group</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <param name="targetUnit">the target unit</param>
        /// <returns>the converted double value</returns>
        public double Convert(double sourceValue, string groupName, string sourceUnit, string targetUnit)
        {
            //convert through the unit system
            if (Groups.ContainsKey(groupName))
            {
                return _vellelioUnitSystem.Convert(sourceValue, groupName, sourceUnit, targetUnit);
            }
            // An unknown group is logged as a warning, and the value comes back unchanged.
            Logger.GetCurrentClassLogger()
                .Warn(string.Format("The group name to convert '{0}' was not found. Conversion from {1} to {2} impossible - returning source value {3}", groupName, sourceUnit, targetUnit, sourceValue));
            return sourceValue;
        }

        /// <summary>
        /// Converts a double value from the source unit to the target unit
        /// </summary>
        /// <param name="sourceValue">the double value to convert</param>
        /// <param name="category">the category used to determine the unit group name and implicity the target unit</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <returns>the converted double value</returns>
        public double Convert(double sourceValue, UnitCategory category, string sourceUnit)
        {
            
            // A null category or a category without a current unit returns the value unconverted.
            if (category!=null && category.CurrentUnit!=null && category.CurrentUnit.Value!=null)
            {

                //convert through the unit system

               return _vellelioUnitSystem.Convert(sourceValue, category, sourceUnit);
 
            }
            // no current unit nor unit category
            return sourceValue;
        }

        /// <summary>
        /// Converts an array of double values from the source unit to the target unit
        /// </summary>
        /// <param name="sourceValueArray">the collection double values to convert</param>
        /// <param name="groupName">the unit group</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <param name="targetUnit">the target unit</param>
        /// <returns>the array of converted double values</returns>
        public double[] Convert(double[] sourceValueArray, string groupName, string sourceUnit, string targetUnit)
        {

            //convert through the unit system
            if (Groups.ContainsKey(groupName))
            {
                return _vellelioUnitSystem.ConvertArray(sourceValueArray, groupName, sourceUnit, targetUnit);

            }
            // An unknown group returns the same array instance, not a copy.
            Logger.GetCurrentClassLogger()
                .Warn(string.Format("The group name to convert '{0}' was not found. Conversion from {1} to {2} impossible - returning source value", groupName, sourceUnit, targetUnit));
            return sourceValueArray;
        }
        /// <summary>
        /// Converts an array of double values from the source unit to the target unit
        /// </summary>
        /// <param name="sourceValueArray">the collection double values to convert</param>
        /// <param name="category">the category used to determine the unit group name and implicity the target unit</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <returns>the array of converted double values</returns>
        public double[] Convert(double[] sourceValueArray, UnitCategory category, string sourceUnit)
        {

            return _vellelioUnitSystem.ConvertArray(sourceValueArray, category, sourceUnit);
           
        }
        /// <summary>
        /// Obtains the unit group by it's name
        /// </summary>
        /// <param name="groupName">the name of the unit group to obtain</param>
        /// <returns></returns>
        public UnitGroup GetUnitGroupByGroupName(string groupName)
        {
            if (Groups.ContainsKey(groupName))
            {
                return Groups[groupName];
            }
            return null;
        }
        /// <summary>
        /// Obtains the first unit category matching the group attributes
        /// </summary>
        /// <param name="groupAtts">the attributes to match</param>
        /// <returns>the first matching unit category, otherwise null</returns>
        public UnitCategory GetUnitCategoryByGroup(UnitCategoryAttributes groupAtts)
        {
            // All matching categories are collected. Only the first one in enumeration order of
            // Categories is returned.
            var cat = Categories
                .Where(kvp => kvp.Value.Matches(groupAtts))
                .ToDictionary(p => p.Key, p => p.Value);
            if (cat.Count > 0)
            {
                // because formatting has to be identical within viztypes,use the first match
                // this means, if you define  time_day as "d","day",...time_day and time_s as "s","seconds" have to be identical
                // however, once viztypes were generated, changings in formatting / unitselection can only be done by the viz , not by VizDM-generated files (Model.cs)
                return cat.Values.First();
            }
            return null;

        }


        #endregion

        #region unit category settings




        /// <summary>
        /// Loads the unitcategory settings settings
        /// </summary>
        /// <param name="settings">the settings that should be loaded</param>
        public void LoadUnitCategorySettings(VizUnitCategorySettings settings)
        {
            foreach (var s in settings)
            {
                UnitCategory c;
                // Unknown category ids in the settings are ignored.
                Categories.TryGetValue(s.UnitCategoryId, out c);
                if (c != null)
                {
                    c.UseCustomizedSettings.Value = s.UseCustomSettings;
                    Unit u = null;
                    // An unknown unit name keeps the category's current unit.
                    if (_units.ContainsKey(s.UnitName))
                    {
                        u = _units[s.UnitName];
                    }
                    if (u != null)
                    {
                        c.CurrentUnit.Value = u;
                    }
                    // Without custom settings the stored numbers are not applied, so the category
                    // keeps its present values.
                    if (s.UseCustomSettings)
                    {
                        c.MaxDecimalPlaces.Value = s.MaxDecimalPlaces;
                        c.UseScientificAbove.Value = s.UseScientificAbove;
                        c.UseScientificBelow.Value = s.UseScientificBelow;
                    }
                }
            }

        }

        /// <summary>
        /// Persists the unitcategory settings to the settings
        /// </summary>
        /// <param name="settings">the settings to save to</param>
        public void PersistUnitCategorySettings(VizUnitCategorySettings settings)
        {
            // The settings are cleared first, then exactly one entry is written per category.
            settings.Clear();
            foreach (var cat in Categories.Values)
            {
                var s = new VizUnitCategorySettings.SettingsEntry();
                s.UnitCategoryId = cat.Id;
                s.UseCustomSettings = cat.UseCustomizedSettings.Value;
                s.UnitName = cat.CurrentUnit.Value.Name;
                s.MaxDecimalPlaces = cat.MaxDecimalPlaces.Value;
                s.UseScientificAbove = cat.UseScientificAbove.Value;
                s.UseScientificBelow = cat.UseScientificBelow.Value;
                settings.Add(s);
            }
        }
        #endregion
    }
}
