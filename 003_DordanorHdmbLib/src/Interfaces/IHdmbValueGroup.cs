/*
 * Extends a group with typed value access by id. Scalars can be set and read, and long values pass
 * as int. Whole arrays can be set for long, double and float, while string arrays are only set
 * item by item; whole arrays of all four kinds can be read. Single array items are addressed by a
 * long position. Lookups return nested tables, table arrays, subgroups (as IHdmbValueGroup rather
 * than IHdmbGroup), the list of item ids, the System.Type held under an id, and the child as
 * HdmbBaseType.
 */
using System;
using Dordanor.HdmbLib.Types;

namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbValueGroup : IHdmbGroup
    {
        void SetLongValue(string id, int val);
        void SetBoolValue(string id, bool val);
        void SetDoubleValue(string id, double val);
        void SetDateValue(string id, DateTime val);
        void SetFloatValue(string id, float val);
        void SetStringValue(string id, string val);
        void SetLongArray(string id, int[] val);
        void SetDoubleArray(string id, double[] val);
        void SetFloatArray(string id, float[] val);
        void SetLongArrayItem(string id, long pos, int val);
        void SetDoubleArrayItem(string id, long pos, double val);
        void SetFloatArrayItem(string id, long pos, float val);
        void SetStringArrayItem(string id, long pos, string val);

        IHdmbValueTable GetTable(string id);
        IHdmbValueTableArray GetTableArray(string id);
        IHdmbValueGroup GetSubGroup(string id);
        int GetLongValue(string id);
        bool GetBoolValue(string id);
        double GetDoubleValue(string id);
        float GetFloatValue(string id);
        DateTime GetDateValue(string id);
        string GetStringValue(string id);
        int[] GetLongArray(string id);
        double[] GetDoubleArray(string id);
        float[] GetFloatArray(string id);
        string[] GetStringArray(string id);
        int GetLongArrayItem(string id, long pos);
        double GetDoubleArrayItem(string id, long pos);
        float GetFloatArrayItem(string id, long pos);
        string GetStringArrayItem(string id, long pos);
        string[] GetItemList();
        Type GetTypeByID(string id);
        HdmbBaseType GetChildByID(string id);
    }
}
