/*
 * Filters and indexes the leaf values of a VizTypeNode tree for comparison.
 * SetSessionConfiguration fills four skip lists from comparer settings XML. Flatten then collects
 * every VizTypeSingle in the tree, assigns its unit category, drops those that HasToBeSkipped
 * rejects and keys the rest by PathnameFromDoc. The skip rules live in instance state, so
 * configuration must come before Flatten to take effect; with no configuration, nothing is
 * skipped.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Unity;

namespace DORDANOR.VELLELIO.Lab.DataTypes.DataTypes.Comparer
{
    public class VizDocumentFlattener
    {
        public const string VizTypesToSkipAttributeKey = "VizTypesToSkip";
        public const string QuantitiesToSkipAttributeKey = "QuantitiesToSkip";
        public const string ComponentsToSkipAttributeKey = "ComponentsToSkip";
        public const string ConnectorsToSkipAttributeKey = "ConnectorsToSkip";

        public IUnityContainer UnityContainer;
        /// <summary>
        /// These skip lists are filled only by SetSessionConfiguration; each call appends, and
        /// nothing clears them.
        /// </summary>
        private readonly List<string> _componentsToSkip;
        private readonly List<string> _vizTypesToSkip;
        private readonly List<string> _quantitiesToSkip;
        /// <summary>
        /// Maps a component TypeID to connector entries; a value is skipped when any entry contains
        /// its ID as a substring.
        /// </summary>
        private readonly Dictionary<string, List<string>> _connectorsToSkip;

        public VizDocumentFlattener()
        {
            _componentsToSkip = new List<string>();
            _vizTypesToSkip = new List<string>();
            _quantitiesToSkip = new List<string>();
            _connectorsToSkip = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Wraps the live list, so later configuration calls show through a view returned earlier.
        /// </summary>
        internal ReadOnlyCollection<string> ComponentsToSkip => new ReadOnlyCollection<string>(_componentsToSkip);

        /// <summary>
        /// Allows to populate a list with all VizTypeSingle objects in a given VizTypeNode object, mapped via the path name.
        /// </summary>
        /// <param name="document">the root to process</param>
        /// <returns>dict with all single objects</returns>
        public Dictionary<string, VizTypeSingle> Flatten(VizTypeNode document)
        {
            List<VizTypeSingle> vizTypes = new List<VizTypeSingle>();
            // Unit categories are assigned to every single value, including the ones filtered out
            // below.
            foreach (VizTypeSingle element in document.OfType<VizTypeSingle>())
            {
                //only needed for values (proplist)
                element.AssignUnitCategory();
                vizTypes.Add(element);
            }

            // ToDictionary throws ArgumentException if two kept values share the same
            // PathnameFromDoc.
            return vizTypes.Where(element => !HasToBeSkipped(element)).ToDictionary(element => element.PathnameFromDoc);
        }

        private bool HasToBeSkipped(VizTypeSingle vizType)
        {
            // Component, connector and type-name rules are checked first; the unit lookup runs
            // only when none of them matched.
            VizTypeComponent surroundingComponent = vizType.TryGetTaggedParent("Component") as VizTypeComponent;
            if (surroundingComponent != null && _componentsToSkip.Contains(surroundingComponent.TypeID))
                return true;


            if (surroundingComponent != null && _connectorsToSkip.Keys.Contains(surroundingComponent.TypeID)
                && _connectorsToSkip[surroundingComponent.TypeID].Any(el => el.Contains(vizType.ID)))
                return true;

            if (_vizTypesToSkip.Contains(vizType.GetType().Name))
                return true;

            // Skips the value when its OrigUnit is a suitable unit of a group whose key is listed.
            // For example, QuantitiesToSkip "Mass" drops a value in "kg" if "kg" belongs to the
            // Mass group.
            return UnitManager.Manager.Groups
                .SelectMany(kvp => kvp.Value.SuitableUnits, (kvp, unit) => new {kvp, unit})
                .Where(b => vizType.OrigUnit == b.unit.Name)
                .Select(b => b.kvp)
                .Any(kvp => _quantitiesToSkip.Contains(kvp.Key));
        }
        
        public void SetSessionConfiguration(XDocument configuration)
        {
            // A null document or a missing element leaves all skip lists unchanged.
            XElement vizAttributes = configuration?.Element("HdmbComparerSettings")?.Element("VizTypeNodeComparerSettings");
            if (vizAttributes != null)
            {
                XAttribute componentsToSkip = vizAttributes.Attribute(ComponentsToSkipAttributeKey);
                if (componentsToSkip != null)
                {
                    string value = componentsToSkip.Value;
                    // Attribute values are semicolon-separated lists, so "A;B" adds both A and B.
                    _componentsToSkip.AddRange(value.Split(';'));
                }

                XAttribute vizTypesToSkip = vizAttributes.Attribute(VizTypesToSkipAttributeKey);
                if (vizTypesToSkip != null)
                {
                    string value = vizTypesToSkip.Value;
                    _vizTypesToSkip.AddRange(value.Split(';'));
                }

                XAttribute quantitiesToSkip = vizAttributes.Attribute(QuantitiesToSkipAttributeKey);
                if (quantitiesToSkip != null)
                {
                    string value = quantitiesToSkip.Value;
                    _quantitiesToSkip.AddRange(value.Split(';'));
                }

                XAttribute connectorsToSkip = vizAttributes.Attribute(ConnectorsToSkipAttributeKey);
                if (connectorsToSkip != null)
                {
                    string[] connectorTypesToSkip = connectorsToSkip.Value.Split(';');
                    foreach (string s in connectorTypesToSkip)
                    {
                        // Entries read "Component:c1,c2". An entry without a colon uses the whole
                        // text as both the key and the single connector.
                        string component = s.Split(':').First();
                        List<string> connectors = s.Split(':').Last().Split(',').ToList();
                        // Dictionary.Add throws if the same component appears twice, whether
                        // within one attribute or across calls.
                        _connectorsToSkip.Add(component, connectors);
                    }
                }
            }
        }
    }
}
