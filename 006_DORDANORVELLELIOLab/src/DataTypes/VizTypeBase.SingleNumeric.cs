/*
 * Adds numeric behaviour to a single data series: a lazily built ValueSeries for the Y axis, min
 * and max lookups, a validity check, and unit conversion from OrigValue into Value. The Y series
 * is created on the first read of YValues, which is also when AssignUnitCategory runs, and later
 * OrigUnit changes reach it only once it exists. XValues comes from the first reference type, so a
 * series plots against its default reference when that one is numeric.
 */
using System;
using System.ComponentModel;
using Visualizer.Tools;
using System.Collections.Generic;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public abstract class VizTypeSingleNumeric<T> : VizTypeSingle<T>, IVizTyepBaseNumeric, INumericDataSeries, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by every constructor through InitializeDataSeries, so it is never null after
        /// construction.
        /// </summary>
        private Lazy<ValueSeries> _yValues;

        public VizTypeSingleNumeric(string id, VizTypeArray parent, T[] iterations) : base(id, parent, iterations)
        {
            InitializeDataSeries();
        }

        public VizTypeSingleNumeric(string id, VizTypeArray parent, T value) : base(id, parent, value)
        {
            InitializeDataSeries();
        }

        public VizTypeSingleNumeric()
        {
            InitializeDataSeries();
        }

        public VizTypeSingleNumeric(T[] initialValues) : base(initialValues)
        {
            InitializeDataSeries();
        }

        private void InitializeDataSeries()
        {
            _yValues = new Lazy<ValueSeries>(() =>
            {
                AssignUnitCategory();
                // The simulation step series uses the localized step label as its unit; all others
                // use OrigUnit.
                return new ValueSeries(UnitCategory, ID == SimulationStepsId ? Resource.SimulationStep : OrigUnit, OrigValue);
            });
        }

        public override string OrigUnit
        {
            get
            {
                return base.OrigUnit;
            }
            set
            {
                if (base.OrigUnit != value)
                {
                    base.OrigUnit = value;
                    // Checking IsValueCreated keeps a unit change from building the series, and
                    // running AssignUnitCategory, early.
                    if (_yValues.IsValueCreated)
                    {
                        YValues.Unit = value;
                    }
                }
            }
        }


        /// <summary>
        /// Indicates, whether the <see cref="VizTypeSingle{T}"/> holds invalid contents, e.g.
        /// NaN (Not a Number) or Infinity values.
        /// </summary>
        public override bool HasValidContent
        {
            // Missing or empty values count as valid; otherwise the overall min and max must both
            // be neither NaN nor infinite.
            get { return Value == null || Value.Count <= 0 || (!Double.IsNaN(MinValue) && !Double.IsNaN(MaxValue) && !Double.IsInfinity(MinValue) && !Double.IsInfinity(MaxValue)); }
        }

        public virtual double MinValue
        {
            // A null selection asks MinMaxValue for all values; the Selection methods pass index
            // lists instead.
            get { return MinMaxValue<T>.GetMin(this, null); }
        }

        public virtual double MaxValue
        {
            get { return MinMaxValue<T>.GetMax(this, null); }
        }

        public virtual double SelectionMinValue(IList<int> selection)
        {
            return MinMaxValue<T>.GetMin(this, selection);
        }

        public double SelectionMaxValue(IList<int> selection)
        {
            return MinMaxValue<T>.GetMax(this, selection);
        }

        protected override bool ConvertValues()
        {
            // Runs only when a current unit is chosen and its name differs from OrigUnit;
            // otherwise the base conversion decides.
            if (UnitCategory != null && UnitCategory.CurrentUnit.Value != null && UnitCategory.CurrentUnit.Value.Name != OrigUnit)
            {
                var oldConvertetValues = new T[Value.Count];
                Value.CopyTo(oldConvertetValues, 0);

                var newConvertedValues = new T[OrigValue.Count];
                OrigValue.CopyTo(newConvertedValues, 0);

                // For the unitless category the values are copied from OrigValue unchanged.
                if (UnitCategory != UnitManager.UnitLessCategory)
                {
                    newConvertedValues = UnitManager.Convert<T>(UnitCategory, newConvertedValues, OrigUnit);
                }

                Value.Clear();

                // A length difference settles the result, e.g. old [1, 2] against new [1, 2, 3]
                // gives true without comparing elements; equal lengths are compared element by
                // element with Object.Equals.
                var valueChanged = newConvertedValues.Length != oldConvertetValues.Length;
                for (var i = 0; i < newConvertedValues.Length; i++)
                {
                    var newConvertedValue = newConvertedValues[i];
                    if (!valueChanged)
                    {
                        valueChanged = !Object.Equals(newConvertedValue, oldConvertetValues[i]);
                    }
                    Value.Add(newConvertedValue);
                }

                return valueChanged;
            }

            return base.ConvertValues();
        }

        public ValueSeries XValues
        {
            get
            {
                // Null when there is no reference type or the first one is not numeric.
                if (ReferenceTypes.Count > 0 && ReferenceTypes[0] is INumericDataSeries)
                {
                    return ((INumericDataSeries)ReferenceTypes[0]).YValues;
                }
                
                return null;
            }
        }

        public ValueSeries YValues
        {
            get
            {
                return _yValues.Value;
            }
        }
    }
}
