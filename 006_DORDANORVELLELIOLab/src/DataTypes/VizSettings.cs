/*
 * Keeps process-wide display settings in three static groups, created when the type loads and
 * replaceable through the setters. Chart and common settings store each value in an Observable or
 * WeakObservable so other code can subscribe to changes; the observable is marked XmlIgnore and a
 * plain property reads and writes through it, so XML serialization sees only the plain value and
 * loading it feeds the existing observable. Setters in the common group check ranges before
 * storing, so a rejected value leaves the observable and its listeners untouched.
 */
using System.Xml.Serialization;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public abstract class VizSettings
    {
        /// <summary>
        /// Replacing a group brings new observables; subscribers attached to the old group's
        /// observables do not hear changes made to the new one.
        /// </summary>
        public static VizSettingsCommon Common
        {
            get { return _common; }
            set { _common = value; }
        }

        public static VizSettingsChartCommon ChartCommon
        {
            get { return _chartCommon; }
            set { _chartCommon = value; }
        }

        public static VizSettingsTableCommon TableCommon
        {
            get { return _tableCommon; }
            set { _tableCommon = value; }
        }

        static VizSettingsCommon _common = new VizSettingsCommon();
        static VizSettingsChartCommon _chartCommon = new VizSettingsChartCommon();
        static VizSettingsTableCommon _tableCommon = new VizSettingsTableCommon();
    }

    public class VizSettingsChartCommon
    {
        public VizSettingsChartCommon()
        {
            // Created in the constructor, the only place it is assigned, so
            // UseSubsamplingAsDefault always has an observable to read; it starts as true.
            UseSubsamplingAsDefaultObservable = new Observable<bool> {Value = true};
        }
     
        [XmlIgnore]
        public Observable<bool> UseSubsamplingAsDefaultObservable { get; private set; }

        public bool UseSubsamplingAsDefault
        {
            get { return UseSubsamplingAsDefaultObservable.Value; }
            set { UseSubsamplingAsDefaultObservable.Value = value; }
        }
    }

    public class VizSettingsTableCommon
    {
        public bool DataSourceVisible
        {
            get { return _DataSourceVisible; }
            set { _DataSourceVisible = value; }
        }

        public bool ComponentVisible
        {
            get { return _ComponentVisible; }
            set { _ComponentVisible = value; }
        }

        public bool PartsVisible
        {
            get { return _PartsVisible; }
            set { _PartsVisible = value; }
        }

        public bool ValueVisible
        {
            get { return _ValueVisible; }
            set { _ValueVisible = value; }
        }

        public bool ElementVisible
        {
            get { return _ElementVisible; }
            set { _ElementVisible = value; }
        }

        public bool UnitVisible
        {
            get { return _UnitVisible; }
            set { _UnitVisible = value; }
        }

        /// <summary>
        /// XML serialization uses the property name CreateTablesByRrows, while the backing field is
        /// _CreateTablesByRows.
        /// </summary>
        public bool CreateTablesByRrows
        {
            get { return _CreateTablesByRows; }
            set {
                _CreateTablesByRows = value;
            }
        }

        /// <summary>
        /// Every column flag starts visible; only row-wise table creation starts off.
        /// </summary>
        private bool _DataSourceVisible = true;
        private bool _ComponentVisible = true;
        private bool _PartsVisible = true;
        private bool _ValueVisible = true;
        private bool _ElementVisible = true;
        private bool _UnitVisible = true;
        private bool _CreateTablesByRows = false;
    }

    public class VizSettingsCommon
    {
        public VizSettingsCommon()
        {
            // Defaults are UseMaxSignificant 4, UseScientificBelow -4, UseScientificAbove 4 and
            // ShowComponentIds true; each observable exists before any setter can run.
            UseMaxSignificantObservable = new WeakObservable<int> { Value = 4 };
            UseScientificBelowObservable = new WeakObservable<int> { Value = -4 };
            UseScientificAboveObservable = new WeakObservable<int> { Value = 4 };
            ShowComponentIdsObservable = new WeakObservable<bool> {Value = true};
        }

        [XmlIgnore]
        public WeakObservable<int> UseMaxSignificantObservable { get; private set; }

        public int UseMaxSignificant
        {
            get { return UseMaxSignificantObservable.Value; }
            set
            {
                // Zero or more is allowed; the check runs before the observable is touched, so a
                // rejected value raises no change.
                if (value < 0) throw new System.ArgumentOutOfRangeException("UseMaxSignificant");
                UseMaxSignificantObservable.Value = value;
            }
        }

        [XmlIgnore]
        public WeakObservable<int> UseScientificBelowObservable { get; private set; }

        public int UseScientificBelow
        {
            get { return UseScientificBelowObservable.Value; }
            set
            {
                // The opposite sign rule: only zero or negative values pass, e.g. -4 is accepted
                // and 1 throws.
                if (value > 0) throw new System.ArgumentOutOfRangeException("UseScientificBelow");
                UseScientificBelowObservable.Value = value;
            }
        }

        [XmlIgnore]
        public WeakObservable<int> UseScientificAboveObservable { get; private set; }

        public int UseScientificAbove
        {
            get { return UseScientificAboveObservable.Value; }
            set
            {
                // Zero or more, the same rule as UseMaxSignificant.
                if (value < 0) throw new System.ArgumentOutOfRangeException("UseScientificAbove");
                UseScientificAboveObservable.Value = value;
            }
        }

        [XmlIgnore]
        public WeakObservable<bool> ShowComponentIdsObservable { get; private set; }

        public bool ShowComponentIds
        {
            get { return ShowComponentIdsObservable.Value; }
            set { ShowComponentIdsObservable.Value = value; }
        }
    }
}
