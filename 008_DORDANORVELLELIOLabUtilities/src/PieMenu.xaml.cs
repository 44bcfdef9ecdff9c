/*
 * Lays out its items as equal wedges of a circular menu and tracks whether the pointer or a drag
 * is over it. On each arrange pass, UpdateGeometry finds the PieMenuItem inside every item
 * container. It hands that item the center, radii, start angle and angular width, plus a back
 * reference to this menu. A change to an observable ItemsSource or to the radius properties leads
 * to a new layout pass, which redistributes the wedges. Mouse enter and leave set IsMouseOver
 * directly, while drag leave goes through a 200 ms timer that a later drag enter, on the menu or
 * any of its items, can cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Eingabelogik für PieMenu.xaml
    /// </summary>
    public partial class PieMenu : System.Windows.Controls.ItemsControl
    {
        /// <summary>
        /// Settable property separate from the inherited read-only UIElement.IsMouseOver; only the
        /// mouse and drag handlers and the close timer in this class change it.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverProperty = DependencyProperty.Register("IsMouseOver", typeof(bool), typeof(PieMenu), new FrameworkPropertyMetadata(false));
        public bool IsMouseOver
        {
            get => (bool)GetValue(IsMouseOverProperty);
            set => SetValue(IsMouseOverProperty, value);
        }

        /// <summary>
        /// Delays clearing IsMouseOver after a drag leaves, so a drag moving onto an item, whose
        /// DragEnter resets Closing, does not drop the flag. It raises Elapsed on a thread-pool
        /// thread and keeps repeating until stopped.
        /// </summary>
        System.Timers.Timer closeTimer = new System.Timers.Timer(200); 

        /// <summary>
        /// Constructor method for PieMenu class
        /// </summary>
        public PieMenu()
        {
            InitializeComponent();

            closeTimer.Elapsed += closeTimer_Elapsed;
        }
        private void closeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs off the UI thread, so the dependency property is set through the
            // Dispatcher; Stop keeps the repeating timer from firing again.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                IsMouseOver = false;
                closeTimer.Stop();
            }));
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Subscribing lets added or removed items reflow the wedges; a source without change
            // notification only reflows when ItemsSource itself is replaced.
            if (this.ItemsSource is INotifyCollectionChanged)
            {
                (this.ItemsSource as INotifyCollectionChanged).CollectionChanged += PieMenu_CollectionChanged;
            }
        }

        private void PieMenu_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.InvalidateArrange();
        }

        /// <summary>
        /// Write-only switch: true starts the close countdown and false cancels it. PieMenuItem
        /// sets it to false on drag enter through its Menu reference.
        /// </summary>
        public bool Closing
        {
            set
            {
                if (value)
                    closeTimer.Start();
                else
                    closeTimer.Stop();
            }
        }

        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register("Center", typeof(Point), typeof(PieMenu), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnCenterChanged)));
        public Point Center
        {
            get => (Point)GetValue(CenterProperty);
            set => SetValue(CenterProperty, value);
        }
        private static void OnCenterChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenu)obj).InvalidateVisual();
        }

        /// <summary>
        /// Passed unchanged to every item during arrange; InvalidateVisual forces a new layout
        /// pass, so the new radius reaches the items.
        /// </summary>
        public static readonly DependencyProperty InnerRadiusProperty = DependencyProperty.Register("InnerRadius", typeof(double), typeof(PieMenu), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInnerRadiusChanged)));
        public double InnerRadius
        {
            get => (double)GetValue(InnerRadiusProperty);
            set => SetValue(InnerRadiusProperty, value);
        }
        private static void OnInnerRadiusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenu)obj).InvalidateVisual();
        }

        public static readonly DependencyProperty OuterRadiusProperty = DependencyProperty.Register("OuterRadius", typeof(double), typeof(PieMenu), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnOuterRadiusChanged)));
        public double OuterRadius
        {
            get => (double)GetValue(OuterRadiusProperty);
            set => SetValue(OuterRadiusProperty, value);
        }
        private static void OnOuterRadiusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenu)obj).InvalidateVisual();
        }

        private void UpdateGeometry(Size finalSize)
        {
            if (Items.Count == 0)
                return;
            double angle = 0;
            // Each item gets an equal share of the full circle: with 4 items the width is 90 and
            // the start angles are 0, 90, 180 and 270.
            double angularWidth = 360.0 / Items.Count;
            foreach (object obj in Items)
            {
                // Items whose container holds no PieMenuItem are skipped, but the angle still
                // advances, so their slot stays empty.
                PieMenuItem pieMenuItem = HierarchieUtility.FindVisualChild<PieMenuItem>((ContentPresenter)ItemContainerGenerator.ContainerFromItem(obj));
                if (pieMenuItem != null)
                {
                    // Every wedge shares the center of the arranged area and an outer radius of
                    // half its smaller side; for 300 x 200 that gives center (150, 100) and radius
                    // 100.
                    pieMenuItem.Center = new Point(finalSize.Width / 2.0, finalSize.Height / (2.0));
                    pieMenuItem.OuterRadius = Math.Min(finalSize.Width / 2.0, finalSize.Height / (2.0));
                    pieMenuItem.InnerRadius = InnerRadius;
                    pieMenuItem.Angle = angle;
                    pieMenuItem.AngularWidth = angularWidth;
                    // Gives the item the reference it needs to reset Closing on drag enter.
                    pieMenuItem.Menu = this;
                }
                angle += angularWidth;
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // With no items, the base arrange is skipped and the full size is claimed.
            if (Items.Count == 0)
                return finalSize;
            UpdateGeometry(finalSize);
            return base.ArrangeOverride(finalSize);
        }

        #region Events
        private void ThisControl_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseOver = false;
        }
        private void ThisControl_MouseEnter(object sender, MouseEventArgs e)
        {
            IsMouseOver = true;
        }

        private void ThisControl_DragEnter(object sender, DragEventArgs e)
        {
            // A drag re-entering the menu cancels a pending close started by DragLeave.
            Closing = false;
            IsMouseOver = true;
        }

        private void ThisControl_DragLeave(object sender, DragEventArgs e)
        {
            Closing = true;
        }
        #endregion
    }
}
