namespace CaltaNia.Models.Bom
{
    using System;
    using System.Text.RegularExpressions;
    using CaltaNia.Extensions;
    using CaltaNia.Library;

    /// <summary>
    /// Represents a piece part of file type Fastener.
    /// </summary>
    [Serializable]
    public class BomPartFastener : BomPart
    {

        /// <summary>Gets or sets the color.</summary>
        public string Color { get; set; }

        /// <summary>Gets or sets the type.</summary>
        public string Type { get; set; }

        /// <summary>Gets or sets the diameter.</summary>
        public double? Diameter { get; set; }

        /// <summary>Gets the export description.</summary>
        public override string ExportDescription => this.Description + " " + this.Type;

        /// <summary>
        /// Parses the specified string value of this BomPartFastener.
        /// </summary>
        /// <param name="value">The page summary part.</param>
        public override void Parse(string value)
        {
            // Fasteners have no mark group: the 18-wide description follows the quantity straight
            // away, so every later group index is one lower than in the other types.
            Regex rgx = new(
                @"^(\W*\d+\W)(.{18})(.+)(.{3})(.{6})(.{7})(.{9})(.{7})(.{8})$"
                );

            // A non-matching line leaves all values unchanged.
            Match match = rgx.Match(value);

            // Rows with a blank quantity are skipped.
            if (match.Success && !string.IsNullOrEmpty(match.Groups[1].Value.Trim()))
            {
                // Parse From Page Summary Part
                this.Quantity = Convert.ToInt32(match.Groups[1].Value.Trim());
                // Mark is never set by this parser, so it keeps whatever value it had before.
                this.Description = match.Groups[2].Value.Trim();
                this.Part = match.Groups[3].Value.Trim();
                this.Color = match.Groups[4].Value.Trim();
                // Type is appended to the description on export.
                this.Type = match.Groups[5].Value.Trim();

                this.Diameter = ConvertToNullableDouble(match.Groups[6].Value.Trim());
                // The length group is 9 wide, just before weight and cost.
                this.Length = match.Groups[^3].Value.Trim();
                this.Weight = Convert.ToDouble(match.Groups[^2].Value.Trim());
                this.Cost = Convert.ToDouble(match.Groups[^1].Value.Trim());
            }
        }

        /// <summary>
        /// Returns a string that represents the Fastener.
        /// </summary>
        /// <returns>A string that represents the Page Summary Part of a Fastener.</returns>
        public override string ToString()
        {
            // Mark is padded here, so it must not be null by the time the row is printed.
            return this.Quantity.ToString().Pad(6) +
                this.Mark.Pad(8) +
                this.Description.Pad(13) +
                this.Part.Pad(25) +
                this.Length.Pad(9) +
                this.Weight.ToString("0.0").Pad(10) +
                this.Cost.ToString("0.00").Pad(10);
        }

        /// <summary>
        /// Calculates the remarks of this fastener.
        /// </summary>
        /// <param name="uc"></param>
        /// <param name="mirrorWeb"></param>
        /// <param name="summary"></param>
        /// <returns>A string representing the remarks of the piece part (Color).</returns>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // The remark is only the resolved colour, falling back to the raw code.
            return this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;
        }

        /// <summary>Gets the color value.</summary>
        public override string ColorValue()
        {
            return this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;
        }
    }
}
