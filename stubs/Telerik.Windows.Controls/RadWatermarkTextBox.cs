// Stand-in for Telerik's RadWatermarkTextBox (Telerik.Windows.Controls): a WPF TextBox whose
// CurrentText follows the typed text at once (two-way by default, so bindings and their validation
// rules sit on CurrentText) and whose WatermarkContent is shown while the box is empty.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Mirrors CurrentText and Text into each other, writing only when they differ so neither
    /// handler loops, and redraws the watermark after each text change.
    /// </summary>
    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty CurrentTextProperty = DependencyProperty.Register(
            nameof(CurrentText), typeof(string), typeof(RadWatermarkTextBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCurrentTextChanged));

        public static readonly DependencyProperty WatermarkContentProperty = DependencyProperty.Register(
            nameof(WatermarkContent), typeof(object), typeof(RadWatermarkTextBox),
            new PropertyMetadata(null, (d, e) => ((RadWatermarkTextBox)d).UpdateWatermark()));

        public string CurrentText
        {
            get => (string)GetValue(CurrentTextProperty);
            set => SetValue(CurrentTextProperty, value);
        }

        public object WatermarkContent
        {
            get => GetValue(WatermarkContentProperty);
            set => SetValue(WatermarkContentProperty, value);
        }

        private static void OnCurrentTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (RadWatermarkTextBox)d;
            var text = (string)e.NewValue ?? string.Empty;
            if (textBox.Text != text)
            {
                textBox.Text = text;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (CurrentText != Text)
            {
                SetCurrentValue(CurrentTextProperty, Text);
            }
            UpdateWatermark();
        }

        /// <summary>The watermark is drawn as the background while the box is empty.</summary>
        private void UpdateWatermark()
        {
            if (string.IsNullOrEmpty(Text) && WatermarkContent != null)
            {
                var watermark = WatermarkContent as Visual ?? new TextBlock
                {
                    Text = WatermarkContent.ToString(),
                    Foreground = SystemColors.GrayTextBrush,
                    Margin = new Thickness(3, 1, 0, 0)
                };
                // Unlike Telerik, which shows the watermark through its template, this stub paints
                // it as the local Background, replacing any Background set on the box and clearing
                // it once text is typed.
                Background = new VisualBrush(watermark) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
            }
            else
            {
                ClearValue(BackgroundProperty);
            }
        }
    }
}
