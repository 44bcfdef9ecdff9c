/*
 * Shows each item of a bound collection as one cell of a Grid: one column per item when
 * Orientation is Horizontal, or one row per item when it is Vertical. Each cell's content comes
 * from ItemTemplate, through a pool, or from ItemTemplateSelector. Setting ItemsSource hooks the
 * source's change events when it has them and rebuilds the grid from scratch. After that, add,
 * remove and replace notifications patch single rows or columns, while moves and resets trigger a
 * new rebuild. Child i of the grid always sits in row or column i, and with ReverseOrder the child
 * at i shows source item Count-i-1.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    /// <summary>
    /// Interaction logic for VizGridView.xaml
    /// </summary>
    public partial class VizGridView {
        /// <summary>
        /// The change callback runs for any new value, null included, but assigning the same
        /// collection again raises no property change, so no rebuild happens.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(VizGridView),
            new FrameworkPropertyMetadata(OnItemsSourceChanged));

        public IEnumerable ItemsSource {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// The old value is passed on as IList, so an old source that is not an IList arrives as
        /// null.
        /// </summary>
        private static void OnItemsSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            ((VizGridView)obj).UpdateGridView(args.OldValue as IList);
        }

        /// <summary>
        /// Private wrapper; its only effect shown here is refreshing CurrentWidth and CurrentHeight
        /// through the change callback.
        /// </summary>
        public static readonly DependencyProperty GridProportionProperty =
             DependencyProperty.Register("GridProportion", typeof(double), typeof(VizGridView),
             new FrameworkPropertyMetadata(OnGridProportionChanged));

        private double GridProportion {
            get { return (double)GetValue(GridProportionProperty); }
            set { SetValue(GridProportionProperty, value); }
        }

        private static void OnGridProportionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            VizGridView gridView = (VizGridView)obj;
            gridView.UpdateGridSize();
        }

        public static readonly DependencyProperty CurrentWidthProperty =
             DependencyProperty.Register("CurrentWidth", typeof(double), typeof(VizGridView),
             new FrameworkPropertyMetadata(OnCurrentWidthChanged));

        public double CurrentWidth {
            get { return (double)GetValue(CurrentWidthProperty); }
            set { SetValue(CurrentWidthProperty, value); }
        }

        private static void OnCurrentWidthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            VizGridView VizGridView = (VizGridView)obj;
        }

        public static readonly DependencyProperty CurrentHeightProperty =
             DependencyProperty.Register("CurrentHeight", typeof(double), typeof(VizGridView),
             new FrameworkPropertyMetadata(OnCurrentHeightChanged));

        public double CurrentHeight {
            get { return (double)GetValue(CurrentHeightProperty); }
            set { SetValue(CurrentHeightProperty, value); }
        }

        private static void OnCurrentHeightChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            VizGridView VizGridView = (VizGridView)obj;
        }

        /// <summary>
        /// The null check matters because the constructor sets GridProportion to NaN before
        /// InitializeComponent. Going from the default 0 to NaN is a change, so the callback runs
        /// while _grid is still null. The sizes copied are this control's ActualWidth and
        /// ActualHeight, not the inner grid's.
        /// </summary>
        private void UpdateGridSize() {
            if (_grid != null) {
                CurrentWidth = ActualWidth;
                CurrentHeight = ActualHeight;
            }
        }

        public DataTemplate ItemTemplate {
            get { return _ItemTemplate; }
            set {
                // A pool belongs to one template, so it is dropped and rebuilt whenever the
                // template changes; setting null leaves no pool at all.
                if (ItemContentPool != null) {
                    ItemContentPool.Dispose();
                    ItemContentPool = null;
                }
                _ItemTemplate = value;
                if (_ItemTemplate != null) {
                    // LoadContent is called once here only to learn the root element's type. The
                    // factory lambda reads the ItemTemplate property each time it runs, so it
                    // loads whatever template is current at that moment.
                    ItemContentPool = new ObjectPool<UIElement>(_ItemTemplate.LoadContent().GetType(),
                        () => ItemTemplate.LoadContent() as UIElement);
                }

            }
        }

        /// <summary>
        /// Read by CreateItemControl for every new cell. If it is set together with ItemTemplate,
        /// the next cell creation throws ArgumentException.
        /// </summary>
        public DataTemplateSelector ItemTemplateSelector {
            get;
            set;
        }

        /// <summary>
        /// A plain property, not a dependency property. Changing it starts no rebuild, and cells
        /// already built keep their old row or column layout until the next full rebuild.
        /// </summary>
        public System.Windows.Controls.Orientation Orientation {
            get;
            set;
        }

        public double CellProportion {
            get;
            set;
        }

        /// <summary>
        /// Also a plain property, read on every rebuild and every incremental change. Changing it
        /// between those calls mixes the two index mappings.
        /// </summary>
        public bool ReverseOrder {
            get;
            set;
        }

        /// <summary>
        /// Honored only when Application.Current and its MainWindow both exist; otherwise rebuilds
        /// always run synchronously.
        /// </summary>
        public bool PosponePopulation {
            get;
            set;
        }
        private IBindingList _dataContextBindingList;
        /// <summary>
        /// Handlers on the previous source are detached first, so the old collection no longer
        /// drives this grid. IBindingList is checked first, so a source that implements both
        /// interfaces is followed only through ListChanged and never gets updated twice.
        /// </summary>
        private void UpdateGridView(IList oldSource) {
            if (_dataContextBindingList != null) {
                _dataContextBindingList.ListChanged -= _dataContext_ListChanged;
            }
            if (_dataContextObservable != null) {
                _dataContextObservable.CollectionChanged -= _dataContextObservable_CollectionChanged;
            }
            if (ItemsSource is IBindingList) {
                _dataContextBindingList = ItemsSource as IBindingList;
                _dataContextBindingList.ListChanged += _dataContext_ListChanged;

            } else if (ItemsSource is INotifyCollectionChanged) {
                _dataContextObservable = ItemsSource as INotifyCollectionChanged;
                _dataContextObservable.CollectionChanged += _dataContextObservable_CollectionChanged;
            }
            // Every new source, including null, ends in a full rebuild.
            UpdateList(oldSource);
        }

        private INotifyCollectionChanged _dataContextObservable;
        /// <summary>
        /// Moves and resets are rebuilt in full because a single move shifts every cell between the
        /// two indexes.
        /// </summary>
        void _dataContextObservable_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    // The whole batch from NewStartingIndex is handled in one call.
                    AddItems(e.NewStartingIndex, e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveItems(e.OldStartingIndex, e.OldItems.Count);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // A replace keeps the number of items, so only the existing cells' data
                    // changes.
                    ReplaceItems(e.NewStartingIndex, e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    UpdateList(null);
                    break;
                default:
                    break;
            }
        }

        void _dataContext_ListChanged(Object sender, System.ComponentModel.ListChangedEventArgs e) {
            // ListChanged reports one item per event, hence the count of 1. For ItemDeleted the
            // removed position is carried in NewIndex. Property-descriptor kinds fall through and
            // change nothing.
            switch (e.ListChangedType) {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    AddItems(e.NewIndex, 1);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    RemoveItems(e.NewIndex, 1);
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    ReplaceItems(e.NewIndex, 1);
                    break;
                case System.ComponentModel.ListChangedType.ItemMoved:
                case System.ComponentModel.ListChangedType.Reset:
                    UpdateList(null);
                    break;
            }
        }
        /// <summary>
        /// Existing controls are kept and only their DataContext is swapped, so no row or column is
        /// added or removed. A source that is not an IList is copied into a List here so it can be
        /// indexed. Example in reverse: with 5 children, source index 1 maps to child 5-1-0-1 = 3.
        /// </summary>
        private void ReplaceItems(Int32 startingIndex, Int32 itemsCount) {
            IList itemsSource = ItemsSource as IList ?? ItemsSource.Cast<Object>().ToList();
            for (Int32 i = 0; i < itemsCount; i++) {
                if (ReverseOrder) {
                    (_grid.Children[_grid.Children.Count - startingIndex - i - 1] 
                        as FrameworkElement)
                            .DataContext = itemsSource[startingIndex + i];
                } else {
                    (_grid.Children[startingIndex + i] 
                        as FrameworkElement)
                            .DataContext = itemsSource[startingIndex + i];
                }
            }
        }
        /// <summary>
        /// Every removal uses the same child index, because each removal leaves the next item to
        /// remove at the same spot.
        /// </summary>
        private void RemoveItems(Int32 startingIndex, Int32 removedItemsCount) {
            // In reverse, the index is recomputed from the shrinking child count. Example: with 5
            // children, removing source items 1 and 2 first removes child 3 (source 1), then with
            // 4 children removes child 2, which now holds source 2.
            if (ReverseOrder) {
                for (Int32 i = 0; i < removedItemsCount; i++) {
                    switch (Orientation) {
                        case System.Windows.Controls.Orientation.Horizontal:
                            RemoveColumnAt(_grid.Children.Count - startingIndex - 1);
                            break;
                        case System.Windows.Controls.Orientation.Vertical:
                            RemoveRowAt(_grid.Children.Count - startingIndex - 1);
                            break;
                        default:
                            break;
                    }

                }
            } else {
                for (Int32 i = 0; i < removedItemsCount; i++) {
                    switch (Orientation) {
                        case System.Windows.Controls.Orientation.Horizontal:
                            RemoveColumnAt(startingIndex);
                            break;
                        case System.Windows.Controls.Orientation.Vertical:
                            RemoveRowAt(startingIndex);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A null source is ignored.
        /// </summary>
        private void AddItems(Int32 startingIndex, Int32 newItemsCount) {
            if (ItemsSource != null) {
                IList itemsSource = ItemsSource as IList ?? ItemsSource.Cast<Object>().ToList();
                // Example: the source now has 7 items and 2 were added at index 5; 5+2 = 7, so
                // they are appended. In reverse order new items never go to the end of the child
                // list, so that case always inserts.
                if (startingIndex + newItemsCount == itemsSource.Count && !ReverseOrder) {
                    AppendItems(newItemsCount);
                } else {
                    InsertItems(startingIndex, newItemsCount);
                }
            }
        }
        /// <summary>
        /// In reverse order every new item goes to slot Count-startingIndex-newItemsCount of the
        /// already grown source, so each later item lands before the previous one. Example: with
        /// Count=5 and two items inserted at index 1, both go to slot 2, and the second ends up in
        /// slot 2 ahead of the first.
        /// </summary>
        private void InsertItems(Int32 startingIndex, Int32 newItemsCount) {
            IList itemsSource = ItemsSource as IList ?? ItemsSource.Cast<Object>().ToList();
            if (ReverseOrder) {
                for (Int32 i = 0; i < newItemsCount; i++) {

                    switch (Orientation) {
                        case System.Windows.Controls.Orientation.Horizontal:
                            InsertColumnAt(itemsSource[startingIndex + i], itemsSource.Count - startingIndex - newItemsCount);
                            break;
                        case System.Windows.Controls.Orientation.Vertical:
                            InsertRowAt(itemsSource[startingIndex + i], itemsSource.Count - startingIndex - newItemsCount);
                            break;
                        default:
                            break;
                    }

                }
            } else {
                // Each new item goes to its own source index. Example: two items at index 1 land
                // in slots 1 and 2, pushing the older cells right or down.
                for (Int32 i = 0; i < newItemsCount; i++) {
                    switch (Orientation) {
                        case System.Windows.Controls.Orientation.Horizontal:
                            InsertColumnAt(itemsSource[startingIndex + i], startingIndex + i);
                            break;
                        case System.Windows.Controls.Orientation.Vertical:
                            InsertRowAt(itemsSource[startingIndex + i], startingIndex + i);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        private void AppendItems(Int32 newItemsCount) {
            IList itemsSource = ItemsSource as IList ?? ItemsSource.Cast<Object>().ToList();
            // Example: 7 items after 2 were added, so i runs over 5 and 6.
            for (Int32 i = itemsSource.Count - newItemsCount; i < itemsSource.Count; i++) {
                switch (Orientation) {
                    case System.Windows.Controls.Orientation.Horizontal:
                        InsertColumnAt(itemsSource[i], i);
                        break;
                    case System.Windows.Controls.Orientation.Vertical:
                        InsertRowAt(itemsSource[i], i);
                        break;
                    default:
                        break;
                }
            }
        }
        public VizGridView() {
            // Horizontal is the default layout.
            Orientation = System.Windows.Controls.Orientation.Horizontal;
            CellProportion = Double.NaN;
            GridProportion = Double.NaN;
            InitializeComponent();
        }

        private ObjectPool<UIElement> ItemContentPool;
        private DataTemplate _ItemTemplate;
        /// <summary>
        /// Marks the one background fill allowed to keep adding cells; each rebuild clears or
        /// replaces it.
        /// </summary>
        private Thread _fillThread;

        /// <summary>
        /// Every full rebuild throws away all rows, columns and children, and then adds items one
        /// at a time. A background fill that is still running stops at its next step.
        /// </summary>
        private void UpdateList(IEnumerable oldSource) {
            // Cleared before the grid is emptied, so any fill step that runs after this point
            // fails its owner check and adds nothing.
            _fillThread = null;
            _grid.RowDefinitions.Clear();
            _grid.ColumnDefinitions.Clear();
            _grid.Children.Clear();
            if (ItemsSource != null) {

                if (ReverseOrder) {
                    // The background path is taken only when the application has a main window and
                    // PosponePopulation is set. Otherwise every item is added on the calling
                    // thread before UpdateList returns.
                    if (Application.Current != null && Application.Current.MainWindow != null && PosponePopulation) {
                        // Stored in _fillThread before Start, so the new thread's first owner
                        // check already matches.
                        Thread thread = _fillThread = new Thread(InsertReverse);
                        thread.Start(false);
                    } else {
                        InsertReverse(true);
                    }
                } else {
                    if (Application.Current != null && Application.Current.MainWindow != null && PosponePopulation) {
                        Thread thread = _fillThread = new Thread(Insert);
                        thread.Start(false);
                    } else {
                        Insert(true);
                    }
                }
            }
        }
        /// <summary>
        /// The argument comes in as object so that this method can also serve as a
        /// ParameterizedThreadStart. In the async form every step is marshalled to the UI thread,
        /// and the loop ends when InsertSync returns false or a newer rebuild has started.
        /// </summary>
        private void Insert(object synchronous) {

            if ((Boolean)synchronous) {
                for (Int32 i = 0; InsertSync(i); i++) { }
            } else {
                // Dispatcher.Invoke blocks this thread until each step has run at ApplicationIdle
                // priority. As a result the items are added in order, one per idle pass, while the
                // UI keeps handling input between them. The owner check and the insertion run
                // together in one dispatcher call.
                Thread own = Thread.CurrentThread;
                for (Int32 i = 0;
                    (Boolean)Dispatcher.Invoke(
                        (Delegate)new InsertSyncDelegate(p => own == _fillThread && InsertSync(p)), DispatcherPriority.ApplicationIdle, i);
                    i++) { }
            }
        }
        private void InsertReverse(object synchronous) {

            // Same flow as Insert, except that each step goes through InsertReverseSync.
            if ((Boolean)synchronous) {
                for (Int32 i = 0; InsertReverseSync(i); i++) { }
            } else {
                Thread own = Thread.CurrentThread;
                for (Int32 i = 0;
                    (Boolean)Dispatcher.Invoke(
                        (Delegate)new InsertSyncDelegate(p => own == _fillThread && InsertReverseSync(p)), DispatcherPriority.ApplicationIdle, i);
                    i++) { }
            }
        }


        /// <summary>
        /// Typed target for Dispatcher.Invoke; its boxed Boolean result is unboxed to decide
        /// whether the fill loop goes on.
        /// </summary>
        public delegate Boolean InsertSyncDelegate(Int32 position);

        /// <summary>
        /// Adds the item at position and returns false once position reaches the end of the
        /// source. The source is read fresh on each call, so items added or removed meanwhile
        /// change where the loop stops.
        /// </summary>
        private Boolean InsertSync(Int32 position) {
            IList itemsSource = ItemsSource as IList ?? ItemsSource.Cast<Object>().ToList();
            if (position < itemsSource.Count) {
                Object item = itemsSource[position];
                switch (Orientation) {
                    case System.Windows.Controls.Orientation.Horizontal:
                        InsertColumnAt(item, position);
                        break;
                    case System.Windows.Controls.Orientation.Vertical:
                        InsertRowAt(item, position);
                        break;
                }

                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Cell position p shows item Count-p-1. Example with 3 items: p = 0, 1, 2 take items 2, 1,
        /// 0, with each new cell appended after the last.
        /// </summary>
        private Boolean InsertReverseSync(Int32 position) {
            IList itemsSource = ItemsSource as IList ?? ItemsSource.Cast<Object>().ToList();
            if (position < itemsSource.Count) {
                Object item = itemsSource[itemsSource.Count - position - 1];
                switch (Orientation) {
                    case System.Windows.Controls.Orientation.Horizontal:
                        InsertColumnAt(item, position);
                        break;
                    case System.Windows.Controls.Orientation.Vertical:
                        InsertRowAt(item, position);
                        break;
                }

                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Rows are sized to their content. When a row is inserted in the middle, later children
        /// shift down one row before the new child arrives, so child i stays in row i.
        /// </summary>
        private void InsertRowAt(Object item, Int32 rowPos) {
            RowDefinition rd = new RowDefinition();
            if (rowPos == _grid.RowDefinitions.Count) {
                _grid.RowDefinitions.Add(rd);
            } else {
                _grid.RowDefinitions.Insert(rowPos, rd);
                // The loop starts at rowPos because the child now at rowPos and all later ones
                // move down. The new child is inserted only afterwards, so it is not shifted.
                for (Int32 i = rowPos; i < _grid.Children.Count; i++) {
                    Grid.SetRow(_grid.Children[i], i + 1);
                }
            }
            rd.Height = new GridLength(0, GridUnitType.Auto);

            UIElement control = CreateItemControl(item, rowPos);
            if (control != null) {
                Grid.SetRow(control, rowPos);
            }
        }
        private UIElement CreateItemControl(Object item, Int32 pos) {
            UIElement control = null;
            // A source with both ItemTemplate and ItemTemplateSelector is rejected. Having
            // neither, or a selector that returns null, yields no control.
            if (ItemTemplate != null && ItemTemplateSelector != null) {
                throw new ArgumentException("cannot specify both ItemTemplate and ItemTemplateSelector");
            }
            if (ItemTemplate != null) {
                control = ItemContentPool.GetObject();
            }
            if (ItemTemplateSelector != null) {
                DataTemplate dt = ItemTemplateSelector.SelectTemplate(item, this);
                if (dt != null) {
                    control = dt.LoadContent() as UIElement;
                }
            }

            if (control != null) {
                (control as FrameworkElement).DataContext = item;
                // Inserting at pos keeps the order of the children equal to the order of the rows
                // or columns, which every index calculation in this class relies on.
                _grid.Children.Insert(pos, control);
            }
            return control;
        }
        /// <summary>
        /// Later children get their new row before the removal. Example: with rows 0 to 3, removing
        /// row 1 sets children 2 and 3 to rows 1 and 2, and then child 1 is removed, so the indexes
        /// match again.
        /// </summary>
        private void RemoveRowAt(Int32 rowPos) {
            _grid.RowDefinitions.RemoveAt(rowPos);
            for (Int32 i = rowPos + 1; i < _grid.Children.Count; i++) {
                Grid.SetRow(_grid.Children[i], i - 1);
            }
            _grid.Children.RemoveAt(rowPos);
        }
        private void RemoveColumnAt(Int32 colPos) {
            _grid.ColumnDefinitions.RemoveAt(colPos);
            for (Int32 i = colPos + 1; i < _grid.Children.Count; i++) {
                Grid.SetColumn(_grid.Children[i], i - 1);
            }
            _grid.Children.RemoveAt(colPos);
        }
        /// <summary>
        /// Same as InsertRowAt but for columns, which are sized to their content.
        /// </summary>
        private void InsertColumnAt(Object item, Int32 colPos) {
            ColumnDefinition cd = new ColumnDefinition();
            if (colPos == _grid.ColumnDefinitions.Count) {
                _grid.ColumnDefinitions.Add(cd);
            } else {
                _grid.ColumnDefinitions.Insert(colPos, cd);
                for (Int32 i = colPos; i < _grid.Children.Count; i++) {
                    Grid.SetColumn(_grid.Children[i], i + 1);
                }
            }
            cd.Width = new GridLength(0, GridUnitType.Auto);
            UIElement control = CreateItemControl(item, colPos);
            if (control != null) {
                Grid.SetColumn(control, colPos);
            }
        }
        void _grid_SizeChanged(Object sender, SizeChangedEventArgs e) {
            // Keeps CurrentWidth and CurrentHeight in step with each resize.
            UpdateGridSize();
        }

        /// <summary>
        /// Returns the VizGridView that hosts this one through a Grid in between, that is, when
        /// this view is a cell of another VizGridView. Any other parent chain gives null.
        /// </summary>
        public VizGridView ParentGrid {
            get {
                if (Parent != null && Parent is Grid) {
                    Grid g = (Parent as Grid);
                    if (g.Parent != null && g.Parent is VizGridView) {
                        return g.Parent as VizGridView;
                    }
                }
                return null;
            }
        }
    }
}
