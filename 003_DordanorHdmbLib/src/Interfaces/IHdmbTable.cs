/*
 * Table contract: column and row counts, plus registration of long, double, string or float
 * columns, each returned as an array. Strings take a length instead of a unit.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbTable
    {
       int ColumnCount { get; }
       int RowCount { get; }
   
        IHdmbArray RegisterLongColumn(string id, string unit);
        IHdmbArray RegisterDoubleColumn(string id, string unit);
        IHdmbArray RegisterStringColumn(string id, int stringLength);
        IHdmbArray RegisterFloatColumn(string id, string unit);
        bool DoesColumnIDExist(string id);
        string GetUnit(string id);

    }
}
