/*
 * Keyed configuration collection of component file locations, using each element's ComponentType
 * as the key, with add, remove and clear entries allowed in the file.
 */
using System.Configuration;

namespace DORDANOR.Common.Core.Configuration
{
    public class PathSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ComponentFileLocationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ComponentFileLocationElement)element).ComponentType;
        }

        public override ConfigurationElementCollectionType CollectionType => ConfigurationElementCollectionType.AddRemoveClearMap;

        public void AddElement(ComponentFileLocationElement element)
        {
            BaseAdd(element);
        }

        public ComponentFileLocationElement GetElement(string key)
        {
            // Returns null when no element has the given key, or when the stored element is not a
            // ComponentFileLocationElement.
            return BaseGet(key) as ComponentFileLocationElement;
        }
    }
}
