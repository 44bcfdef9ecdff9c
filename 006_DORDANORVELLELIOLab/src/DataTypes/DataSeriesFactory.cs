/*
 * Creates typed data series and prepares each one with a display name, an ID that is unique within
 * this factory and a normalized unit before copying in the values. Every Create method constructs
 * the series and passes it to InitializeDataSeries, which applies name, ID and unit handling in
 * that order. The unnamed-series counter, the cached default name and the per-name ID counts all
 * live in the instance, so separate factories can issue the same IDs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class DataSeriesFactory : IDataSeriesFactory
    {
        private int _uniqueSeriesIndex;
        private readonly Func<string> _defaultSeriesNameResolveFunction;
        private string _defaultSeriesName;
        private readonly Dictionary<string, int> _currentIndexPerIdName;

        public DataSeriesFactory(Func<string> defaultSeriesNameResolveFunction)
        {
            _defaultSeriesNameResolveFunction = defaultSeriesNameResolveFunction;
            _currentIndexPerIdName = new Dictionary<string, int>();
        }

        internal string ValidateName(string name)
        {
            // The default name is resolved on first use, not in the constructor. If the resolver
            // returns null or empty, it is called again on the next call.
            if (string.IsNullOrEmpty(_defaultSeriesName))
            {
                _defaultSeriesName = _defaultSeriesNameResolveFunction();
            }

            if (string.IsNullOrEmpty(name))
            {
                // With a default of "Series", the first two unnamed series become "Series 1" and
                // "Series 2".
                name = $"{_defaultSeriesName} {++_uniqueSeriesIndex}";
            }

            return name;
        }

        private static readonly string TrimCharactersRegex = @" \{\(\[\]\)\}";
        /// <summary>
        /// The brackets turn the escaped list into a character class that matches a space or any of
        /// { ( [ ] ) }.
        /// </summary>
        private static readonly string TrimCharactersRegexGroup = $@"[{TrimCharactersRegex}]";

        private static readonly Dictionary<string, string> CharacterReplacementDictionary = new Dictionary<string, string>
        {
            { "deg", "°" },
            { "^2", "²" },
            { "^3", "³" },
            { "-", "–" }
        };

        protected string ValidateUnit(string unit)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return "–";
            }

            // Those characters are removed anywhere in the unit, not only at the ends. So "(deg
            // C)" becomes "degC" and then "°C", and "[m/s^2]" becomes "m/s^2" and then "m/s²".
            unit = Regex.Replace(unit, TrimCharactersRegexGroup, "", RegexOptions.Compiled);

            foreach (var replacement in CharacterReplacementDictionary.Keys.Where(key => unit.Contains(key)))
            {
                unit = unit.Replace(replacement, CharacterReplacementDictionary[replacement]);
            }

            return unit;
        }

        internal string CreateUniqueId(string name)
        {
            // The first request for a name stores 0 and returns the name unchanged. Later requests
            // return "Temp(1)", "Temp(2)" and so on, and names are compared case-sensitively.
            if (_currentIndexPerIdName.ContainsKey(name))
            {
                var index = _currentIndexPerIdName[name] + 1;
                _currentIndexPerIdName[name] = index;
                return $"{name}({index})";
            }

            _currentIndexPerIdName.Add(name, 0);
            return name;
        }

        internal void InitializeDataSeries<T>(VizTypeSingle<T> dataSeries, string name, string unit, IEnumerable<T> data)
        {
            // The ID is derived from the validated name, and the unit category from the validated
            // unit, so these four steps must keep their order.
            dataSeries.Name = ValidateName(name);
            dataSeries.ID = CreateUniqueId(dataSeries.Name);
            dataSeries.OrigUnit = ValidateUnit(unit);
            dataSeries.AssignSeparatedUnitCategory(dataSeries.OrigUnit);

            // Null data leaves OrigValue untouched.
            if (data == null) return;
            foreach (var obj in data)
            {
                dataSeries.OrigValue.Add(obj);
            }
        }

        public VizTypeDouble CreateDoubleSeries(string name, string unit, IEnumerable<double> data)
        {
            var dataSeries = new VizTypeDouble();
            InitializeDataSeries(dataSeries, name, unit, data);
            return dataSeries;
        }

        public VizTypeLong CreateLongSeries(string name, string unit, IEnumerable<int> data)
        {
            var dataSeries = new VizTypeLong();
            InitializeDataSeries(dataSeries, name, unit, data);
            return dataSeries;
        }

        public VizTypeString CreateStringSeries(string name, IEnumerable<string> data)
        {
            var dataSeries = new VizTypeString();
            // No unit is passed, so string, bool and date series get the en dash.
            InitializeDataSeries(dataSeries, name, null, data);
            return dataSeries;
        }

        public VizTypeBool CreateBoolSeries(string name, IEnumerable<bool> data)
        {
            var dataSeries = new VizTypeBool();
            InitializeDataSeries(dataSeries, name, null, data);
            return dataSeries;
        }

        public VizTypeDate CreateDateSeries(string name, IEnumerable<DateTime> data)
        {
            var dataSeries = new VizTypeDate();
            InitializeDataSeries(dataSeries, name, null, data);
            return dataSeries;
        }
    }
}
