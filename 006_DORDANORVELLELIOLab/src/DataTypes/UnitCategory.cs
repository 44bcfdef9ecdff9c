using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    ///     Represents a unit category and contains the current user settings of it
    /// </summary>
    public class UnitCategory : IObservableListener, IDisposable
    {
        /// <summary>
        /// _CurrentUnit is protected so derived categories can reach it. All other observables stay
        /// private and are exposed read-only.
        /// </summary>
        protected readonly WeakObservable<Unit> _CurrentUnit = new WeakObservable<Unit>();
        private readonly WeakObservable<bool> _UseCustomizedSettings = new WeakObservable<bool>();
        private readonly WeakObservable<UnitCategorySettings> _UnitCategoryChanged = new WeakObservable<UnitCategorySettings>();
        private WeakObservable<int> _MaxDecimalPlaces;
        private WeakObservable<int> _UseScientificBelow;
        private WeakObservable<int> _UseScientificAbove;

        /// <summary>
        /// Initializes the instance with the default unit of the group
        /// </summary>
        /// <param name="id">the ID of the category</param>
        /// <param name="unitGroup">the unit group of the category</param>
        public UnitCategory(string id, UnitGroup unitGroup)
        {
            if (unitGroup == null)
            {
                throw new ArgumentNullException("unitGroup");
            }
            Id = id;
            Group = unitGroup;
            // Copies the group's default once. A later change of the group default only refreshes
            // the format strings and notifies listeners. It does not move CurrentUnit.
            _CurrentUnit.Value = Group.DefaultUnit.Value;
            // set the current unit to the last default of the group
            // bind to the changed default of the group -> update the format strings
            Group.DefaultUnit.Changed += DefaultUnitOnChanged;
            Initialize();

        }
        /// <summary>
        /// Initializes the instance with the specified units
        /// </summary>
        /// <param name="id"></param>
        /// <param name="unitGroup"></param>
        /// <param name="selectedUnit"></param>
        public UnitCategory(string id, UnitGroup unitGroup,string selectedUnit)
        {
            if (unitGroup == null)
            {
                throw new ArgumentNullException("unitGroup");
            }
            Id = id;
            Group = unitGroup;
            // First throws InvalidOperationException if no suitable unit has exactly this
            // DisplayName.
            _CurrentUnit.Value = Group.SuitableUnits.First(el => el.DisplayName == selectedUnit);
            // set the current unit to the selected unit of the group
            // bind to the changed default of the group -> update the format strings
            Group.DefaultUnit.Changed += DefaultUnitOnChanged;
            Initialize();

        }

        #region events

        private void DefaultUnitOnChanged(object sender, Observable<Unit>.ChangedEventArgs e)
        {
            // update format strings and notify the listeners
            UpdateFormatString();
            // A fresh settings object is assigned on every change, so listeners of
            // UnitCategoryChanged always receive the full current state.
            UnitCategoryChanged.Value = new UnitCategorySettings(CurrentUnit.Value, MaxDecimalPlaces.Value,
                                                                 UseScientificBelow.Value, UseScientificAbove.Value, UseCustomizedSettings.Value);
        }

        #endregion

        /// <summary>
        /// Initializes an instance without unit group
        /// </summary>
        public UnitCategory()
        {
            Initialize();
        }

        private void Initialize()
        {
            // These observables only exist after Initialize. UpdateFormatString and the properties
            // must not run before it. The parameterless constructor leaves Group null.
            _MaxDecimalPlaces = new ObservableWithDefault<int>(VizSettings.Common.UseMaxSignificantObservable,_UseCustomizedSettings);
            _UseScientificAbove = new ObservableWithDefault<int>(VizSettings.Common.UseScientificAboveObservable, _UseCustomizedSettings);
            _UseScientificBelow = new ObservableWithDefault<int>(VizSettings.Common.UseScientificBelowObservable, _UseCustomizedSettings);
            // set the defaults for the user settings
            Attributes = new List<UnitCategoryAttributes>();
            // Set before UpdateFormatString so the first format strings are built from a complete
            // state.
            _UseCustomizedSettings.Value = false;
            UpdateFormatString();
            // registration per observable for automatically update the category format strings
            _MaxDecimalPlaces.Register(this);
            _UseScientificAbove.Register(this);
            _UseScientificBelow.Register(this);

        }
        /// <summary>
        /// returns the number of unit observers
        /// </summary>
        public int UnitObserversCount
        {
            get
            {
                // Each field is checked for null because the three format observables are only
                // assigned inside Initialize.
                var sum = 0;
                if (_CurrentUnit != null)
                {
                    sum += _CurrentUnit.Subscribers;
                }
                if (_MaxDecimalPlaces != null)
                {
                    sum += _MaxDecimalPlaces.Subscribers;
                }
                if (_UseScientificAbove != null)
                {
                    sum += _UseScientificAbove.Subscribers;
                }
                if (_UseScientificBelow != null)
                {
                    sum += _UseScientificBelow.Subscribers;
                }
                if (_UseCustomizedSettings != null)
                {
                    sum += _UseCustomizedSettings.Subscribers;
                }
                if (_UnitCategoryChanged != null)
                {
                    sum += _UnitCategoryChanged.Subscribers;
                }
                return sum;
            }
        }

        private void UpdateFormatString()
        {
            // Both strings share the same decimal count. The scientific one only adds the exponent
            // part.
            FormatString = CreateFormatString(MaxDecimalPlaces.Value, false);
            FormatStringScientific = CreateFormatString(MaxDecimalPlaces.Value, true);
        }


        #region public properties
       
        /// <summary>
        /// the unit group of this category
        /// </summary>
        public UnitGroup Group { get; private set; }
      
        /// <summary>
        /// the viztranslation attributes of this category
        /// </summary>
        public List<UnitCategoryAttributes>  Attributes { get; set; }
        /// <summary>
        /// the ID of the category
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// the current setting of the unit. Unit can be changed via assignment to this member.
        /// </summary>
        public WeakObservable<Unit> CurrentUnit
        {
            get { return _CurrentUnit; }
        }
        /// <summary>
        /// the user setting of the maximum number of floating point values
        /// </summary>
        public WeakObservable<int> MaxDecimalPlaces
        {
            get { return _MaxDecimalPlaces; }
        }
        /// <summary>
        /// a value that indicates if the settings are stored in the resources (false == default settings) or customized
        /// </summary>
        public WeakObservable<bool> UseCustomizedSettings
        {
            get { return _UseCustomizedSettings; }
        }
        /// <summary>
        /// the value that determines to use scientific notation for values below that value
        /// </summary>
        public WeakObservable<int> UseScientificBelow
        {
            get { return _UseScientificBelow; }
        }
        /// <summary>
        /// the value that determines to use scientific notation for values larger that value
        /// </summary>
        public WeakObservable<int> UseScientificAbove
        {
            get { return _UseScientificAbove; }
        }
        /// <summary>
        /// an event that fired when one of the properties of this changes
        /// </summary>

        public WeakObservable<UnitCategorySettings> UnitCategoryChanged
        {
            get { return _UnitCategoryChanged; }
        }
        /// <summary>
        /// the format string derived from the MaxDecimalPlaces
        /// </summary>
        public string FormatString { get; private set; }
        /// <summary>
        /// the format string derived from the MaxDecimalPlaces for scientific format if needed
        /// </summary>
        public string FormatStringScientific { get; private set; }

        /// <summary>
        /// returns a value indicating whether this unit category instance holds a default value
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return Group != null && Group.DefaultUnit != null && CurrentUnit!=null && Group.DefaultUnit.Equals(CurrentUnit);
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Determines if the specified unit category matches the group attributes
        /// Used to find the right unit category based on a viztranslation entry
        /// </summary>
        /// <param name="vizTAttr">the most corresponding unit category to tha attributes given</param>
        /// <returns></returns>

        public bool Matches(UnitCategoryAttributes vizTAttr)
        {

            // Returns true if at least one attribute matches. An empty Attributes list always
            // gives false.
            List<UnitCategoryAttributes> matchedAttrs = Attributes.Where(attr => attr.Matches(vizTAttr)).ToList();
            return matchedAttrs!= null && matchedAttrs.Count>0;
           
        }
        /// <summary>
        /// Creates a format string for the settings provided
        /// </summary>
        /// <param name="maxDecimalPlaces"></param>
        /// <param name="scientific"></param>
        /// <returns></returns>
        public static string CreateFormatString(int maxDecimalPlaces, bool scientific)
        {
            // Example: 3 gives "0.###", or "0.###E+00" when scientific. Zero or a negative count
            // gives "0". At most 30 '#' are appended.
            var result = new System.Text.StringBuilder("0");
            for (int i = 0; i < Math.Min(30, maxDecimalPlaces); i++)
            {
                result.Append(i == 0 ? ".#" : "#");
            }
            if (!scientific)
            {
                return result.ToString();
            }

            return result.Append("E+00").ToString();
        }
        #endregion

        #region IObservableListener implementation

        /// <summary>
        /// callback when one of the observed observers changed
        /// used to change the format strings if the max decimal places using twoo private but cascaded observers
        /// </summary>
        /// <param name="sender"></param>
        public void ObservableChangedCallback(object sender)
        {
            // The sender is not inspected. Any registered change rebuilds both strings and
            // republishes the whole settings object.
            UpdateFormatString();
            UnitCategoryChanged.Value = new UnitCategorySettings(CurrentUnit.Value, MaxDecimalPlaces.Value,
                                                                 UseScientificBelow.Value, UseScientificAbove.Value, UseCustomizedSettings.Value);
                                    
        }
        #endregion


        /// <summary>
        /// Clears all the subscribers. Can be used when a viztype is updated with a new category, but there are unit selectors in the component
        /// That still points to the old default unit... This example is Pressure / ∆Pressure = Pressure 
        /// </summary>
        public void ClearSubscribers()
        {
            // Removes every subscriber, including external listeners such as unit selectors still
            // bound to this category.
            UnitCategoryChanged.ClearSubscribers();
            CurrentUnit.ClearSubscribers();
            MaxDecimalPlaces.ClearSubscribers();
            UseCustomizedSettings.ClearSubscribers();
            UseScientificBelow.ClearSubscribers();
            UseScientificAbove.ClearSubscribers();
        }

        /// <summary>
        /// unregister the events and observers
        /// </summary>
        public void Dispose()
        {
            // Group is null for instances built by the parameterless constructor.
            if (Group != null)
            {
                Group.DefaultUnit.Changed -= DefaultUnitOnChanged;
            }
            _MaxDecimalPlaces?.Unregister(this);
            _UseScientificAbove?.Unregister(this);
            _UseScientificBelow?.Unregister(this);
        }
    }
}
