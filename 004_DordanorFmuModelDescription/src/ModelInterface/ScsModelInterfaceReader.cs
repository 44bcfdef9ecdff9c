/*
 * Reads the model interface from an SCS file. It keeps the controller groups whose ID starts with
 * "COM" and whose ExportConnector property equals 1, and turns each one into a
 * ModelConnectorDescription. Missing properties fall back to defaults instead of failing: text
 * becomes empty and numbers become 0. Unit text is normalized so that it can match the names in
 * the unit repository.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dordanor.Diagnostics;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Fmu.ModelDescription.ModelDefinition;
using Dordanor.Io.NeutralFile;
using Dordanor.Vellelio.Io.ScsFileAccess;
using Dordanor.Vellelio.Io.ScsFileAccess.Filters;
using Unity;

namespace Dordanor.Fmu.ModelDescription.ModelInterface
{
    public class ScsModelInterfaceReader : IModelInterfaceReader
    {
        /// <summary>
        /// Maps symbols to ASCII. For example, "m³" becomes "m3", "m^2" becomes "m2", "°C" becomes
        /// "degC" and "µm" becomes "um". The results must match the names in
        /// UnitDescriptionRepository, because the factory looks up units by this string.
        /// </summary>
        private static readonly Dictionary<string, string> CharacterReplacementDictionary =
            new Dictionary<string, string>
                {{"°", "deg"}, {"²", "2"}, {"³", "3"}, {"^2", "2"}, {"^3", "3"}, {"µ", "u"}};

        /// <summary>
        /// Dot decimal separator and no grouping, so 1234.5 becomes "1234.5" whatever the current
        /// culture is.
        /// </summary>
        private static readonly NumberFormatInfo NumberFormat =
            new NumberFormatInfo {NumberDecimalSeparator = ".", NumberGroupSeparator = ""};

        [Dependency]
        public ILogger Logger { get; set; }

        public IEnumerable<ModelConnectorDescription> Read(IDataSource dataSource)
        {
            Logger?.Info(CallerMemberInfo.Create(),
                $"Try to read the model interface from data source {dataSource.FileName}.");
            var reader = new ScsFileAnalyzer(scsFile: new ScsFile(fileName: dataSource.FileName));
            // ExportConnector must be present and exactly 1. A group with 0, a group with another
            // value, and a group without the property are all left out.
            Predicate<IObjectGroup> filterComAndExportEnabled = GroupFilters.And(
                GroupFilters.ControllerId(filterFunction: id => id.StartsWith(value: "COM")),
                GroupFilters.ContainsProperty(name: "ExportConnector",
                    filterFunction: value => value.HasValue && value.Value == 1d));
            // ToList reads and converts every group before the success message is logged.
            var result = reader.FindControllers(selectFunction: group => filterComAndExportEnabled(group))
                               .Select(selector: ConvertToModelConnectorDescription)
                               .ToList();
            Logger?.Info(CallerMemberInfo.Create(),
                $"Successfully read the model interface from data source {dataSource.FileName}.");
            return result;
        }

        private static ModelConnectorDescription ConvertToModelConnectorDescription(IObjectGroup group)
        {
            return new ModelConnectorDescription
                {ConnectorType = (int) GetNumericPropertyValue(key: "IST_EINGANG", group: group, defaultValue: 0d) != 0 ?
                    ModelConnectorType.Input : ModelConnectorType.Output,
                 DefaultValue = GetNumericPropertyValue(key: "DEFAULT_VALUE", group: group, defaultValue: 0d).ToString(provider: NumberFormat),
                 Description = GetTextualPropertyValue(key: "Comment", group: group),
                 Name = GetTextualPropertyValue(key: "ID", group: group),
                 Unit = RemoveSpecialCharacters(value: GetTextualPropertyValue(key: "EINHEIT", group: group))
                };
        }

        /// <summary>
        /// Applies every replacement in turn to the running result. An empty string comes back as
        /// it is.
        /// </summary>
        private static string RemoveSpecialCharacters(string value)
        {
            foreach(var specialCharacter in CharacterReplacementDictionary.Keys)
            {
                if(value.Contains(value: specialCharacter))
                    value = value.Replace(oldValue: specialCharacter,
                        newValue: CharacterReplacementDictionary[key: specialCharacter]);
            }
            return value;
        }

        /// <summary>
        /// The NaN default applies only when the caller gives none. Both callers here pass 0.
        /// </summary>
        private static double GetNumericPropertyValue(string key, IObjectGroup group, double defaultValue = double.NaN)
        {
            var numericValue = group.GetFirstNumericValueOrNull(designator: key);
            return numericValue?.Value ?? defaultValue;
        }

        /// <summary>
        /// Gives "" when the property is missing, so the callers never get null.
        /// </summary>
        private static string GetTextualPropertyValue(string key, IObjectGroup group, string defaultValue = "")
        {
            var textValue = group.GetFirstTextValueOrNull(designator: key);
            return textValue?.Value ?? defaultValue;
        }
    }
}
