using System.Windows.Data;

namespace BraleRa.Wpf.Converters
{
    /// <summary>
    /// Returns the icon kind as a string name, not the enum value, so the binding target has to
    /// accept a string.
    /// </summary>
    public class WindowStateToMaterialIconKindConverter : IValueConverter
    {
        /// <summary>
        /// Converts the boolean value of IsWindowStateler to the corresponding MaterialIconKind.
        /// </summary>
        /// <param name="value">The window state of the main window. True, if it's Maximized which indicate u should use WindowRestore icon</param>
        /// <param name="targetType">The target type of the conversion.</param>
        /// <param name="parameter">An optional parameter for the converter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The corresponding MaterialIconKind based on the value of IsWindowStateler.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value is treated as not maximized and gives the maximize icon.
            if (value is bool isWindowStateMaximized && isWindowStateMaximized)
            {
                // Return the MaterialIconKind.WindowRestore if the application is in Maximized
                return "WindowRestore";
            }

            // Return the MaterialIconKind.WindowMaximize if the application is not in Maximized
            return "WindowMaximize";
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The MaterialIconKind to convert.</param>
        /// <param name="targetType">The target type of the conversion.</param>
        /// <param name="parameter">An optional parameter for the converter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Nothing, as this converter's ConvertBack() is never supposed to get called</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The icon is display-only, so a two-way binding on it throws here.
            throw new NotSupportedException();
        }
    }
}
