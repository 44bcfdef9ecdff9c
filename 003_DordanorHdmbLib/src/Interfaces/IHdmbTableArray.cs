/*
 * Combines the table and array contracts and adds a string id per item index. Count and the table
 * members are redeclared with new. Calls through this interface bind to these declarations, which
 * an implementing class may satisfy separately from the inherited ones.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbTableArray : IHdmbTable, IHdmbArray
    {
        void RegisterItemID(int item, string id);        
        string GetItemID(int item);
        new int Count { get; }
        new int ColumnCount { get; }
        new int RowCount { get; }
        new IHdmbArray RegisterLongColumn(string id, string unit);
        new IHdmbArray RegisterDoubleColumn(string id, string unit);
        new IHdmbArray RegisterStringColumn(string id, int stringLength);
        new IHdmbArray RegisterFloatColumn(string id, string unit);
        new bool DoesColumnIDExist(string id);
        new string GetUnit(string id);
    }
}
