/*
 * Multi-binding converter that shows an element for a Warning or Error severity when a companion
 * string's emptiness matches the converter parameter. values[0] is the string, and null is
 * allowed; values[1] is the RuleSeverity. The parameter "NotNullOrEmpty" needs a non-empty string,
 * and "IsNullOrEmpty" needs a null or empty one. Any other input shape gives
 * DependencyProperty.UnsetValue.
 */
using System.Windows;
using System.Windows.Data;
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Converters
{
    public class StringAndRuleSeverityToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Requires a non-null array holding exactly two values; any other count goes straight
            // to UnsetValue.
            if (values.Length == 2)
            {
                if (values[0] is string || values[0] == null)
                {
                    RuleSeverity ruleStatus;
                    var objectParentAssMark = values[1];
                    if (objectParentAssMark is RuleSeverity)
                    {
                        ruleStatus = (RuleSeverity)values[1];
                        var strParentAssMark = values[0] as string;
                        // Example: with "NotNullOrEmpty", the string "A1" with Error gives
                        // Visible, while "A1" with None or Information, or an empty string with
                        // Error, gives Collapsed.
                        if (parameter?.ToString() == "NotNullOrEmpty")
                        {
                            if (!string.IsNullOrEmpty(strParentAssMark))
                            {
                                if (ruleStatus == RuleSeverity.Warning || ruleStatus == RuleSeverity.Error)
                                {
                                    return Visibility.Visible;
                                }
                            }
                            return Visibility.Collapsed;
                        }
                        else if (parameter?.ToString() == "IsNullOrEmpty")
                        {
                            // Example: with "IsNullOrEmpty", a null string with Warning gives
                            // Visible, and "A1" with Warning gives Collapsed.
                            if (string.IsNullOrEmpty(strParentAssMark))
                            {
                                if (ruleStatus == RuleSeverity.Warning || ruleStatus == RuleSeverity.Error)
                                {
                                    return Visibility.Visible;
                                }
                            }
                            return Visibility.Collapsed;
                        }
                    }
                }
            }

            // Reached when the count is wrong, the first value is not a string or null, the second
            // is not a RuleSeverity, or the parameter is null or unrecognised.
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing as object[] ?? Array.Empty<object>();
        }
    }
}
