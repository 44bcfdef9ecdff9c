/*
 * Builds a value-to-colour legend between a minimum and a maximum. SetRange fills Values with
 * evenly spaced steps, then rebuilds Colors as a hidden below-range entry, one coloured entry per
 * step and a hidden above-range entry. GetBrushForValue maps in-range values onto a hue from blue
 * to red and returns hatched brushes for values outside the range. As a side effect it shows the
 * matching out-of-range legend entry, and HideOutOfRangeColors hides both again. ValueType
 * supplies the unit category used to format the labels.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class ValueColorScale
    {
        private double _Min;
        private double _Max;
        public BindingList<ValueColor> _Colors = new BindingList<ValueColor>();
        public IEnumerable<ValueColor> Colors { get { return _Colors; } }

        private BindingList<double> _Values = new BindingList<double>();
        public BindingList<double> Values { get { return _Values; } }

        private BindingList<string> _FormattedValues = new BindingList<string>();
        public void SetRange(double min, double max, int MaxcolorScaleSteps)
        {
            _Min = min;
            _Max = max;


            // Change events are suspended while the lists are rebuilt; a single ResetBindings per
            // list then raises one reset notification.
            _Colors.RaiseListChangedEvents = false;
            _Values.RaiseListChangedEvents = false;
            _FormattedValues.RaiseListChangedEvents = false;


            // For example, min 0, max 10 and 5 steps give a width of 2.5 and the values 0, 2.5, 5,
            // 7.5 and 10. If max is below min, the width is negative.
            double colorScaleStepWidth = ((max - min) / (MaxcolorScaleSteps - 1));

            Values.Clear();
            for (int ii = 0; ii < MaxcolorScaleSteps; ii++)
            {
                Values.Add(min + ii * colorScaleStepWidth);
            }


            // The legend entries are rebuilt only when a ValueType is set, because their labels
            // need its unit category.
            if (Values.Count > 0 && ValueType != null)
            {
                _Colors.Clear();
                // A negative width means an inverted range, where values "below" the range are
                // numerically greater, so the comparison signs swap.
                string ltOrGt = (colorScaleStepWidth > 0) ? "<" : ">";
                string formattedBelowValue = string.Format("{0}{1}", ltOrGt, StringFormatter.FormatValue(ValueType.UnitCategory, Values.First()));

                // The first and last entries are markers that stay collapsed until
                // GetBrushForValue finds a value beyond that end.
                _Colors.Add(new ValueColor()
                {
                    Color = BrushBelowRangeScale,
                    VisibilityProp = Visibility.Collapsed,
                    FormattedValue = formattedBelowValue
                });

                foreach (double val in Values)
                {
                    string formattedValue = string.Format("{0}", StringFormatter.FormatValue(ValueType.UnitCategory, val));

                    _Colors.Add(new ValueColor()
                    {
                        Color = GetBrushForValue(val),
                        VisibilityProp = Visibility.Visible,
                        FormattedValue = formattedValue
                    });
                }
                string ltOrGtAbove = (colorScaleStepWidth > 0) ? ">" : "<";
                string formattedAboveValue = string.Format("{0}{1}", ltOrGtAbove, StringFormatter.FormatValue(ValueType.UnitCategory, Values.Last()));

                _Colors.Add(new ValueColor()
                {
                    Color = BrushAboveRangeScale,
                    VisibilityProp = Visibility.Collapsed,
                    FormattedValue = formattedAboveValue
                });

                _Colors.RaiseListChangedEvents = true;
                _Colors.ResetBindings();

                _FormattedValues.RaiseListChangedEvents = true;
                _FormattedValues.ResetBindings();

            }

            _Values.RaiseListChangedEvents = true;
            _Values.ResetBindings();

        }

        /// <summary>
        /// Helper method to get the brush for a value.
        /// When the value is in range, a solid brush with the scale color is returned.
        /// If the value is out of range, the below (or above) range brush is returned
        /// and the matching out-of-range entry of the scale is made visible.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Brush GetBrushForValue(double value)
        {
            // Needs SetRange to have filled _Colors, because First and Last throw on an empty
            // list.
            if (IsValueBelowRange(value) || IsValueAboveRange(value))
            {
                if (IsValueBelowRange(value))
                {
                    // The visibility change on the legend entry notifies bindings through
                    // ValueColor.
                    _Colors.First().VisibilityProp = Visibility.Visible;
                    return BrushBelowRangePart;
                }

                _Colors.Last().VisibilityProp = Visibility.Visible;
                return BrushAboveRangePart;
            }

            System.Drawing.Color c = GetColorForValue(value);

            return new SolidColorBrush(System.Windows.Media.Color.FromRgb(c.R, c.G, c.B));

        }

        public void HideOutOfRangeColors()
        {
            _Colors.First().VisibilityProp = Visibility.Collapsed;
            _Colors.Last().VisibilityProp = Visibility.Collapsed;
        }

        public System.Drawing.Color GetColorForValue(double value)
        {
            // The hue goes from 2/3 at _Min to 0 at _Max, with saturation 1 and lightness 0.5.
            // Tracing HSL2RGB, _Min gives sextant 4, so (0,0,255) blue, and _Max gives sextant 0,
            // so (255,0,0) red. Halfway, the hue is 1/3, which is green.
            return HSL2RGB((1.0 - (value - _Min) / (_Max - _Min)) * 2.0 / 3.0, 1.0, 0.5);
        }

        private double ColorScaleEpsilon
        {
            get
            {
                // Tolerance is one millionth of the span, so range 0..10 allows 1e-5. A computed
                // step such as 10.000001 still counts as in range.
                return Math.Abs(_Max - _Min) / (1.0e+6);
            }
        }

        private bool IsValueAboveRange(double value)
        {
            // In an inverted range (for example min 10, max 0), "above" means smaller than _Max.
            if (HasInvertedRange)
                return (value - _Max) < -ColorScaleEpsilon;
            return (value - _Max) > ColorScaleEpsilon;
        }

        private bool IsValueBelowRange(double value)
        {
            // Inverted example: with min 10 and max 0, the value 12 exceeds _Min by more than the
            // tolerance and counts as below the range.
            if (HasInvertedRange)
                return (value - _Min) > ColorScaleEpsilon;
            return (value - _Min) < -ColorScaleEpsilon;
        }

        private bool HasInvertedRange
        {
            get { return _Max < _Min; }
        }

        /// <summary>
        /// The Scale brushes serve as legend swatches. The Part brushes are separate instances
        /// parsed from the same XAML, so resizing them in SetMaskDimensions leaves the legend
        /// swatches unchanged.
        /// </summary>
        readonly System.Windows.Media.VisualBrush BrushBelowRangeScale = ImageConvertion.BrushFromXaml(UI_Tools.Resource.XamlBelowRangeBrush) as VisualBrush;
        readonly VisualBrush BrushAboveRangeScale = ImageConvertion.BrushFromXaml(UI_Tools.Resource.XamlAboveRangeBrush) as VisualBrush;

        readonly VisualBrush BrushBelowRangePart = ImageConvertion.BrushFromXaml(UI_Tools.Resource.XamlBelowRangeBrush) as VisualBrush;
        readonly VisualBrush BrushAboveRangePart = ImageConvertion.BrushFromXaml(UI_Tools.Resource.XamlAboveRangeBrush) as VisualBrush;


        public void SetMaskDimensions(double height, double width)
        {
            double totalSize = Math.Sqrt(height * height + width * width);
            // The tile size is one hundredth of the diagonal. A 60 by 80 area has a diagonal of
            // 100, which gives a 1 by 1 viewport.
            BrushBelowRangePart.Viewport = new Rect(0.0, 0.0, totalSize / 100, totalSize / 100);
            BrushAboveRangePart.Viewport = new Rect(0.0, 0.0, totalSize / 100, totalSize / 100);
        }
        #region IVizParamValueType


        VizTypeSingle _valueType;
        public VizTypeSingle ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                if (value != _valueType)
                {
                    _valueType = value;
                    // Setting null keeps the previously cached unit category for FormatValue.
                    if (_valueType != null)
                        _unitCategory = _valueType.UnitCategory;
                }
            }
        }

        UnitCategory _unitCategory;

        public string FormatValue(double value)
        {
            // NaN and infinities format as an empty string instead of being passed to the
            // formatter.
            if (!double.IsNaN(value) && !double.IsInfinity(value))
                return StringFormatter.FormatValue(_unitCategory, value);
            else
                return string.Empty;
        }

        #endregion


        /// <summary>
        /// Legend entry. Only VisibilityProp raises change notification, since it is the one value
        /// changed after SetRange has built the list.
        /// </summary>
        public class ValueColor : VizViewModelBase
        {
            public Brush Color { get; set; }
            public string FormattedValue { get; set; }            
            Visibility _VisibilityProp;
            public Visibility VisibilityProp
            {
                get { return _VisibilityProp; }
                set
                {
                    if (value != _VisibilityProp)
                    {
                        _VisibilityProp = value;
                        OnPropertyChanged(nameof(VisibilityProp));
                    }
                }
            }
        }


        /// <summary>
        /// Algorithm HSL -> RGB
        /// </summary>
        /// <param name="h">Hue 0.00 - 1.00</param>
        /// <param name="sl"></param>
        /// <param name="l"></param>
        /// <returns></returns>
        public static System.Drawing.Color HSL2RGB(double h, double sl, double l)
        {
            // Converts HSL, each component in 0..1, to RGB. A hue outside 0..1 matches no sextant
            // and leaves the gray default.
            double v;
            double r, g, b;

            r = l;   // default to gray
            g = l;
            b = l;
            // v is the largest RGB component for this lightness and saturation; for l 0.5 and sl
            // 1, v is 1.
            v = (l <= 0.5) ? (l * (1.0 + sl)) : (l + sl - l * sl);
            if (v > 0)
            {
                double m;
                double sv;
                int sextant;
                double fract, vsf, mid1, mid2;

                // m is the smallest component (0 in the example above), and sv is the saturation
                // expressed relative to v.
                m = l + l - v;
                sv = (v - m) / v;
                h *= 6.0;
                // The hue circle is split into six sextants; fract is the position within one
                // sextant, from which the rising (mid1) and falling (mid2) component are
                // interpolated.
                sextant = (int)h;
                fract = h - sextant;
                vsf = v * sv * fract;
                mid1 = m + vsf;
                mid2 = v - vsf;
                switch (sextant)
                {
                    case 0:
                        r = v;
                        g = mid1;
                        b = m;
                        break;
                    case 1:
                        r = mid2;
                        g = v;
                        b = m;
                        break;
                    case 2:
                        r = m;
                        g = v;
                        b = mid1;
                        break;
                    case 3:
                        r = m;
                        g = mid2;
                        b = v;
                        break;
                    case 4:
                        r = mid1;
                        g = m;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = m;
                        b = mid2;
                        break;
                }
            }

            // Scaling truncates, so 1.0 becomes 255 and 0.5 becomes 127.
            return (System.Drawing.Color.FromArgb((int)(r * 255.0), (int)(g * 255.0), (int)(b * 255.0)));
        }




    }


}
