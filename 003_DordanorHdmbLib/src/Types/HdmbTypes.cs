/*
 * Internal enum naming each kind of structure item, from groups and scalar values through arrays
 * to tables and table arrays.
 */
namespace Dordanor.HdmbLib.Types
{
    internal enum HdmbTypes
    {
        Group,
        LongValue,
        BoolValue,
        DoubleValue,
        FloatValue,
        DateValue,
        StringValue,
        LongArray,
        DoubleArray,
        FloatArray,
        StringArray,
        Table,
        TableArray,
    }
}
