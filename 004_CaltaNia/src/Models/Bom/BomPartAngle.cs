namespace CaltaNia.Models.Bom
{
    using CaltaNia.Extensions;
    using CaltaNia.Library;
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents a piece part of file type Angle.
    /// </summary>
    [Serializable]
    public class BomPartAngle : BomPart
    {

        /// <summary>Gets or sets the color.</summary>
        public string Color { get; set; }

        /// <summary>Gets or sets the drawing.</summary>
        public string Drawing { get; set; }

        /// <summary>Gets or sets the width.</summary>
        public string Width { get; set; }

        /// <summary>Gets or sets the thickness.</summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Parses the specified string value of this PiecePartAngle.
        /// </summary>
        /// <param name="value"></param>
        public override void Parse(string value)
        {
            // Same layout as a plate except group 5 is colour and the right-hand fields are 3, 5,
            // 6, 10, 7 and 8 wide; the greedy part group absorbs whatever width is left over.
            Regex rgx = new(
                @"^(\W*\d+\W)(.{7})(.{13})(.+)(.{5})(.{3})(.{5})(.{6})(.{10})(.{7})(.{8})$"
                );

            // On a failed match the record keeps its earlier values rather than being cleared.
            Match match = rgx.Match(value);

            // A blank quantity group means the line is not a part row and is ignored.
            if (match.Success && !string.IsNullOrEmpty(match.Groups[1].Value.Trim()))
            {
                // Parse From Page Summary Part
                this.Quantity = Convert.ToInt32(match.Groups[1].Value.Trim());
                this.Mark = match.Groups[2].Value.Trim();
                this.Description = match.Groups[3].Value.Trim();
                this.Part = match.Groups[4].Value.Trim();
                this.Color = match.Groups[5].Value.Trim();

                this.Drawing = match.Groups[6].Value.Trim();

                this.Width = match.Groups[7].Value.Trim();
                // Thickness is not nullable here, so a blank thickness field throws instead of
                // becoming null.
                this.Thickness = Convert.ToDouble(match.Groups[8].Value.Trim());

                // Length stays a string because imperial lengths are only turned into inches
                // later, during totalling.
                this.Length = match.Groups[^3].Value.Trim();
                this.Weight = Convert.ToDouble(match.Groups[^2].Value.Trim());
                this.Cost = Convert.ToDouble(match.Groups[^1].Value.Trim());
            }
        }

        /// <summary>
        /// Returns a string that represents the Angle.
        /// </summary>
        /// <returns>A string that represents the Print Piece Part of an angle.</returns>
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
        /// Calculates the remarks of this angle.
        /// </summary>
        /// <param name="uc">The unitconverter</param>
        /// <param name="mirrorWeb"></param>
        /// <param name="summary"></param>
        /// <returns>A string representing the remarks of the piece part (Thickness + ' ' + Color).</returns>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Colour codes absent from the page table are shown as the raw code.
            string color = this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;

            return String.Format("{0} {1}",
                uc.ConvertSmallDistance(this.Thickness.ToString("0.000")),
                color
                );
        }

        /// <summary>Gets the color value.</summary>
        public override string ColorValue()
        {
            return this.Page.Colors.ContainsKey(this.Color) ? this.Page.Colors[this.Color] : this.Color;
        }
    }
}
