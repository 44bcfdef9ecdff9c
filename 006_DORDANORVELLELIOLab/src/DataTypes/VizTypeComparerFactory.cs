using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Creates <see cref="IEqualityComparer"/> instances for comparing VizType instances and returns the needed <see cref="ComparisonCondition"/>.
    /// </summary>
    public class VizTypeComparerFactory : IVizTypeComparerFactory
    {
        private ComparisonCondition _defaultComparison;
        private Dictionary<string, ComparisonCondition> _accuraciesPerUnitCategory;
        private Dictionary<Type, Type> _comparerTypePerVizType;

        /// <summary>
        /// Key for a list of items defining a customized comparison accuracy per Unit Category.
        /// </summary>
        public const string ComparerAccuracySettingsKey = "ComparerAccuracySettings";
        /// <summary>
        /// Key to the root entry named HdmbComparerSettings to txt session configuration file.
        /// </summary>
        public const string HdmbComparerSettingsKey = "HdmbComparerSettings";
        /// <summary>
        /// Key for an item, parent to a UnitCategory attribute and accuracy value.
        /// </summary>
        public const string ComparerAccuracySettingKey = "ComparerAccuracySetting";
        /// <summary>
        /// Key to the UnitCategory attribute name in a item of comparer accuracy settings in the txt session configuration file. It is the name to Unit Category setting value.
        /// </summary>
        public const string ComparerUnitCategoryAttributeKey = "UnitCategory";
        /// <summary>
        /// Key to the value for the accuracy attribute name in an item of comparer accuracy settings in the txt session configuration file. It is the value to the <see cref="ComparerUnitCategoryAttributeKey"/>.
        /// </summary>
        public const string ComparerAccuracyValueKey = "Accuracy";
        /// <summary>
        /// Key to the value for the unit of the accuracy attribute name in an item of comparer accuracy settings in the txt session configuration file.
        /// </summary>
        public const string ComparerAccuracyUnitKey = "Unit";
        /// <summary>
        /// Key to the value for the accuracy attribute name in the txt session configuration file. Values in both compared instances below the given threshold are considered as zero.
        /// </summary>
        public const string ConsiderAsZeroThresholdKey = "ConsiderAsZeroThreshold";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="defaultComparison">The <see cref="ComparisonCondition"/> to take, if no <paramref name="configuration"/> was passed. If this also is null, a default value will be taken.</param>
        /// <param name="configuration"></param>
        public VizTypeComparerFactory(ComparisonCondition defaultComparison, XDocument configuration)
        {
            // Any "default" entry in the configuration overrides this value during
            // SetSessionConfiguration.
            _defaultComparison = defaultComparison ?? ComparisonCondition.DefaultAccuracy;
            SetSessionConfiguration(configuration);
            CreateComparerPerVizTypeList();
        }

        /// <summary>
        /// Only these exact runtime types are supported. Any other VizTypeSingle subclass throws
        /// KeyNotFoundException in CreateEqualityComparer.
        /// </summary>
        private void CreateComparerPerVizTypeList()
        {
            _comparerTypePerVizType = new Dictionary<Type, Type>
            {
                [typeof(VizTypeString)] = typeof(VizTypeStringComparer),
                [typeof(VizTypeBool)] = typeof(VizTypeBoolComparer),
                [typeof(VizTypeLong)] = typeof(VizTypeLongComparer),
                [typeof(VizTypeFloat)] = typeof(VizTypeFloatComparer),
                [typeof(VizTypeDouble)] = typeof(VizTypeDoubleComparer)
            };
        }

        /// <summary>
        /// Accuracies per Unit Category name.
        /// </summary>
        public IReadOnlyDictionary<string, ComparisonCondition> AccuraciesPerUnitCategory => _accuraciesPerUnitCategory;

        private void SetSessionConfiguration(XDocument configuration)
        {
            _accuraciesPerUnitCategory = new Dictionary<string, ComparisonCondition>();
            if (configuration == null) return;
            var hdmbComparerSettings = configuration.Element(HdmbComparerSettingsKey);
            if (hdmbComparerSettings == null) return;

            var valueSettingsElement = hdmbComparerSettings.Element(ComparerAccuracySettingsKey);
            if (valueSettingsElement == null) return;

            foreach (var element in valueSettingsElement.Elements(ComparerAccuracySettingKey))
            {
                // Each setting must carry UnitCategory, Accuracy and Unit attributes, or a
                // NullReferenceException is thrown. ConsiderAsZeroThreshold is optional. Numbers
                // are parsed with the invariant culture, for example "0.01".
                var unitCategoryName = element.Attribute(ComparerUnitCategoryAttributeKey).Value;
                var accuracy = Convert.ToDouble(element.Attribute(ComparerAccuracyValueKey).Value,
                    CultureInfo.InvariantCulture);
                var unit = element.Attribute(ComparerAccuracyUnitKey).Value;
                var thresholdElement = element.Attribute(ConsiderAsZeroThresholdKey);
                double? threshold = thresholdElement == null
                    ? null
                    : (double?)Convert.ToDouble(thresholdElement.Value, CultureInfo.InvariantCulture);
                // The reserved category name "default" replaces the fallback condition instead of
                // being stored per category.
                if (unitCategoryName == "default")
                {
                    _defaultComparison = new ComparisonCondition(accuracy, unit, threshold);
                }
                else
                {
                    // Adding the same unit category twice throws ArgumentException.
                    _accuraciesPerUnitCategory.Add(unitCategoryName, new ComparisonCondition(accuracy, unit, threshold));
                }
            }
        }

        /// <see cref="IVizTypeComparerFactory.CreateEqualityComparer"/>
        public IEqualityComparer CreateEqualityComparer(VizTypeSingle vizType)
        {
            // Requires vizType.UnitCategory to be non-null.
            var comparisonCondition = GetComparisonConditionForUnitCategoryName(vizType.UnitCategory.Id);
            var comparerType = _comparerTypePerVizType[vizType.GetType()];
            IEqualityComparer comparer;

            // Only the float and double comparers accept a condition. The others use their
            // parameterless constructors.
            if (comparisonCondition != null && (comparerType == typeof(VizTypeFloatComparer) ||
                                                comparerType == typeof(VizTypeDoubleComparer)))// comparerType is VizTypeFloat- or DoubleComparer
            {
                comparer = Activator.CreateInstance(comparerType, comparisonCondition) as IEqualityComparer;
            }
            else
            {
                comparer = Activator.CreateInstance(comparerType) as IEqualityComparer;
            }

            return comparer;
        }

        /// <summary>
        /// An unknown category falls back to the default condition.
        /// </summary>
        private ComparisonCondition GetComparisonConditionForUnitCategoryName(string unitCategoryName)
        {
            if (!_accuraciesPerUnitCategory.ContainsKey(unitCategoryName))
                return _defaultComparison;
            return _accuraciesPerUnitCategory[unitCategoryName];
        }

        /// <see cref="IVizTypeComparerFactory.GetComparisonConditionForId"/>
        public ComparisonCondition GetComparisonConditionForId(string id)
        {
            var unitCategory = UnitManager.GetUnitCategoryById(null, id);
            // An ID with no known unit category resolves to the "default" name. That falls back to
            // the default condition unless "default" has its own per-category entry.
            return GetComparisonConditionForUnitCategoryName(unitCategory != null ? unitCategory.Id : "default");
        }
        
    }
}
