namespace CaltaNia.Models.Bom
{
    using CaltaNia.Extensions;
    using CaltaNia.Library;
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents a piece part of file type Plate.
    /// </summary>
    [Serializable]
    public class BomPartPlate : BomPart
    {

        /// <summary>Gets or sets the drawing.</summary>
        public string Drawing { get; set; }

        /// <summary>Gets or sets the angle.</summary>
        public int Angle { get; set; }

        /// <summary>Gets or sets the thickness.</summary>
        public double Thickness { get; set; }

        /// <summary>Gets or sets the width.</summary>
        public string Width { get; set; }

        /// <summary>
        /// Parses the specified string value of this BomPartPlate.
        /// </summary>
        /// <param name="value"></param>
        public override void Parse(string value)
        {
            // Groups are anchored at both ends: the leading quantity group, then fixed widths 7
            // and 13, a greedy part group, then eight fixed-width fields taken from the right end
            // of the line.
            Regex rgx = new(
                @"^(\W*\d+\W)(.{7})(.{13})(.+)(.{5})(.{3})(.{6})(.{7})(.{8})(.{7})(.{8})$"
                );

            // A line that does not match leaves every property at its previous value; no exception
            // is raised here.
            Match match = rgx.Match(value);

            // Rows whose quantity group trims to empty are skipped, so only rows carrying a count
            // become plates.
            if (match.Success && !string.IsNullOrEmpty(match.Groups[1].Value.Trim()))
            {
                // Parse From Page Summary Part
                this.Quantity = Convert.ToInt32(match.Groups[1].Value.Trim());
                this.Mark = match.Groups[2].Value.Trim();
                this.Description = match.Groups[3].Value.Trim();
                this.Part = match.Groups[4].Value.Trim();

                this.Drawing = match.Groups[5].Value.Trim();
                this.Angle = Convert.ToInt32(match.Groups[6].Value.Trim());
                this.Thickness = Convert.ToDouble(match.Groups[7].Value.Trim());
                this.Width = match.Groups[8].Value.Trim();
                // Indexing from the end reads the last three fields whatever the group count, so
                // the same three lines work in every part type.
                this.Length = match.Groups[^3].Value.Trim();
                this.Weight = Convert.ToDouble(match.Groups[^2].Value.Trim());
                this.Cost = Convert.ToDouble(match.Groups[^1].Value.Trim());
            }
        }

        /// <summary>
        /// Returns a string that represents the Plate.
        /// </summary>
        /// <returns>A string that represents the Print Piece Part of a plate.</returns>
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
        /// Calculates the remarks of this plate.
        /// </summary>
        /// <param name="uc">The unitconverter</param>
        /// <param name="mirrorWeb"></param>
        /// <param name="summary"></param>
        /// <returns>A string representing the remarks of the piece part (Thickness).</returns>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Thickness is formatted to three decimals before conversion, so 0.25 is passed as
            // "0.250".
            return uc.ConvertSmallDistance(this.Thickness.ToString("0.000"));
        }
    }
}
