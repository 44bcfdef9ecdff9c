/*
 * Group contract for declaring structure. Scalar values, arrays, tables, table arrays and
 * subgroups are registered by id, and each call returns the new item. Numeric items take a unit,
 * bool and date values take none, and strings take a length. Arrays take an element count, and
 * string arrays also take a string length. GetSubGroup, GetUnit and DoesIDExist query what has
 * been registered.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbGroup : IHdmbBaseType
    {
        IHdmbBaseType RegisterLongValue(string id, string unit);
        IHdmbBaseType RegisterBoolValue(string id);
        IHdmbBaseType RegisterDoubleValue(string id, string unit);
        IHdmbBaseType RegisterDateValue(string id);
        IHdmbBaseType RegisterFloatValue(string id, string unit);
        IHdmbBaseType RegisterStringValue(string id, int length);
        IHdmbArray RegisterLongArray(string id, int length, string unit);
        IHdmbArray RegisterDoubleArray(string id, int length, string unit);
        IHdmbArray RegisterStringArray(string id, int length, int stringLength);
        IHdmbArray RegisterFloatArray(string id, int length, string unit);
        IHdmbTable RegisterTable(string id, int rows);
        IHdmbGroup RegisterSubGroup(string id);
        IHdmbTableArray RegisterTableArray(string id, int count, int tableRowCount);
        IHdmbGroup GetSubGroup(string id);
        string GetUnit(string id);
        bool DoesIDExist(string id);
    }
}
