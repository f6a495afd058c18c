/*
 * Date arithmetic that counts working days (Monday to Friday) only.
 */
using System;

namespace ALTENOR.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Moves the date by the given number of business days, skipping Saturdays and Sundays;
        /// a negative count moves back. Friday plus one business day is the next Monday.
        /// </summary>
        public static DateTime AddBusinessDays(this DateTime date, int businessDays)
        {
            int step = Math.Sign(businessDays);
            int remaining = Math.Abs(businessDays);
            while (remaining > 0)
            {
                date = date.AddDays(step);
                if (date.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday))
                {
                    remaining--;
                }
            }

            return date;
        }
    }
}
