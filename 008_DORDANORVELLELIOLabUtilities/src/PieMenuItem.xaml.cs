/*
 * Draws one wedge of a pie menu and turns pointer input inside the wedge into a command. The
 * owning PieMenu sets Center, Angle, AngularWidth and the radii during its arrange pass.
 * UpdateGeometry turns these into the arc path, the icon transforms and the final rotation and
 * translation, and it runs again on each arrange. Mouse down, move and up are observed even when
 * already handled, and together they track whether the press began inside the wedge, so the
 * command fires only for a press that started and ended here. Drag and hover events open and close
 * the tooltip, and drag enter also cancels the menu's pending close.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;


namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Eingabelogik für PieMenuItem.xaml
    /// </summary>
    public partial class PieMenuItem : DragEnabledButton
    {
        public static readonly DependencyProperty IsItemEnabledProperty = DependencyProperty.Register("IsItemEnabled", typeof(bool), typeof(PieMenuItem), null);

        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register("Center", typeof(Point), typeof(PieMenuItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnCenterChanged)));
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(PieMenuItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnAngleChanged)));
        public static readonly DependencyProperty AngularWidthProperty = DependencyProperty.Register("AngularWidth", typeof(double), typeof(PieMenuItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnAngularWidthChanged)));
        public static readonly DependencyProperty InnerRadiusProperty = DependencyProperty.Register("InnerRadius", typeof(double), typeof(PieMenuItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInnerRadiusChanged)));
        public static readonly DependencyProperty OuterRadiusProperty = DependencyProperty.Register("OuterRadius", typeof(double), typeof(PieMenuItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnOuterRadiusChanged)));
        public static readonly DependencyProperty IsMousePressedProperty = DependencyProperty.Register("IsMousePressed", typeof(bool), typeof(PieMenuItem), null);
        public static readonly DependencyProperty IsInitialMouseDownInsideProperty = DependencyProperty.Register("IsInitialMouseDownInside", typeof(bool), typeof(PieMenuItem), null);

        public bool IsItemEnabled
        {
            get => (bool) GetValue(IsItemEnabledProperty);
            set => SetValue(IsItemEnabledProperty, value);
        }

        public Point Center
        {
            get => (Point)GetValue(CenterProperty);
            set => SetValue(CenterProperty, value);
        }
        private static void OnCenterChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenuItem)obj).UpdateGeometry();
        }

        public double Angle
        {
            get => (double)GetValue(AngleProperty);
            set => SetValue(AngleProperty, value);
        }
        private static void OnAngleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenuItem)obj).UpdateGeometry();
        }

        public double AngularWidth
        {
            get => (double)GetValue(AngularWidthProperty);
            set => SetValue(AngularWidthProperty, value);
        }
        private static void OnAngularWidthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenuItem)obj).UpdateGeometry();
        }

        public double InnerRadius
        {
            get => (double)GetValue(InnerRadiusProperty);
            set => SetValue(InnerRadiusProperty, value);
        }
        private static void OnInnerRadiusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenuItem)obj).InvalidateVisual();
        }

        public double OuterRadius
        {
            get => (double)GetValue(OuterRadiusProperty);
            set => SetValue(OuterRadiusProperty, value);
        }
        private static void OnOuterRadiusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((PieMenuItem)obj).InvalidateVisual();
        }

        public bool IsMousePressed
        {
            get => (bool)GetValue(IsMousePressedProperty);
            set => SetValue(IsMousePressedProperty, value);
        }

        public bool IsInitialMouseDownInside
        {
            get => (bool)GetValue(IsInitialMouseDownInsideProperty);
            set => SetValue(IsInitialMouseDownInsideProperty, value);
        }

        public PieMenuItem()
        {
            InitializeComponent();

            // These must follow InitializeComponent: the AngularWidth callback runs
            // UpdateGeometry, which writes to the named parts created there.
            OuterRadius = 100;
            InnerRadius = 5;
            AngularWidth = 30;

            // Registered with handledEventsToo set, so these run even when the base button marks
            // the mouse events handled.
            AddHandler(UIElement.MouseMoveEvent, new RoutedEventHandler(OnMouseMoveCallMeAlways), true);
            AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler(OnMouseDownCallMeAlways), true);
            AddHandler(UIElement.MouseUpEvent, new RoutedEventHandler(OnMouseUpCallMeAlways), true);
        }

        private void OnMouseUpCallMeAlways(object sender, RoutedEventArgs e)
        {
            MouseEventArgs mouseArgs = e as MouseEventArgs;
            // Releasing outside Area cancels the press. Releasing inside leaves both flags set, so
            // the command fires on the next MouseMove inside Area, not here.
            if (Area.InputHitTest(mouseArgs.GetPosition(Area)) == null)
            {
                IsInitialMouseDownInside = false;
                IsMousePressed = false;
            }
        }

        private void OnMouseMoveCallMeAlways(object sender, RoutedEventArgs e)
        {
            MouseEventArgs mouseArgs = e as MouseEventArgs;
            Point point = mouseArgs.GetPosition(Area);
            IInputElement hitElement = Area.InputHitTest(point);
            // A null hit on Area means the pointer is outside the wedge's hit-testable shape.
            UpdateStateOnMouseMove(hitElement != null, mouseArgs.LeftButton);
        }

        /// <summary>
        /// Example: a press inside sets both flags, and moving inside while still pressed keeps
        /// IsMousePressed true. Moving inside after the release clears both flags and runs Command
        /// once. Moving outside while pressed sets IsMousePressed false but keeps
        /// IsInitialMouseDownInside, so coming back in restores IsMousePressed.
        /// </summary>
        private void UpdateStateOnMouseMove(bool hit, MouseButtonState mouseButtonState)
        {
            // mouse button was released, we were the original element and we were the original hit by the mouse button press
            if (hit && (mouseButtonState == MouseButtonState.Released) && IsInitialMouseDownInside && IsMousePressed)
            {
                IsInitialMouseDownInside = false;
                IsMousePressed = false;

                // Mouse cursor is in my area / api as up. I was originaly hit.

                // Execute associated command
                if (this.Command != null && this.Command.CanExecute(null) == true)
                {
                    this.Command.Execute(null);
                }
                return;
            }
            // else
            if (mouseButtonState == MouseButtonState.Released)
            {
                IsInitialMouseDownInside = false;
            }
            IsMousePressed = (mouseButtonState == MouseButtonState.Pressed) && hit && IsInitialMouseDownInside;
        }

        /// <summary>
        /// Marks this item as where the press began, which UpdateStateOnMouseMove requires before
        /// it will run the command.
        /// </summary>
        private void OnMouseDownCallMeAlways(object sender, RoutedEventArgs e)
        {
            // ok, mouse has been pressed when it was in my area. so i am the original hit by the mouse button press.
            IsInitialMouseDownInside = true;

            // mouse was pressed.
            IsMousePressed = IsInitialMouseDownInside;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The desired size is the bounds of Area's current geometry, stroked with a 1-unit
            // pen, so it follows the last UpdateGeometry rather than the constraint.
            return Area.RenderedGeometry.GetRenderBounds(new Pen(new SolidColorBrush(Colors.Black), 1)).Size;
        }
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            UpdateGeometry();
            return base.ArrangeOverride(arrangeBounds);
        }

        private void UpdateGeometry()
        {
            // Icon half-size from the wedge angle w in radians: w / (2 + w) * OuterRadius. For
            // AngularWidth 90 and OuterRadius 100, w is about 1.571 and iconSize about 44.0, which
            // gives an 88 x 88 ViewBox.
            double iconSize = Math.PI * AngularWidth / 180 / (2 + Math.PI * AngularWidth / 180) * OuterRadius;
            // The whole wedge is rotated by Angle and finally translated so that its origin lands
            // on Center.
            _CommonRotation.Angle = Angle;
            // The outline runs from (0, R) along the outer arc to (R sin w, R cos w), then inward
            // to the inner radius, and back along the inner arc to (0, InnerRadius); with 90
            // degrees and R 100, the outer arc ends near (100, 0).
            _PathFigure.StartPoint = new System.Windows.Point(0, OuterRadius);
            _OuterArc.Size = new System.Windows.Size(OuterRadius, OuterRadius);
            _OuterArc.Point = new Point(OuterRadius * Math.Sin(Math.PI * AngularWidth / 180), OuterRadius * Math.Cos(Math.PI * AngularWidth / 180));
            _Segment2.Point = new Point(InnerRadius * Math.Sin(Math.PI * AngularWidth / 180), InnerRadius * Math.Cos(Math.PI * AngularWidth / 180));
            _InnerArc.Size = new System.Windows.Size(InnerRadius, InnerRadius);
            _InnerArc.Point = new Point(0, InnerRadius);
            // Scaling by 1/sqrt(2) around the box center shrinks the icon to about 0.707 of the
            // ViewBox.
            _IconScale.ScaleX = 1 / Math.Sqrt(2);
            _IconScale.ScaleY = _IconScale.ScaleX;
            _IconScale.CenterX = iconSize;
            _IconScale.CenterY = iconSize;
            // The two icon rotations, AngularWidth/2 - Angle and -AngularWidth/2, add up to
            // -Angle, the opposite of the wedge rotation.
            _IconRotate1.Angle = AngularWidth / 2 - Angle;
            _IconRotate1.CenterX = iconSize;
            _IconRotate1.CenterY = iconSize;
            // Shifts the icon box by -iconSize horizontally and by OuterRadius - 2 * iconSize
            // vertically; for R 100 and iconSize 44 that is (-44, 12), so an 88-high box reaches y
            // = 100.
            _IconTranslate.X = -iconSize;
            _IconTranslate.Y = OuterRadius - 2 * iconSize;
            _IconRotate2.Angle = -AngularWidth / 2;
            _IconRotate2.CenterX = 0;
            _IconRotate2.CenterY = 0;
            _ViewBox.Width = 2 * iconSize;
            _ViewBox.Height = 2 * iconSize;
            _CommonTranslation.X = Center.X;
            _CommonTranslation.Y = Center.Y;
            // Forces a synchronous layout pass, so the new part values take effect right away.
            UpdateLayout();
        }

        #region Events
        /// <summary>
        /// Assigned by PieMenu during arrange. Drag enter dereferences it, so the menu must have
        /// arranged this item before a drag reaches it.
        /// </summary>
        public PieMenu Menu { get; set; }

        private void ThisControl_DragEnter(object sender, DragEventArgs e)
        {
            // Keeps the menu open while a drag moves from the menu or another item onto this
            // wedge.
            Menu.Closing = false;
            UpdateDragEventEffects(e);
            CustomToolTip.IsOpen = true;
        }



        private void ThisControl_DragLeave(object sender, DragEventArgs e)
        {
            CustomToolTip.IsOpen = false;
        }

        private void Area_MouseEnter(object sender, MouseEventArgs e)
        {
            CustomToolTip.IsOpen = true;
        }

        private void Area_MouseLeave(object sender, MouseEventArgs e)
        {
            CustomToolTip.IsOpen = false;
        }
        #endregion
    }
}
