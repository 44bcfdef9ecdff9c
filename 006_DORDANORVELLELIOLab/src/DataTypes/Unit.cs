using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Represents a Unit. An abstraction unit of anything is a combination of name,unit string and group name.
    /// Besides that, the units name is a readable text like human language supported like degree Celcius in English,
    /// the unit string is a concise unit name like {°C} that is often displayed beside a value.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Initializes the instance 
        /// </summary>
        public Unit(){
        }
        /// <summary>
        /// the name of the unit like "Degree Celcius"
        /// </summary>
        public string Name
        {
            get { return _Name; }
            // The setter normalises certain stored character sequences to °F or °C before saving.
            set { _Name = RestoreUnicodeUnitName(value); }
        }

        /// <summary>
        /// An extensive and somehow hacky method to retrieve the old name of the unit group and in backward compatibility the UnicodeSymbol of a unit
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string RestoreUnicodeUnitName(string value)
        { 
           // ColumnBar and TimeLine have characters in the unit representation, which should  actually not be there - but the Session fields are shared with style, and have to be changed into the enclosed brackets
          
            if (value.Contains("ｰF") || value.Contains("ｰC") || value.Contains("캟") || value.Contains("캜") || value.Contains("癋") || value.Contains("癈") || value.Contains("蚌") || value.Contains("蚓"))
            {
                // Each listed sequence is replaced by "°F" or "°C". All other text stays as is.
                return value.Replace("ｰF","°F").Replace("蚌", "°F").Replace("캟", "°F").Replace("癋", "°F").Replace("ｰC", "°C").Replace("캜", "°C").Replace("癈", "°C").Replace("蚓", "°C");
            }
            return value;
 
        }

        /// <summary>
        /// the unit as international unit symbol
        /// </summary>
        public string SIName
		{ get; set; }
		
		/// <summary>
        /// the unit name of the unit like "[°C]"
        /// wouldnt want to use these brackets instead of C# properties, but the VELLELIO file view is included in the viz and the bracket standard is conform with the huge XML component in VELLELIO
        /// </summary>
        public string BracketName
        {
            get
            {
                return _BracketName;
            }
            set
            {
                // Depends on Name, so Name must be set first. If Name contains '^' or '°', the
                // passed value is ignored and rebuilt from Name. Example: "m^2" gives "[m²]".
                _BracketName = RestoreUnicodeUnitBracketName(value);
            }
        }

        /// <summary>
        /// the unit name of the unit like "°C"
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Strips leading and trailing brackets: "[°C]" becomes "°C". This throws while
                // BracketName is still unset.
                return _BracketName.Trim(new[] { '[', ']' });
            }
        }

        private string RestoreUnicodeUnitBracketName(string value)
        {
            if (Name.Contains("^") || Name.Contains("°"))
            {
                return "[" + Name.Replace("^2", "²").Replace("^3", "³") + "]";
            }
            return value;
        }

        /// <summary>
        /// the name of the unit group this unit belongs to
        /// </summary>
        public string GroupName
        {
            get; set;
        }

        /// <summary>
        /// return the Name by default
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        private string _BracketName;
        private string _Name =string.Empty;
    }
}
