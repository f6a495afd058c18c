/*
 * Parses punch positions and a member length from strings, then builds a combined list that holds
 * each position plus its mirror measured from the other end. A mirror is skipped when it falls
 * within a tolerance of an existing punch. Set always calls Reset first, so each call replaces all
 * earlier state, and GetOutput or GetCombinedPunches then read the result. Any parse or range
 * failure clears a shared validity flag and adds a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CaltaNia.Models.Bom {
    public class PunchValues {
        private IList<double> InitialPunches { get; set; }
        private double Length { get; set; }
        private IList<double> CombinedPunches { get; set; }

        private bool Valid { get; set; }
        private IList<string> ErrorMessages { get; set; }

        public PunchValues() {
            Reset();
        }

        /// <summary>
        /// Sets up the object.
        /// </summary>
        /// <param name="initValue">User-entered string of punch values.</param>
        /// <param name="lengthValue">User-entered length.</param>
        /// <param name="isMetric">True if length is in millimeters.</param>
        public void Set(string initValue, string lengthValue, bool isMetric = true) {
            // Parse comma-delimited string into punch values.
            var delimitersArray = new char[] { ' ', ',' };
            // Splits on spaces and commas and drops empty entries, so "100, 200,,300" yields three
            // tokens.
            string[] initValuesArray = initValue.Split(delimitersArray, StringSplitOptions.RemoveEmptyEntries);
            Set(initValuesArray.ToList(), lengthValue, isMetric);
        }

        /// <summary>
        /// Sets up the object.
        /// </summary>
        /// <param name="initValues">List of strings, one for each punch value.</param>
        /// <param name="lengthValue">User-entered length.</param>
        /// <param name="isMetric">True if length is in millimeters.</param>
        public void Set(IEnumerable<string> initValues, string lengthValue, bool isMetric) {
            // Epsilon is used for rounding errors.
            Reset();
            // This is the matching tolerance: 2 when the values are metric, 0.07 otherwise.
            double epsilon = isMetric ? 2 : 0.07;

            // Try to parse values from strings into doubles.
            foreach (var initValue in initValues) {
                // A bad token does not stop the loop, so every invalid token gets its own message.
                if (double.TryParse(initValue, out double result)) {
                    InitialPunches.Add(result);
                    continue;
                }
                Valid = false;
                ErrorMessages.Add($"{initValue} is not a valid length.");
            }
            // Invalid if no values are entered.
            if (InitialPunches.Count <= 0) {
                Valid = false;
                ErrorMessages.Add("Enter comma-delimited values for the initial punch.");
            }

            // Try to parse values from strings into double.
            if (double.TryParse(lengthValue, out double result2)) {
                Length = result2;
            }
            else {
                Valid = false;
                ErrorMessages.Add("Member length is invalid.");
            }

            // If no errors so far, try to add punches to combinedPunches.
            if (Valid) {
                foreach (var item in InitialPunches) {
                    CombinedPunches.Add(item);
                    // This is the mirror from the opposite end: with Length 1000, punch 200 gives
                    // 800.
                    var newPunch = Length - item;
                    // New punch cannot be outside the member.
                    if (newPunch < 0 || newPunch > Length) {
                        ErrorMessages.Add($"Punch \"{item}\" is outside of member length.");
                        Valid = false;
                        // Returns at once and leaves CombinedPunches partly filled, but GetOutput
                        // reports the errors because Valid is false.
                        return;
                    }
                    // The mirror is skipped if it lies within epsilon of any entered or already
                    // added punch. With Length 1000 and metric punches 500 and 499, the mirror 500
                    // matches itself, and 501 is within 2 of 500, so the output is "499,500".
                    if (InitialPunches.Any(x => DoublesAreNearlyEqual(x, newPunch, epsilon)) == false &&
                        CombinedPunches.Any(x => DoublesAreNearlyEqual(x, newPunch, epsilon)) == false) {
                        CombinedPunches.Add(newPunch);
                    }
                }
            }
        }
        private static bool DoublesAreNearlyEqual(double d1, double d2, double epsilon) {
            // The comparison is inclusive, so a difference of exactly epsilon counts as equal.
            return Math.Abs(d1 - d2) <= epsilon;
        }
        private void Reset() {
            // Valid starts true, and only failures in Set clear it.
            Valid = true;
            InitialPunches = new List<double>();
            Length = 0;
            CombinedPunches = new List<double>();
            ErrorMessages = new List<string>();
        }

        /// <summary>
        /// Get the output of punch values. 
        /// </summary>
        /// <returns>String of punch values. If the object is invalid, return a string of error messages.</returns>
        public string GetOutput() {
            if (Valid) {
                // Sorts ascending and joins with commas and no spaces.
                return string.Join(",", CombinedPunches.OrderBy(x => x).ToArray());
            }
            return string.Join("\r\n", ErrorMessages.ToArray());
        }

        /// <summary>
        /// Get the combined list of punches.
        /// </summary>
        /// <returns>List of punch values.</returns>
        public IEnumerable<double> GetCombinedPunches() {
            // This does not check Valid, so after a failure it returns the partial or empty list,
            // sorted.
            return CombinedPunches.OrderBy(x => x);
        }
    }
    
}
