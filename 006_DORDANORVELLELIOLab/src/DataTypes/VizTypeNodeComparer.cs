using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using Prism.Events;
using Unity;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Compares two VizTypeNodes. Returns a report about all differences between the two compared node trees.
    /// </summary>
    public class VizTypeNodeComparer : IEqualityComparer<VizTypeNode>
    {
        /// <summary>
        /// Key to the root entry named HdmbComparerSettings in the txt session configuration file.
        /// </summary>
        public const string HdmbComparerSettingsKey = "HdmbComparerSettings";
        /// <summary>
        /// Key to the root entry named VizTypeNodeComparerSettings in the txt session configuration file.
        /// </summary>
        public const string VizTypeNodeComparerSettingsKey = "VizTypeNodeComparerSettings";

        /// <summary>
        /// Injected UnityContainer for dependency injection purposes.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [Dependency]
        public IUnityContainer UnityContainer;

        /// <summary>
        /// Injected <see cref="IEventAggregator"/> instance through dependency injection.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [Dependency]
        public IEventAggregator EventAggregator;

        /// <summary>
        /// Injected <see cref="IHdmbReportingStrategy"/> instance through dependency injection.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [Dependency]
        public IHdmbReportingStrategy ReportingStrategy;
       
        private IVizTypeComparerFactory _factory;
        private DataTypes.Comparer.VizDocumentFlattener _vizDocFlattener;

        /// <summary>
        /// Set in txt session configuration passed settings. They are needed during comparison steps.
        /// </summary>
        /// <param name="configuration"></param>
        public void SetSessionConfiguration(XDocument configuration)
        {
            // Must be called before Equals, which needs both the factory and the flattener.
            _factory = new VizTypeComparerFactory(null,configuration);
            _vizDocFlattener = UnityContainer.Resolve<DataTypes.Comparer.VizDocumentFlattener>();
            _vizDocFlattener.SetSessionConfiguration(configuration);
        }

        /// <see cref="IEqualityComparer{VizTypeNode}"/>
        public bool Equals(VizTypeNode reference, VizTypeNode target)
        {
            // Flattening maps each leaf value by a key. The keys decide which reference and target
            // entries are paired.
            var referenceDict = _vizDocFlattener.Flatten(reference);
            var targetDict = _vizDocFlattener.Flatten(target);
            // The flattened target is published before any comparison runs.
            EventAggregator.GetEvent<DataTypes.Comparer.HdmbTargetDataAvailable>().Publish(targetDict);

            var entriesBefore = ReportingStrategy.GetReport().Count;
            CompareElementAvailability(referenceDict, targetDict);
            CompareElementEquality(referenceDict, targetDict);
            // The result depends only on the entries added to the reporting strategy by this call.
            return ReportingStrategy.GetReport().Count == entriesBefore;
        }

        private void CompareElementEquality(IDictionary<string, VizTypeSingle> referenceList,
            IDictionary<string, VizTypeSingle> targetList)
        {
            foreach (var element in referenceList)
            {
                VizTypeSingle searchedItem;
                if (targetList.TryGetValue(element.Key, out searchedItem))
                {
                    var comparer = _factory.CreateEqualityComparer(element.Value);
                    // A difference is reported with the condition used. That condition is null for
                    // string, bool and long comparers.
                    if(!comparer.Equals(element.Value,searchedItem))
                        ReportingStrategy.AddReportEntry(ReportingReason.ValuesDifferent, element.Value, searchedItem, (comparer as VizTypeSingleComparer)?.ComparisonCondition);
                }
                
            }
        }

        private void CompareElementAvailability(IDictionary<string, VizTypeSingle> referenceList,
            IDictionary<string, VizTypeSingle> targetList)
        {
            // Keys only in the reference are reported as MissingInTarget. Keys only in the target
            // are reported as MissingInReference.
            var tmpQuery = from element in referenceList.Keys
                where !targetList.Keys.Contains(element)
                select element;
            var missingKeys = tmpQuery.ToArray();
            foreach (var key in missingKeys)
            {
                ReportingStrategy.AddReportEntry(ReportingReason.MissingInTarget, referenceList[key], null, null);
            }

            tmpQuery = from element in targetList.Keys
                where !referenceList.Keys.Contains(element)
                select element;
            missingKeys = tmpQuery.ToArray();
            foreach (var key in missingKeys)
            {
                ReportingStrategy.AddReportEntry(ReportingReason.MissingInReference, null, targetList[key], null);
            }
        }
        /// <see cref="IEqualityComparer{VizTypeNode}"/>
        public int GetHashCode(VizTypeNode obj)
        {
            return obj.GetHashCode();
        }

        public IList<ReportEntry> GetReport () 
        {
            return ReportingStrategy.GetReport();
        }
    }
}
