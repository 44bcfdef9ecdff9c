/*
 * Read side of a table array: tables by position, column ids, column types and the table count.
 */
using System;

namespace Dordanor.HdmbLib.Interfaces
{
   

    public interface IHdmbValueTableArray : IHdmbArray, IHdmbTable
    {
        IHdmbValueTable GetTable(int pos);
        string[] GetColumnList();
        System.Type GetColumnTypeByID(string columnID);
        int GetTableCount();       
    }
}
