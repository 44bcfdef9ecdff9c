using System;
using System.Xml.Linq;
using HdmbComparer.Events;
using Prism.Events;
using Unity;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;

namespace HdmbComparer.Configuration
{
    /// <summary>
    /// Provides access to the comparer settings.
    /// </summary>
    public class ComparerSettingsProvider : IComparerSettingsProvider, IDisposable
    {
        /// <summary>
        /// Constant tag name for <see cref="ComparerAccuracySetting"/> collection.
        /// </summary>
        private const string ComparerAccuracySettingsKey = "ComparerAccuracySettings";

        /// <summary>
        /// Constant tag name for root <see cref="HdmbComparerSettings"/>.
        /// </summary>
        private const string HdmbComparerSettingsKey = "HdmbComparerSettings";

        /// <summary>
        /// Constant tag name for <see cref="ComparerAccuracySetting.UnitCategory"/>.
        /// </summary>
        private const string ComparerUnitCategoryAttributeKey = "UnitCategory";

        /// <summary>
        /// Constant tag name for <see cref="ComparerAccuracySetting.Accuracy"/>.
        /// </summary>
        private const string ComparerAccuracyValueKey = "Accuracy";

        /// <summary>
        /// Constant tag name for <see cref="ComparerAccuracySetting.Unit"/>.
        /// </summary>
        private const string ComparerAccuracyUnitKey = "Unit";

        /// <summary>
        /// Constant tag name for <see cref="ComparerAccuracySetting.ConsiderAsZeroThreshold"/>.
        /// </summary>
        private const string ConsiderAsZeroThresholdKey = "ConsiderAsZeroThreshold";

        /// <summary>
        /// Constant tag name for <see cref="ComparerAccuracySetting"/>.
        /// </summary>
        private const string ComparerAccuracySettingKey = "ComparerAccuracySetting";

        /// <summary>
        /// Constant tag name for <see cref="NodeComparerSettings"/> collection.
        /// </summary>
        private const string NodeComparerSettingsKey = "VizTypeNodeComparerSettings";

        /// <summary>
        /// Constant tag name for <see cref="NodeComparerSettings.ComponentsToSkip"/>.
        /// </summary>
        private const string ComponentsToSkipKey = "ComponentsToSkip";

        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger _logger;
        private HdmbComparerSettings _currentSettings;

        /// <summary>
        /// Creates a new instance and subscribes to settings changes.
        /// </summary>
        public ComparerSettingsProvider(IUnityContainer unityContainer)
        {
            _logger = unityContainer.Resolve<ILogger>();
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            // The provider only learns settings through this event, so settings published before
            // construction are not seen and the current settings stay null until the next publish.
            _eventAggregator.GetEvent<ComparerSettingsChanged>().Subscribe(OnComparerSettingsLoaded);
        }

        /// <summary>
        /// Raised when new settings have been loaded.
        /// </summary>
        /// <param name="args">Provides the loaded settings.</param>
        internal void OnComparerSettingsLoaded(ComparerSettingsChangedEventArgs args)
        {
            // A null payload clears the current settings; logging is skipped because the document
            // builder reads them.
            _currentSettings = args.ComparerSettings;
            if (_currentSettings != null)
            {
                _logger.Info($"New settings loaded: {GetCurrentHdmbComparerSettingsAsDocument()}");
            }
        }

        /// <summary>
        /// Unregister instance from event aggregator.
        /// </summary>
        public void Dispose()
        {
            // Without unsubscribing, the aggregator could keep invoking this handler after
            // disposal.
            _eventAggregator.GetEvent<ComparerSettingsChanged>().Unsubscribe(OnComparerSettingsLoaded);
        }

        /// <summary>
        /// Gets the current <see cref="HdmbComparerSettings"/>.
        /// </summary>
        /// <returns>The current <see cref="HdmbComparerSettings"/>.</returns>
        public HdmbComparerSettings GetCurrentHdmbComparerSettings()
        {
            // Returns null until a ComparerSettingsChanged event with settings has arrived.
            return _currentSettings;
        }

        /// <summary>
        /// Gets the current <see cref="HdmbComparerSettings"/> as XDocument.
        /// </summary>
        /// <returns>Returns the current <see cref="HdmbComparerSettings"/> as <see cref="XDocument"/>.</returns>
        public XDocument GetCurrentHdmbComparerSettingsAsDocument()
        {
            // The XML mirrors the XmlSerializer layout of HdmbComparerSettings, so element and
            // attribute names here must match the attributes in ComparerSettingsSerDe.
            var document = new XDocument();

            var hdmbComparerSettingsElement = new XElement(HdmbComparerSettingsKey);
            var vizTypeNodeComparerSettingsElement = new XElement(NodeComparerSettingsKey);
            // Requires current settings with non-null NodeComparerSettings; called before settings
            // are loaded this dereferences null.
            vizTypeNodeComparerSettingsElement.Add(new XAttribute(ComponentsToSkipKey, _currentSettings.NodeComparerSettings.ComponentsToSkip));
            hdmbComparerSettingsElement.Add(vizTypeNodeComparerSettingsElement);

            var comparerAccuracySettingsElement = new XElement(ComparerAccuracySettingsKey);
            // An empty accuracy list still produces an empty ComparerAccuracySettings element.
            foreach (var accuracySetting in _currentSettings.AccuracySettings)
            {
                var comparerAccuracySettingElement = new XElement(ComparerAccuracySettingKey);
                comparerAccuracySettingElement.Add(new XAttribute(ComparerUnitCategoryAttributeKey, accuracySetting.UnitCategory));
                comparerAccuracySettingElement.Add(new XAttribute(ComparerAccuracyValueKey, accuracySetting.Accuracy));
                comparerAccuracySettingElement.Add(new XAttribute(ComparerAccuracyUnitKey, accuracySetting.Unit));
                comparerAccuracySettingElement.Add(new XAttribute(ConsiderAsZeroThresholdKey, accuracySetting.ConsiderAsZeroThreshold));
                comparerAccuracySettingsElement.Add(comparerAccuracySettingElement);
            }
            hdmbComparerSettingsElement.Add(comparerAccuracySettingsElement);

            document.Add(hdmbComparerSettingsElement);

            return document;
        }
    }
}
