/*
 * Builds a unit group around one symbol, whose unit is both the default and the only suitable
 * unit; two such groups are equal, and hash alike, when their units' SIName matches.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// a unit group that contains only one unit
    /// </summary>
    public class NonConvertibleUnitGroup : UnitGroup
    {
        public NonConvertibleUnitGroup(string unitSymbol)
        {
            Name = "NonConvertible";
            // Name is set before BracketName because the BracketName setter reads Name; for
            // example, symbol "m^2" gives bracket name "[m²]".
            var u = new Unit
            {
                Name = unitSymbol,
                BracketName = "[" + unitSymbol + "]",
                SIName = unitSymbol,
                GroupName = Name
            };
            DefaultUnit.Value = u;
            SuitableUnits.Add(u);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as NonConvertibleUnitGroup);
        }

        public override int GetHashCode()
        {
            return DefaultUnit.Value.SIName.GetHashCode();
        }

        protected bool Equals(NonConvertibleUnitGroup other)
        {
            if (other == null)
            {
                return false;
            }
            if (other.DefaultUnit.Value.SIName != DefaultUnit.Value.SIName)
            {
                return false;
            }
            return true;
        }
    }
}
