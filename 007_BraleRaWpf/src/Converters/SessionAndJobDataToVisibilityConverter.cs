/*
 * Multi-binding converter that shows an element only while a SessionDto is bound and no
 * JobDataModel is bound, and collapses it otherwise.
 */
using System.Windows;
using System.Windows.Data;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Converters
{
    public class SessionAndJobDataToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array or fewer than two values collapses the element instead of failing on
            // the index reads below.
            if (values == null || values.Length < 2)
            {
                return Visibility.Collapsed;
            }

            // The as casts turn a wrong-typed value into null, so a wrong-typed job value counts
            // as no job and a wrong-typed session counts as no session.
            var session = values[0] as SessionDto;
            var jobDataModel = values[1] as Model.JobDataModel;

            // Visible only when a session exists and no job is open
            if (session is not null && jobDataModel is null)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing is not an object array, so the cast gives null and an empty array
            // is returned.
            return Binding.DoNothing as object[] ?? Array.Empty<object>();
        }
    }
}
