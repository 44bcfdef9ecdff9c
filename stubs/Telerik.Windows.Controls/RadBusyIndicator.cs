// Stand-in for Telerik's RadBusyIndicator (Telerik.Windows.Controls): a ContentControl that, while
// IsBusy, lays a box over its content showing BusyContent and a progress bar (ProgressValue 0..100,
// or running if IsIndeterminate); the box keeps the mouse away from the content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty = DependencyProperty.Register(
            nameof(BusyContent), typeof(object), typeof(RadBusyIndicator), new PropertyMetadata(null));

        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register(
            nameof(ProgressValue), typeof(double), typeof(RadBusyIndicator), new PropertyMetadata(0d));

        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register(
            nameof(IsIndeterminate), typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(true));

        private static ControlTemplate _template;

        public RadBusyIndicator()
        {
            // Set as a local value, this template outranks any Template that a Style or theme
            // sets, so the indicator's look cannot be restyled, unlike Telerik's indicator, whose
            // template comes from its theme style.
            Template = _template ??= CreateTemplate();
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public object BusyContent
        {
            get => GetValue(BusyContentProperty);
            set => SetValue(BusyContentProperty, value);
        }

        public double ProgressValue
        {
            get => (double)GetValue(ProgressValueProperty);
            set => SetValue(ProgressValueProperty, value);
        }

        public bool IsIndeterminate
        {
            get => (bool)GetValue(IsIndeterminateProperty);
            set => SetValue(IsIndeterminateProperty, value);
        }

        private static ControlTemplate CreateTemplate()
        {
            var root = new FrameworkElementFactory(typeof(Grid));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            root.AppendChild(content);

            var overlay = new FrameworkElementFactory(typeof(Border));
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            // The overlay shows as soon as IsBusy turns true; Telerik's indicator first waits for
            // its DisplayAfter delay.
            overlay.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(IsBusy))
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Converter = new BooleanToVisibilityConverter()
            });
            var box = new FrameworkElementFactory(typeof(StackPanel));
            box.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            box.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            box.SetValue(Panel.BackgroundProperty, SystemColors.ControlBrush);
            var busyContent = new FrameworkElementFactory(typeof(ContentPresenter));
            busyContent.SetValue(FrameworkElement.MarginProperty, new Thickness(8));
            busyContent.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(BusyContent)) { RelativeSource = RelativeSource.TemplatedParent });
            var progress = new FrameworkElementFactory(typeof(ProgressBar));
            progress.SetValue(FrameworkElement.HeightProperty, 12d);
            progress.SetValue(FrameworkElement.MinWidthProperty, 160d);
            progress.SetValue(FrameworkElement.MarginProperty, new Thickness(8, 0, 8, 8));
            progress.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new Binding(nameof(ProgressValue)) { RelativeSource = RelativeSource.TemplatedParent });
            progress.SetBinding(ProgressBar.IsIndeterminateProperty, new Binding(nameof(IsIndeterminate)) { RelativeSource = RelativeSource.TemplatedParent });
            box.AppendChild(busyContent);
            box.AppendChild(progress);
            overlay.AppendChild(box);
            root.AppendChild(overlay);

            return new ControlTemplate(typeof(RadBusyIndicator)) { VisualTree = root };
        }
    }
}
