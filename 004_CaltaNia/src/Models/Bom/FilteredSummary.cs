namespace CaltaNia.Models.Bom
{
    using System;
    using System.Collections.Generic;
    using System.Linq;


    /// <summary>Summary with filters</summary>
    public class FilteredSummary
    {

        /// <summary>Gets a value indicating whether this <see cref="FilteredSummary"/> is metric.</summary>
        public bool IsMetric => this.Categories.FirstOrDefault()?.IsMetric ?? false;


        /// <summary>Gets or sets the categories.</summary>
        public IList<FilteredSummaryCategory> Categories { get; set; } = new List<FilteredSummaryCategory>();

        
    }


    /// <summary>A category for the filter output</summary>
    public class FilteredSummaryCategory
    {

        /// <summary>Gets or sets the category.</summary>
        public string Category { get; set; }

        /// <summary>Gets or sets the weight.</summary>
        public double Weight { get; set; }

        /// <summary>Gets or sets the length.</summary>
        public double Length { get; set; }

        /// <summary>Gets the length standardized.</summary>
        public double LengthStandardized => this.IsMetric ? this.Length : this.Length / 12;

        /// <summary>Gets or sets the quantity.</summary>
        public int Quantity { get; set; }

        /// <summary>Gets or sets a value indicating whether this <see cref="FilteredSummaryCategory"/> is metric.</summary>
        public bool IsMetric { get; set; }

        /// <summary>Adds the length to this instance, converting imperial distances to decimal inches.</summary>
        /// <param name="quantity">The quantity.</param>
        /// <param name="length">The length.</param>
        /// <param name="isMetric">if set to <c>true</c> [is metric].</param>
        public void AddLength(int quantity, string length, bool isMetric)
        {

            // A blank length adds nothing, so parts with no length do not throw.
            if (string.IsNullOrEmpty(length))
            {
                return;
            }

            if (isMetric)
            {
                // Metric lengths are taken as plain numbers; quantity 3 with length "1500" adds
                // 4500.
                this.Length += (quantity * Convert.ToDouble(length));
            }
            else
            {
                // Imperial lengths are turned into decimal inches, so LengthStandardized later
                // divides by 12 to report feet.
                this.Length += (quantity * Library.UnitConversion.ImperialDistanceToDecimalInch(length));
            }
        }
    }
}
