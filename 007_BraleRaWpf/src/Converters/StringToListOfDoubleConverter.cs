/*
 * AutoMapper member converter that turns a comma-separated string into a list of doubles, parsed
 * with the invariant culture; a null source gives an empty list.
 */
using System.Globalization;
using AutoMapper;

namespace BraleRa.Wpf.Converters
{
    public class StringToListOfDoubleConverter : IValueConverter<string, List<double>>
    {
        public List<double> Convert(string sourceMember, ResolutionContext context)
        {
            if (sourceMember is not null)
            {
                // Empty entries are dropped, but unparseable or whitespace-only entries become 0,
                // so "1.5,,x, 2" yields [1.5, 0, 2].
                return sourceMember.Split(',', StringSplitOptions.RemoveEmptyEntries)
                                   .Select(s => double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var num) ? num : 0)
                                   .ToList();
            }
            else
            {
                return new List<double>();
            }
        }
    }
}
