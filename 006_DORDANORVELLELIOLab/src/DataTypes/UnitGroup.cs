using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Abstraction of unit group
    /// </summary>
    public class UnitGroup
    {
        /// <summary>
        /// The list and the default observable are created once and never replaced. UnitCategory
        /// subscribes to DefaultUnit changes.
        /// </summary>
        private BindingList<Unit> _suitableUnits = new BindingList<Unit>();
        
        private Observable<Unit> _DefaultUnit = new Observable<Unit>();
        


        /// <summary>
        /// Initializes an empty unit group
        /// </summary>
        public UnitGroup()
        {

        }

        /// <summary>
        /// the list of units of this unit group
        /// </summary>
        public BindingList<Unit> SuitableUnits
        {
            get { return _suitableUnits; }
        }
        /// <summary>
        /// the default unit of this unit group
        /// </summary>
        public Observable<Unit> DefaultUnit
        {
            get { return _DefaultUnit; }
        }
        /// <summary>
        /// Unit group name
        /// </summary>
        public string Name { get; set; }
    }
}
