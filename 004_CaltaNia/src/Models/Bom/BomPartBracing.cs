namespace CaltaNia.Models.Bom
{
    using System;
    using System.Text.RegularExpressions;
    using CaltaNia.Extensions;
    using CaltaNia.Library;

    /// <summary>
    /// Represents a piece part of file type Bracing.
    /// </summary>
    [Serializable]
    public class BomPartBracing : BomPart
    {

        /// <summary>Gets or sets the drawing.</summary>
        public string Drawing { get; set; }

        /// <summary>Gets or sets the diameter.</summary>
        public double? Diameter { get; set; }

        /// <summary>Gets or sets the length of the fab.</summary>
        public double? FabLength { get; set; }

        /// <summary>
        /// Parses the specified string value of this PiecePartBracing.
        /// </summary>
        /// <param name="value"></param>
        public override void Parse(string value)
        {
            // The pattern has one group fewer than the plate pattern: after the part group come
            // fields 3, 8, 8, 10, 7 and 8 wide.
            Regex rgx = new(
                @"^(\W*\d+\W)(.{7})(.{13})(.+)(.{3})(.{8})(.{8})(.{10})(.{7})(.{8})$"
                );

            // A non-matching line leaves the record unchanged.
            Match match = rgx.Match(value);

            // Rows with a blank quantity group are not parts and are ignored.
            if (match.Success && !string.IsNullOrEmpty(match.Groups[1].Value.Trim()))
            {
                // Parse From Page Summary Part
                this.Quantity = Convert.ToInt32(match.Groups[1].Value.Trim());
                this.Mark = match.Groups[2].Value.Trim();
                this.Description = match.Groups[3].Value.Trim();
                this.Part = match.Groups[4].Value.Trim();
                this.Drawing = match.Groups[5].Value.Trim();

                // Diameter and fab length may be blank and can then be stored as null instead of
                // throwing.
                this.Diameter = ConvertToNullableDouble(match.Groups[6].Value.Trim());
                this.FabLength = ConvertToNullableDouble(match.Groups[7].Value.Trim());
                // Group ^3 here is the 10-wide field just before weight and cost.
                this.Length = match.Groups[^3].Value.Trim();
                this.Weight = Convert.ToDouble(match.Groups[^2].Value.Trim());
                this.Cost = Convert.ToDouble(match.Groups[^1].Value.Trim());
            }
        }

        /// <summary>
        /// Returns a string that represents the Page Summary Part of the Bracing.
        /// </summary>
        /// <returns>A string that represents the Print Piece Part of bracing.</returns>
        public override string ToString()
        {
            return this.Quantity.ToString().Pad(6) +
                this.Mark.Pad(8) +
                this.Description.Pad(13) +
                this.Part.Pad(25) +
                this.Length.Pad(9) +
                this.Weight.ToString("0.0").Pad(10) +
                this.Cost.ToString("0.00").Pad(10);
        }

        /// <summary>
        /// Calculates the remarks of this bracing,
        /// </summary>
        /// <param name="uc">The unitconverter.</param>
        /// <param name="mirrorWeb"></param>
        /// <param name="summary"></param>
        /// <returns>A string representing the remarks of the piece part.</returns>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Bracing always reports an empty remark.
            return string.Empty;
        }
    }
}
