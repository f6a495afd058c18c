/*
 * Maps a job board status to a control's IsEnabled value: RFQ, BidSent and APOVReceived disable
 * the control and every other status enables it. ConvertBack leaves the source unchanged.
 */
using System.Windows.Data;
using ALTENOR.Common.Enums;

namespace BraleRa.Wpf.Converters
{
    public class JobBoardStatusToIsEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is JobBoardStatus status)
            {
                switch (status)
                {
                    case JobBoardStatus.RFQ:
                    case JobBoardStatus.BidSent:
                    case JobBoardStatus.APOVReceived:
                        return false;
                    default:
                        return true;
                }
            }

            // A null or non-JobBoardStatus value also gives true, so an unset binding leaves the
            // control enabled.
            return true; // Default to true if the value is not a valid JobBoardStatus
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
