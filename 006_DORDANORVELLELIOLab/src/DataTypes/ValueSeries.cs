/*
 * Holds a list of values with the unit category and unit symbol they are given in, raising
 * PropertyChanged only when Unit changes to a different string.
 */
using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Represents a series of values including unit
    /// </summary>
    public class ValueSeries : INotifyPropertyChanged
    {
        public IBindingList Values { get; private set; }

        private string _unit;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Unit
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }

        public UnitCategory UnitCategory { get; private set; }

        public ValueSeries(UnitCategory unitCategory, string unit, IBindingList values)
        {
            this.UnitCategory = unitCategory;
            // This runs before anyone can subscribe, so the change raised here reaches no handler.
            this.Unit = unit;
            Values = values;
        }

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate keeps the null check and the call on the same handler list.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
