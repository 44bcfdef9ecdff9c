/*
 * Stores a sparse grid as row-to-column dictionaries. Reading an unset cell returns default(T)
 * without creating it. Rows and Columns track one past the highest index ever written and never
 * shrink.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Matrix<T>
    {
        public T this[int row, int column]
        {
            [DebuggerStepThrough]
            get
            {
                if(matrix.ContainsKey(row) && matrix[row].ContainsKey(column))
                {
                    return matrix[row][column];
                }
                return default(T);
            }
            set
            {
                if(!matrix.ContainsKey(row))
                {
                    matrix.Add(row, new Dictionary<int, T>());
                }
                if(!matrix[row].ContainsKey(column))
                {
                    matrix[row].Add(column, value);
                }
                else
                {
                    matrix[row][column] = value;
                }
                // Example: a first write to [2,5] gives Rows 3 and Columns 6, although only one
                // cell exists.
                this.Columns = Math.Max(this.Columns, column + 1);
                this.Rows = Math.Max(this.Rows, row + 1);
            }
        }

        public int Columns { get; private set; }

        public int Rows { get; private set; }

        private Dictionary<int, Dictionary<int, T>> matrix = new Dictionary<int, Dictionary<int, T>>();
    }
}
