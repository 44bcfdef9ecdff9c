using System.Collections.Generic;

namespace Dordanor.Io.NeutralFile {
    public interface ITable {
        /// <summary>
        /// Keys are upper-cased column headers, each holding one column's values in row order.
        /// </summary>
        IDictionary<string, List<Value>> Content { get;  }

        /// <summary>
        /// For tables, the tab-joined column headers.
        /// </summary>
        string Designator { get; }

        /// <summary>
        /// fügt der Tabelle eine neue Zeile hinzu
        /// </summary>
        /// <param name="values"></param>
        void AddRow(Value[] values);

        void Clear();

        Value GetValue(int iColumn, int iRow);

        Value[] ReadRow(string line);

        int NumberOfRows { get; }
        int NumberOfColumns { get; }
        Value[] GetRow(int row);

    }
}
