/*
 * Value access for one table, by column id. Whole long, double and float columns can be set, and
 * whole columns of all four kinds, string included, can be read. Single items are read and written
 * at a long position. The table also lists its column ids and gives the System.Type held under a
 * column id.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbValueTable : IHdmbBaseType
    {
        void SetLongArray(string id, int[] val);
        void SetDoubleArray(string id, double[] val);
        void SetFloatArray(string id, float[] val);

        int[] GetLongArray(string id);
        double[] GetDoubleArray(string id);
        float[] GetFloatArray(string id);
        string[] GetStringArray(string id);

        void SetLongArrayItem(string id, long pos, int val);
        void SetDoubleArrayItem(string id, long pos, double val);
        void SetFloatArrayItem(string id, long pos, float val);
        void SetStringArrayItem(string id, long pos, string val);

        int GetLongArrayItem(string id,long pos);
        double GetDoubleArrayItem(string id, long pos);
        float GetFloatArrayItem(string id, long pos);
        string GetStringArrayItem(string id, long pos);

        string[] GetColumnList();

        System.Type GetTypeByID(string id);
    }
}
