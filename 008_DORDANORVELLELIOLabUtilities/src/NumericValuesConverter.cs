/*
 * Multi-binding converter that folds its bound values into one double. It applies the
 * comma-separated operators from the converter parameter strictly left to right, with no operator
 * precedence. Each operator combines the running result with the next value. ConvertBack is not
 * supported.
 */
using System;
using System.Windows.Data;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Converts accepts numberical values sequentially along with mathematical symbols
    /// to compute their results.
    /// </summary>
    /// <example>
    /// <code lang="xaml" title="Services/Tooltip-service.xaml">
    /// <![CDATA[<ContentControl>
    ///     <ContentControl.Content>
    ///         <MultiBinding Converter="{StaticResource NumericValuesConverter}" ConverterParameter="+,+,0">
    ///             <Binding Path="Width" RelativeSource="{RelativeSource FindAncestor, AncestorLevel=1, AncestorType={x:Type Grid}}" />
    ///             <Binding Source="5.0"/>
    ///             <Binding Source="20" />
    ///         </MultiBinding>
    ///     </ContentControl.Content>
    /// </ContentControl>]]>
    /// </code>
    /// </example>
    public class NumericValuesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With no values the result stays 0.0.
            double result = 0.0;
            if (values.Length != 0)
                result = System.Convert.ToDouble(values[0], culture);

            if (parameter != null && !String.IsNullOrEmpty(parameter.ToString()))
            {
                // RemoveEmptyEntries drops blank slots, so "+,,-" acts like "+,-".
                string[] modifiers = parameter.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                if (modifiers.Length != 0)
                {
                    // modifiers[0] combines values[0] and values[1]. When the list runs out, the
                    // last operator keeps applying. Example: parameter "+,*" with values 10, 5, 2
                    // gives (10+5)*2 = 30, and parameter "+" with 1, 2, 3 gives 6.
                    string modifier = modifiers[0];
                    for (int i = 1; i < values.Length; ++i)
                    {
                        switch (modifier)
                        {
                            case "+":
                                result += System.Convert.ToDouble(values[i], culture);
                                break;
                            case "-":
                                result -= System.Convert.ToDouble(values[i], culture);
                                break;
                            case "*":
                                result *= System.Convert.ToDouble(values[i], culture);
                                break;
                            case "/":
                                // Division by zero follows double rules and gives infinity or NaN
                                // rather than throwing.
                                result /= System.Convert.ToDouble(values[i], culture);
                                break;
                            // An unrecognised operator leaves the result unchanged for that value.
                            default:
                                break;
                        }

                        // After step i, the operator for value i+1 becomes modifiers[i], if it
                        // exists.
                        if (modifiers.Length > i)
                            modifier = modifiers[i];
                    }
                }

            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
