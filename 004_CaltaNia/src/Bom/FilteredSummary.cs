/*
 * Groups summary totals into categories, each adding up length from text values in either metric
 * or imperial form and reporting it in a common unit.
 */
using CaltaNia.Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaltaNia.Bom
{
	public class FilteredSummary
	{
		public IList<FilteredSummaryCategory> Categories { get; set; } = new List<FilteredSummaryCategory>();

		/// <summary>
		/// Takes the unit system from the first category and throws NullReferenceException when
		/// there are no categories.
		/// </summary>
		public bool IsMetric => Categories.FirstOrDefault()!.IsMetric;
	}

	public class FilteredSummaryCategory
	{
		public string Category { get; set; }
		public double Weight { get; set; }
		public double Length { get; set; }
		public int Quantity { get; set; }

		public bool IsMetric { get; set; }

		/// <summary>
		/// Imperial lengths are kept in inches, so dividing by 12 gives feet. Metric values are
		/// returned unchanged.
		/// </summary>
		public double LengthStandardized => IsMetric == false ? Length / 12 : Length;

		public void AddLength(int quantity, string length, bool isMetric)
		{
			if (string.IsNullOrEmpty(length)) return;

			if (isMetric)
			{
				Length += quantity * Convert.ToDouble(length);
			}
			else
			{
				Length += quantity * UnitConversion.ImperialDistanceToDecimalInch(length);
			}
		}
	}
}
