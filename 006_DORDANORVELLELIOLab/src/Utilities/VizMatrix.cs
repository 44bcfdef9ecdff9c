using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Row-major matrix whose row count is fixed at construction. Every row has CountCols defaults;
    /// cells may be replaced, but adding or deleting rows throws.
    /// </summary>
    public class VizMatrix<T> : BindingList<BindingList<T>>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of an array of type <see cref="BindingList{T}"/>, that also implements the <see cref="IBindingList"/> interface.
        /// </summary>
        /// <param name="rows">The number of rows that this array should be initialized with.</param>
        /// <param name="cols">The number of columns that this array should be initialized with.</param>
        public VizMatrix(int rows, int cols)
        {
            CountRows = rows;
            CountCols = cols;
            // Rows are added before the ListChanged handler is attached, otherwise the constructor
            // itself would trip the ItemAdded guard.
            for (var i = 0; i < CountRows; i++)
            {
                AddRow();
            }

            //Für Änderungen an den Widgets
            //Das ist nötig, da man ja auch von aussen auf die Liste zugreifen können will, die in OrigBeh gehalten wird
            ListChanged += VizMatrix_ListChanged;
        }

        private void VizMatrix_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    // Thrown after the change has already happened, so the list keeps the added or
                    // removed row even though the caller sees an exception.
                    throw new System.InvalidOperationException();
                default:
                    break;
            }
        }

        private void AddRow()
        {
            var newRow = new BindingList<T>();
            for (var i = 0; i < CountCols; i++)
            {
                newRow.Add(default(T));
            }

            Add(newRow);
        }

        /// <summary>
        /// The total number of rows contained in this <see cref="VizMatrix{T}"/>.
        /// </summary>
        public int CountRows { get; }

        /// <summary>
        /// The total number of columns contained in this <see cref="VizMatrix{T}"/>.
        /// </summary>
        public int CountCols { get; }

        /// <summary>
        /// Indexer for simpler access of items. Equivalent to [row][col], but allows for more detailed 
        /// error checking, e.g. if getter/setter are overriden.
        /// </summary>
        /// <param name="row">The row that the get or set the element in.</param>
        /// <param name="col">The column that the get or set the element in.</param>
        /// <returns>The desired element/item.</returns>
        public T this[int row, int col]
        {
            get
            {
                return this[row][col];
            }

            set
            {
                // Assigns into the row list; this raises the row's own ListChanged, not the
                // matrix's.
                this[row][col] = value;
            }
        }

        /// <summary>
        /// Indexer specifically for rows, this allows to get whole rows with a single index into the matrix,
        /// instead of using two.
        /// </summary>
        /// <param name="row">The row which is to be returned.</param>
        /// <returns>An instance of <see cref="BindingList{T}"/> which is a row of the current matrix.</returns>
        new public BindingList<T> this[int row]
        {
            // Hides the base setter, so whole rows cannot be swapped through this indexer.
            get
            {
                return base[row];
            }
        }
        #endregion
    }
}
