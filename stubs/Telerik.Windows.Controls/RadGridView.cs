// Stand-in for Telerik's RadGridView (Telerik.Windows.Controls) as a WPF DataGrid: typed Columns
// (GridViewColumn), FilterDescriptors whose notifications can be suspended, SortDescriptors, 
// ScrollIndexIntoView and the CellEditEnded event with the cell, the edit action and the old and
// new data. Like Telerik's grid it shows no new-row placeholder.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        private object _oldData;
        private readonly Dictionary<DataGridColumn, Binding> _headerBindings = new Dictionary<DataGridColumn, Binding>();

        public RadGridView()
        {
            CanUserAddRows = false;
            Columns = new GridViewColumnCollection(base.Columns);
            FilterDescriptors = new FilterDescriptorCollection();
            FilterDescriptors.CollectionChanged += (s, e) => ApplyFilters();
            DataContextChanged += (s, e) => BindColumnHeaders();
            base.Columns.CollectionChanged += (s, e) => BindColumnHeaders();
        }

        public new GridViewColumnCollection Columns { get; }

        public FilterDescriptorCollection FilterDescriptors { get; }

        /// <summary>
        /// Telerik's SortDescriptors is a collection of its own sort descriptors; here it is WPF's
        /// SortDescriptionCollection of the grid's items view.
        /// </summary>
        public SortDescriptionCollection SortDescriptors => Items.SortDescriptions;

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public void ScrollIndexIntoView(int index)
        {
            if (index >= 0 && index < Items.Count)
            {
                ScrollIntoView(Items[index]);
            }
        }

        /// <summary>
        /// DataGrid columns are outside the element tree, so a column header bound without an
        /// explicit source is bound here to the grid's DataContext (as Telerik's columns are).
        /// </summary>
        private void BindColumnHeaders()
        {
            foreach (var column in base.Columns)
            {
                var binding = BindingOperations.GetBinding(column, DataGridColumn.HeaderProperty);
                if (binding == null)
                {
                    continue;
                }
                var original = _headerBindings.TryGetValue(column, out var stored) ? stored : binding;
                if (original.Source != null || original.RelativeSource != null || original.ElementName != null)
                {
                    continue;
                }
                _headerBindings[column] = original;
                BindingOperations.SetBinding(column, DataGridColumn.HeaderProperty, new Binding
                {
                    Path = original.Path,
                    Converter = original.Converter,
                    ConverterParameter = original.ConverterParameter,
                    StringFormat = original.StringFormat,
                    Mode = BindingMode.OneWay,
                    Source = DataContext
                });
            }
        }

        private void ApplyFilters()
        {
            var filters = FilterDescriptors.ToList();
            Items.Filter = filters.Count == 0 ? null : item => filters.All(f => f.SatisfiesFilter(item));
        }

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            _oldData = e.Cancel ? null : GridViewColumn.ReadValue(e.Column, e.Row.Item);
        }

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            if (e.Cancel)
            {
                return;
            }
            var commit = e.EditAction == DataGridEditAction.Commit;
            CellEditEnded?.Invoke(this, new GridViewCellEditEndedEventArgs
            {
                Cell = new GridViewCell(e.Column as GridViewColumn),
                EditAction = commit ? GridViewEditAction.Commit : GridViewEditAction.Cancel,
                OldData = _oldData,
                NewData = commit ? EditorValue(e.EditingElement) : _oldData
            });
        }

        /// <summary>The value the user entered: the text, the check state or the chosen item.</summary>
        private static object EditorValue(FrameworkElement editor)
        {
            switch (editor)
            {
                case TextBox textBox: return textBox.Text;
                case ToggleButton toggle: return toggle.IsChecked;
                case Selector selector: return selector.SelectedValue ?? selector.SelectedItem;
                case ContentPresenter presenter when presenter.ContentTemplate != null && System.Windows.Media.VisualTreeHelper.GetChildrenCount(presenter) > 0:
                    return EditorValue(System.Windows.Media.VisualTreeHelper.GetChild(presenter, 0) as FrameworkElement);
                default: return null;
            }
        }
    }

    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>The grid's columns of type GridViewColumn, kept in step with the DataGrid's own column list.</summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        private readonly ObservableCollection<DataGridColumn> _gridColumns;
        private bool _syncing;

        public GridViewColumnCollection(ObservableCollection<DataGridColumn> gridColumns)
        {
            _gridColumns = gridColumns;
            _gridColumns.CollectionChanged += (s, e) => Resync();
        }

        private void Resync()
        {
            _syncing = true;
            try
            {
                base.ClearItems();
                foreach (var column in _gridColumns.OfType<GridViewColumn>())
                {
                    base.InsertItem(Count, column);
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private int GridIndex(int index) => index < Count ? _gridColumns.IndexOf(this[index]) : _gridColumns.Count;

        protected override void InsertItem(int index, GridViewColumn item)
        {
            if (_syncing) base.InsertItem(index, item);
            else _gridColumns.Insert(GridIndex(index), item);
        }

        protected override void RemoveItem(int index)
        {
            if (_syncing) base.RemoveItem(index);
            else _gridColumns.Remove(this[index]);
        }

        protected override void SetItem(int index, GridViewColumn item)
        {
            if (_syncing) base.SetItem(index, item);
            else _gridColumns[GridIndex(index)] = item;
        }

        protected override void ClearItems()
        {
            if (_syncing)
            {
                base.ClearItems();
                return;
            }
            foreach (var column in this.ToList())
            {
                _gridColumns.Remove(column);
            }
        }
    }

    /// <summary>
    /// A grid column (shown and edited as text, edited through CellEditTemplate if given), with a
    /// UniqueName, a SortingState over the DataGrid's SortDirection, and ClearFilters removing the
    /// grid's filter descriptors that belong to this column.
    /// </summary>
    public class GridViewColumn : DataGridTextColumn
    {
        private string _uniqueName;

        public string UniqueName
        {
            get => _uniqueName ?? (Binding as Binding)?.Path?.Path;
            set => _uniqueName = value;
        }

        public SortingState SortingState
        {
            get => SortDirection == null ? SortingState.None : SortDirection == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
            set => SortDirection = value == SortingState.None ? (ListSortDirection?)null : value == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
        }

        public DataTemplate CellEditTemplate { get; set; }

        public void ClearFilters()
        {
            if (DataGridOwner is RadGridView grid)
            {
                foreach (var filter in grid.FilterDescriptors.OfType<IColumnFilterDescriptor>().Where(f => f.Column == this).ToList())
                {
                    grid.FilterDescriptors.Remove(filter);
                }
            }
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            => CellEditTemplate != null ? new ContentPresenter { ContentTemplate = CellEditTemplate, Content = dataItem } : base.GenerateEditingElement(cell, dataItem);

        /// <summary>The value the column's binding path reads from a row item.</summary>
        internal static object ReadValue(DataGridColumn column, object item)
        {
            if (!(column is DataGridBoundColumn bound) || !(bound.Binding is Binding binding) || binding.Path == null)
            {
                return null;
            }
            var probe = new ValueProbe();
            BindingOperations.SetBinding(probe, ValueProbe.ValueProperty, new Binding { Path = binding.Path, Source = item, Mode = BindingMode.OneTime });
            var value = probe.GetValue(ValueProbe.ValueProperty);
            BindingOperations.ClearBinding(probe, ValueProbe.ValueProperty);
            return value;
        }

        private sealed class ValueProbe : DependencyObject
        {
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), typeof(ValueProbe));
        }
    }

    /// <summary>A column showing the member DataMemberBinding names (a check box for bool values).</summary>
    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding
        {
            get => Binding as Binding;
            set => Binding = value;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
            => IsBool(dataItem) ? CheckBox(false) : base.GenerateElement(cell, dataItem);

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            => IsBool(dataItem) && CellEditTemplate == null ? CheckBox(true) : base.GenerateEditingElement(cell, dataItem);

        /// <summary>Bool values (read without a converter) are shown as check boxes.</summary>
        private bool IsBool(object dataItem) => DataMemberBinding?.Converter == null && ReadValue(this, dataItem) is bool;

        private CheckBox CheckBox(bool editable)
        {
            var checkBox = new CheckBox { IsHitTestVisible = editable, Focusable = editable, HorizontalAlignment = HorizontalAlignment.Center };
            if (DataMemberBinding != null)
            {
                BindingOperations.SetBinding(checkBox, ToggleButton.IsCheckedProperty, DataMemberBinding);
            }
            return checkBox;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>Decides whether a row item passes a filter.</summary>
    public interface IFilterDescriptor
    {
        /// <summary>
        /// Telerik's IFilterDescriptor builds a LINQ filter expression through
        /// CreateFilterExpression. In this stub, the grid instead calls SatisfiesFilter on each
        /// item, and an item passes only if every filter in the collection accepts it.
        /// </summary>
        bool SatisfiesFilter(object item);
    }

    /// <summary>A filter that belongs to one column (removed by that column's ClearFilters).</summary>
    public interface IColumnFilterDescriptor : IFilterDescriptor
    {
        GridViewColumn Column { get; }
    }

    /// <summary>
    /// The grid's filters; while notifications are suspended, changes are not announced, and
    /// resuming announces them once.
    /// </summary>
    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
        private int _suspendCount;
        private bool _changedWhileSuspended;

        public void SuspendNotifications() => _suspendCount++;

        public void ResumeNotifications()
        {
            if (_suspendCount > 0 && --_suspendCount == 0 && _changedWhileSuspended)
            {
                _changedWhileSuspended = false;
                base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_suspendCount > 0)
            {
                _changedWhileSuspended = true;
                return;
            }
            base.OnCollectionChanged(e);
        }
    }

    public enum GridViewEditAction
    {
        Commit,
        Cancel
    }

    /// <summary>The cell an edit happened in.</summary>
    public class GridViewCell
    {
        public GridViewCell(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }

    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public GridViewEditAction EditAction { get; set; }

        public object OldData { get; set; }

        public object NewData { get; set; }
    }
}
