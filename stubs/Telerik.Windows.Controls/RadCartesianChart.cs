// Stand-in for Telerik's chart (RadCartesianChart in Telerik.Windows.Controls; axes, series,
// series provider and descriptors, behaviours and track-ball event data in
// Telerik.Windows.Controls.ChartView). The chart is a renderer, so here it is a plain holder: it
// keeps Zoom, PanOffset, its axes, its series (each series reads its data points from ItemsSource
// through its bindings) and its behaviours, and it makes one series per item of a series provider's
// Source with the descriptor the provider's selector picks. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    [ContentProperty(nameof(Series))]
    public class RadCartesianChart : Control
    {
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            nameof(Zoom), typeof(Size), typeof(RadCartesianChart), new PropertyMetadata(new Size(1, 1)));

        public static readonly DependencyProperty PanOffsetProperty = DependencyProperty.Register(
            nameof(PanOffset), typeof(Point), typeof(RadCartesianChart), new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty HorizontalAxisProperty = DependencyProperty.Register(
            nameof(HorizontalAxis), typeof(CartesianAxis), typeof(RadCartesianChart), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty VerticalAxisProperty = DependencyProperty.Register(
            nameof(VerticalAxis), typeof(CartesianAxis), typeof(RadCartesianChart), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty SeriesProviderProperty = DependencyProperty.Register(
            nameof(SeriesProvider), typeof(ChartSeriesProvider), typeof(RadCartesianChart), new PropertyMetadata(null, OnSeriesProviderChanged));

        private readonly List<ChartSeries> _providedSeries = new List<ChartSeries>();

        public RadCartesianChart()
        {
            Series = new ObservableCollection<CartesianSeries>();
            Series.CollectionChanged += (s, e) => UpdateLogicalChildren(e.OldItems, e.NewItems);
            Behaviors = new ChartBehaviorCollection(this);
            // A transparent surface, so the pointer is seen over the whole chart.
            var surface = new FrameworkElementFactory(typeof(Border));
            surface.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            Template = new ControlTemplate(typeof(RadCartesianChart)) { VisualTree = surface };
        }

        public Size Zoom
        {
            get => (Size)GetValue(ZoomProperty);
            set => SetValue(ZoomProperty, value);
        }

        public Point PanOffset
        {
            get => (Point)GetValue(PanOffsetProperty);
            set => SetValue(PanOffsetProperty, value);
        }

        public CartesianAxis HorizontalAxis
        {
            get => (CartesianAxis)GetValue(HorizontalAxisProperty);
            set => SetValue(HorizontalAxisProperty, value);
        }

        public CartesianAxis VerticalAxis
        {
            get => (CartesianAxis)GetValue(VerticalAxisProperty);
            set => SetValue(VerticalAxisProperty, value);
        }

        public ChartSeriesProvider SeriesProvider
        {
            get => (ChartSeriesProvider)GetValue(SeriesProviderProperty);
            set => SetValue(SeriesProviderProperty, value);
        }

        public ObservableCollection<CartesianSeries> Series { get; }

        public ChartBehaviorCollection Behaviors { get; }

        protected override IEnumerator LogicalChildren
            => new object[] { HorizontalAxis, VerticalAxis }.Where(a => a != null).Concat(Series).GetEnumerator();

        private static void OnLogicalChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            => ((RadCartesianChart)d).UpdateLogicalChildren(e.OldValue == null ? null : new[] { e.OldValue }, e.NewValue == null ? null : new[] { e.NewValue });

        private void UpdateLogicalChildren(IList removed, IList added)
        {
            foreach (var child in removed ?? new object[0]) RemoveLogicalChild(child);
            foreach (var child in added ?? new object[0]) AddLogicalChild(child);
        }

        private static void OnSeriesProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (RadCartesianChart)d;
            if (e.OldValue is ChartSeriesProvider oldProvider) oldProvider.SourceChanged -= chart.OnProviderSourceChanged;
            if (e.NewValue is ChartSeriesProvider newProvider) newProvider.SourceChanged += chart.OnProviderSourceChanged;
            chart.OnProviderSourceChanged(chart, EventArgs.Empty);
        }

        /// <summary>Replaces the series made from the provider's previous source with new ones.</summary>
        private void OnProviderSourceChanged(object sender, EventArgs e)
        {
            foreach (var series in _providedSeries.OfType<CartesianSeries>()) Series.Remove(series);
            _providedSeries.Clear();
            if (SeriesProvider != null)
            {
                _providedSeries.AddRange(SeriesProvider.CreateSeries());
                foreach (var series in _providedSeries.OfType<CartesianSeries>()) Series.Add(series);
            }
        }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class CartesianAxis : Control
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(object), typeof(CartesianAxis), new PropertyMetadata(null));

        public object Title
        {
            get => GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }

    /// <summary>
    /// Unlike Telerik's LinearAxis, this stub has no range or step properties such as Minimum,
    /// Maximum or MajorStep.
    /// </summary>
    public class LinearAxis : CartesianAxis
    {
    }

    /// <summary>Reads one value of a data point from a data item.</summary>
    public abstract class DataPointBinding
    {
        public abstract object GetValue(object instance);
    }

    /// <summary>Reads the (dotted) property path PropertyName from a data item.</summary>
    public class PropertyNameDataPointBinding : DataPointBinding
    {
        public PropertyNameDataPointBinding(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        public override object GetValue(object instance) => PathReader.Read(instance, PropertyName);
    }

    internal static class PathReader
    {
        public static object Read(object instance, string path)
        {
            if (string.IsNullOrEmpty(path)) return instance;
            foreach (var name in path.Split('.'))
            {
                if (instance == null) return null;
                var property = instance.GetType().GetProperty(name) ?? throw new InvalidOperationException($"{instance.GetType()} has no property {name}.");
                instance = property.GetValue(instance);
            }
            return instance;
        }
    }

    /// <summary>One point of a series: the data item it was read from and its values.</summary>
    public class DataPoint
    {
        public object DataItem { get; internal set; }

        public object Category { get; internal set; }

        public double? Value { get; internal set; }

        public double? XValue { get; internal set; }

        public double? YValue { get; internal set; }
    }

    public abstract class ChartSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), new PropertyMetadata(null));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>The points read from the current ItemsSource.</summary>
        public IList<DataPoint> DataPoints
            => ItemsSource?.Cast<object>().Select(item => { var point = new DataPoint { DataItem = item }; Fill(point); return point; }).ToList()
               ?? new List<DataPoint>();

        protected abstract void Fill(DataPoint point);

        protected static double? ToDouble(object value) => value == null ? (double?)null : Convert.ToDouble(value, CultureInfo.InvariantCulture);
    }

    public abstract class CartesianSeries : ChartSeries
    {
    }

    public abstract class CategoricalSeries : CartesianSeries
    {
        public DataPointBinding CategoryBinding { get; set; }

        public DataPointBinding ValueBinding { get; set; }

        protected override void Fill(DataPoint point)
        {
            point.Category = CategoryBinding?.GetValue(point.DataItem);
            point.Value = ToDouble(ValueBinding?.GetValue(point.DataItem));
        }
    }

    public class BarSeries : CategoricalSeries
    {
    }

    public class ScatterPointSeries : CartesianSeries
    {
        public DataPointBinding XValueBinding { get; set; }

        public DataPointBinding YValueBinding { get; set; }

        protected override void Fill(DataPoint point)
        {
            point.XValue = ToDouble(XValueBinding?.GetValue(point.DataItem));
            point.YValue = ToDouble(YValueBinding?.GetValue(point.DataItem));
        }
    }

    /// <summary>
    /// Makes a series for one item of a series provider's source: of the type its Style targets, else
    /// the descriptor's default; with that Style, the item as DataContext and the item's
    /// ItemsSourcePath value as ItemsSource.
    /// </summary>
    public abstract class ChartSeriesDescriptor : DependencyObject
    {
        public string ItemsSourcePath { get; set; }

        public Style Style { get; set; }

        protected abstract Type DefaultSeriesType { get; }

        public virtual ChartSeries CreateInstance(object context)
        {
            var type = typeof(ChartSeries).IsAssignableFrom(Style?.TargetType) ? Style.TargetType : DefaultSeriesType;
            var series = (ChartSeries)Activator.CreateInstance(type);
            if (Style != null) series.Style = Style;
            series.DataContext = context;
            series.ItemsSource = PathReader.Read(context, ItemsSourcePath) as IEnumerable;
            return series;
        }
    }

    public class CategoricalSeriesDescriptor : ChartSeriesDescriptor
    {
        public string CategoryPath { get; set; }

        public string ValuePath { get; set; }

        protected override Type DefaultSeriesType => typeof(BarSeries);

        public override ChartSeries CreateInstance(object context)
        {
            var series = base.CreateInstance(context);
            if (series is CategoricalSeries categorical)
            {
                if (CategoryPath != null) categorical.CategoryBinding = new PropertyNameDataPointBinding(CategoryPath);
                if (ValuePath != null) categorical.ValueBinding = new PropertyNameDataPointBinding(ValuePath);
            }
            return series;
        }
    }

    public class ScatterSeriesDescriptor : ChartSeriesDescriptor
    {
        public string XValuePath { get; set; }

        public string YValuePath { get; set; }

        protected override Type DefaultSeriesType => typeof(ScatterPointSeries);

        public override ChartSeries CreateInstance(object context)
        {
            var series = base.CreateInstance(context);
            if (series is ScatterPointSeries scatter)
            {
                if (XValuePath != null) scatter.XValueBinding = new PropertyNameDataPointBinding(XValuePath);
                if (YValuePath != null) scatter.YValueBinding = new PropertyNameDataPointBinding(YValuePath);
            }
            return series;
        }
    }

    /// <summary>Picks the descriptor for one item of a series provider's source.</summary>
    public abstract class ChartSeriesDescriptorSelector
    {
        public abstract ChartSeriesDescriptor SelectDescriptor(ChartSeriesProvider provider, object context);
    }

    /// <summary>
    /// Describes the chart's series by a Source collection: one series per item, made by the
    /// descriptor the SeriesDescriptorSelector picks (else the first of SeriesDescriptors).
    /// </summary>
    public class ChartSeriesProvider : Freezable
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(IEnumerable), typeof(ChartSeriesProvider), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty SeriesDescriptorSelectorProperty = DependencyProperty.Register(
            nameof(SeriesDescriptorSelector), typeof(ChartSeriesDescriptorSelector), typeof(ChartSeriesProvider),
            new PropertyMetadata(null, (d, e) => ((ChartSeriesProvider)d).RaiseSourceChanged()));

        public IEnumerable Source
        {
            get => (IEnumerable)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public ChartSeriesDescriptorSelector SeriesDescriptorSelector
        {
            get => (ChartSeriesDescriptorSelector)GetValue(SeriesDescriptorSelectorProperty);
            set => SetValue(SeriesDescriptorSelectorProperty, value);
        }

        public ObservableCollection<ChartSeriesDescriptor> SeriesDescriptors { get; } = new ObservableCollection<ChartSeriesDescriptor>();

        internal event EventHandler SourceChanged;

        internal IEnumerable<ChartSeries> CreateSeries()
            => (Source?.Cast<object>() ?? Enumerable.Empty<object>())
                .Select(item => (SeriesDescriptorSelector?.SelectDescriptor(this, item) ?? SeriesDescriptors.FirstOrDefault())?.CreateInstance(item))
                .Where(series => series != null)
                .ToList();

        private void RaiseSourceChanged() => SourceChanged?.Invoke(this, EventArgs.Empty);

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var provider = (ChartSeriesProvider)d;
            if (e.OldValue is INotifyCollectionChanged oldSource) oldSource.CollectionChanged -= provider.OnSourceCollectionChanged;
            if (e.NewValue is INotifyCollectionChanged newSource) newSource.CollectionChanged += provider.OnSourceCollectionChanged;
            provider.RaiseSourceChanged();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => RaiseSourceChanged();

        protected override Freezable CreateInstanceCore() => new ChartSeriesProvider();
    }

    public abstract class ChartBehavior : DependencyObject
    {
        private RadCartesianChart _chart;

        public RadCartesianChart Chart
        {
            get => _chart;
            internal set
            {
                if (_chart != null) Detach(_chart);
                _chart = value;
                if (_chart != null) Attach(_chart);
            }
        }

        internal virtual void Attach(RadCartesianChart chart)
        {
        }

        internal virtual void Detach(RadCartesianChart chart)
        {
        }
    }

    /// <summary>The chart's behaviours; each knows its chart.</summary>
    public class ChartBehaviorCollection : ObservableCollection<ChartBehavior>
    {
        private readonly RadCartesianChart _chart;

        public ChartBehaviorCollection(RadCartesianChart chart)
        {
            _chart = chart;
        }

        protected override void InsertItem(int index, ChartBehavior item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Chart = null;
            base.RemoveItem(index);
        }
    }

    /// <summary>
    /// The track ball: as the pointer moves over the chart it reports, per series, the data point at
    /// the pointer's horizontal position through TrackInfoUpdated. As nothing is drawn, the chart's
    /// width (zoomed and panned) spans the series' x range (categories: the points in order).
    /// </summary>
    public class ChartTrackBallBehavior : ChartBehavior
    {
        public event EventHandler<TrackBallInfoEventArgs> TrackInfoUpdated;

        internal override void Attach(RadCartesianChart chart) => chart.MouseMove += OnMouseMove;

        internal override void Detach(RadCartesianChart chart) => chart.MouseMove -= OnMouseMove;

        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var chart = (RadCartesianChart)sender;
            if (chart.ActualWidth <= 0)
            {
                return;
            }
            // The stub has no plot area or axis mapping, unlike Telerik's track ball. Here the
            // whole control width, scaled by Zoom.Width and shifted by PanOffset.X, spans the
            // data. For example, a pointer at X 150 on a 300-wide chart, with Zoom 1 and PanOffset
            // 0, gives a fraction of 0.5. A pointer left of the pan offset gives a fraction below
            // 0.
            var fraction = (e.GetPosition(chart).X - chart.PanOffset.X) / (chart.ActualWidth * chart.Zoom.Width);
            var infos = new List<DataPointInfo>();
            foreach (var series in chart.Series)
            {
                // Each read of DataPoints builds new DataPoint objects from ItemsSource, so the
                // reported points are new objects on every move. Telerik's series, by contrast,
                // keep their points in a DataPoints collection.
                var points = series.DataPoints;
                if (points.Count == 0)
                {
                    continue;
                }
                DataPoint point;
                var xs = points.Where(p => p.XValue.HasValue).ToList();
                if (xs.Count > 0)
                {
                    var min = xs.Min(p => p.XValue.Value);
                    // For series with x values, the fraction is spread over the min to max x
                    // range. The point with the nearest XValue is taken, so a fraction outside 0
                    // to 1 picks an end point.
                    var x = min + fraction * (xs.Max(p => p.XValue.Value) - min);
                    point = xs.OrderBy(p => Math.Abs(p.XValue.Value - x)).First();
                }
                else
                {
                    // For series without x values, the points are spaced evenly by index. For
                    // example, 5 points at fraction 0.5 give Round(0.5 * 4) = 2, the middle point.
                    // The index is clamped to the range 0 to 4.
                    point = points[Math.Max(0, Math.Min(points.Count - 1, (int)Math.Round(fraction * (points.Count - 1))))];
                }
                infos.Add(new DataPointInfo(point, series));
            }
            TrackInfoUpdated?.Invoke(this, new TrackBallInfoEventArgs(new ChartDataContext(infos)));
        }
    }

    public class DataPointInfo
    {
        public DataPointInfo(DataPoint dataPoint, ChartSeries series)
        {
            DataPoint = dataPoint;
            Series = series;
        }

        public DataPoint DataPoint { get; }

        public ChartSeries Series { get; }
    }

    public class ChartDataContext
    {
        public ChartDataContext(IEnumerable<DataPointInfo> dataPointInfos)
        {
            DataPointInfos = dataPointInfos.ToList();
        }

        public List<DataPointInfo> DataPointInfos { get; }
    }

    public class TrackBallInfoEventArgs : RadRoutedEventArgs
    {
        public TrackBallInfoEventArgs(ChartDataContext context)
        {
            Context = context;
        }

        public ChartDataContext Context { get; }
    }
}
