namespace CaltaNia.Models.Bom
{
    using System;
    using System.Text.RegularExpressions;
    using CaltaNia.Extensions;
    using CaltaNia.Library;

    /// <summary>
    /// Represents a piece part of file type Accessory.
    /// </summary>
    /// <seealso cref="BomPart"/>
    [Serializable]
    public class BomPartAccessory : BomPart
    {

        /// <summary>Gets or sets the color.</summary>
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets  the width.
        /// </summary>
        public string Width { get; set; }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        public double? Thickness { get; set; }

        /// <summary>
        /// Parses the specified string value of this PiecePartAccessory.
        /// </summary>
        /// <param name="value"></param>
        public override void Parse(string value)
        {
            // The description field is 18 wide here, not 13, and the right-hand fields are 3, 9,
            // 4, 9, 7 and 8 wide.
            Regex rgx = new(
                @"^(\W*\d+\W)(.{7})(.{18})(.+)(.{3})(.{9})(.{4})(.{9})(.{7})(.{8})$"
                );

            // A failed match changes nothing.
            Match match = rgx.Match(value);

            // Only rows with a non-blank quantity are read.
            if (match.Success && !string.IsNullOrEmpty(match.Groups[1].Value.Trim()))
            {
                // Parse From Page Summary Part
                this.Quantity = Convert.ToInt32(match.Groups[1].Value.Trim());
                this.Mark = match.Groups[2].Value.Trim();
                this.Description = match.Groups[3].Value.Trim();
                this.Part = match.Groups[4].Value.Trim();
                // Group 5 is a 3-character colour code, looked up later in the page colour table.
                this.Color = match.Groups[5].Value.Trim();

                this.Width = match.Groups[6].Value.Trim();
                // Blank thickness can be stored as null, which drops it from the remark.
                this.Thickness = ConvertToNullableDouble(match.Groups[7].Value.Trim());

                // Length, weight and cost are always the last three groups.
                this.Length = match.Groups[^3].Value.Trim();
                this.Weight = Convert.ToDouble(match.Groups[^2].Value.Trim());
                this.Cost = Convert.ToDouble(match.Groups[^1].Value.Trim());
            }
        }

        /// <summary>
        /// Returns a string that represents the Accessory.
        /// </summary>
        /// <returns>A string that represents the Page Summary Part of a Accessory.</returns>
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
        /// Calculates the remarks of this accessory.
        /// </summary>
        /// <param name="uc"></param>
        /// <param name="mirrorWeb"></param>
        /// <param name="summary"></param>
        /// <returns>A string representing the remarks of the piece part.</returns>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Unknown colour codes pass through unchanged.
            string color = this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;

            // With no thickness only the colour is returned.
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
