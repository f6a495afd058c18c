using System.Globalization;
using System.Windows.Data;
using BraleRa.Wpf.Services;

namespace BraleRa.Wpf.Converters
{
    /// <summary>
    /// An employee's logical id to the full name from the signed-in session's employee list; an
    /// id that is not there gives an empty name (the drawings search matches on it).
    /// </summary>
    public class EmployeeIdToFullNameConverter : IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Guid id
                ? AuthService.Instance?.Employees?.FirstOrDefault(e => e.LogicalId == id)?.FullName ?? string.Empty
                : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => Binding.DoNothing;
    }
}
