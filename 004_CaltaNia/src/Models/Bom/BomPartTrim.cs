namespace CaltaNia.Models.Bom
{
    using System;
    using System.Text.RegularExpressions;
    using CaltaNia.Extensions;
    using CaltaNia.Library;

    /// <summary>
    /// Represents a piece part of file type Trim.
    /// </summary>
    [Serializable]
    public class BomPartTrim : BomPart
    {

        /// <summary>Gets or sets the drawing.</summary>
        public string Drawing { get; set; }

        /// <summary>Gets or sets the color.</summary>
        public string Color { get; set; }

        /// <summary>Gets or sets the pitch.</summary>
        public double? Pitch { get; set; }

        /// <summary>Gets or sets the thickness.</summary>
        public double? Thickness { get; set; }

        /// <summary>
        /// Parses the specified string value of this BomPartTrim.
        /// </summary>
        /// <param name="value"></param>
        public override void Parse(string value)
        {
            // The pattern is identical to the angle pattern, but group 5 is read as the drawing
            // and group 6 as the colour.
            Regex rgx = new(
                @"^(\W*\d+\W)(.{7})(.{13})(.+)(.{5})(.{3})(.{5})(.{6})(.{10})(.{7})(.{8})$"
                );

            // A line that does not match leaves all properties untouched.
            Match match = rgx.Match(value);

            // Rows without a quantity are skipped.
            if (match.Success && !string.IsNullOrEmpty(match.Groups[1].Value.Trim()))
            {
                // Parse From Page Summary Part
                this.Quantity = Convert.ToInt32(match.Groups[1].Value.Trim());
                this.Mark = match.Groups[2].Value.Trim();
                this.Description = match.Groups[3].Value.Trim();
                this.Part = match.Groups[4].Value.Trim();
                this.Drawing = match.Groups[5].Value.Trim();
                this.Color = match.Groups[6].Value.Trim();

                // Pitch and thickness go through ConvertToNullableDouble, so blank fields can be
                // stored as null instead of throwing.
                this.Pitch = ConvertToNullableDouble(match.Groups[7].Value.Trim());
                this.Thickness = ConvertToNullableDouble(match.Groups[8].Value.Trim());
                // The last three groups are length, weight and cost in that order in every part
                // type.
                this.Length = match.Groups[^3].Value.Trim();
                this.Weight = Convert.ToDouble(match.Groups[^2].Value.Trim());
                this.Cost = Convert.ToDouble(match.Groups[^1].Value.Trim());
            }
        }

        /// <summary>
        /// Returns a string that represents the Trim.
        /// </summary>
        /// <returns>A string that represents the Print Piece Part of a trim.</returns>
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
        /// Calculates the remarks of this trim,
        /// </summary>
        /// <param name="uc">The unitconverter</param>
        /// <param name="mirrorWeb"></param>
        /// <param name="summary"></param>
        /// <returns>A string representing the remarks of the piece part.</returns>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // The colour lookup falls back to the raw code when the page table has no entry for
            // it.
            string color = this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;

            // With no thickness the remark is the colour alone, with no leading space.
            if (this.Thickness != null)
            {
                return String.Format("{0} {1}",
                    uc.ConvertSmallDistance(this.Thickness.Value.ToString("0.000")),
                    color);
            }
            else
            {
                return color;
            }
        }

        /// <summary>Gets the color value.</summary>
        public override string ColorValue()
        {
            return this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;
        }
    }
}
