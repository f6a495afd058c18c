/*
 * Holds one shipped piece as settable properties. Thickness, width, cut length, angle and bolt
 * diameter are nullable. ShipperCategory starts as Unassigned and, once set, decides how
 * ExportDescription builds its text and what Remarks returns.
 */
using CaltaNia.Library;
using System;

namespace CaltaNia.ShipIni.Model
{
    public class Piece
    {
        public string Format { get; set; }
        public string Class { get; set; }
        public string Locate { get; set; }
        public string Mark { get; set; }
        public string MarkType { get; set; }
        public string MarkId { get; set; }
        public int Quantity { get; set; }
        public string Part { get; set; }
        public string Description { get; set; }
        public int PageBom { get; set; }
        public int PageShip { get; set; }
        public int SupplyId { get; set; }
        public string Drawing { get; set; }
        public string ColorCode { get; set; }
        public string Color { get; set; }
        public double? Thick { get; set; }
        public double Length { get; set; }
        public double? Width { get; set; }
        public double? LengthCut { get; set; }
        public double Weight { get; set; }
        public double? Angle { get; set; }
        public string Punch { get; set; }
        public double? BoltDia { get; set; }
        public string BoltType { get; set; }
        public double CostM { get; set; }
        public double CostL { get; set; }
        public double CostT { get; set; }

        /// <summary>
        /// Stays Unassigned until a categorization pass assigns a category.
        /// </summary>
        public ShipperCategory ShipperCategory { get; set; } = ShipperCategory.Unassigned;

        /// <summary>
        /// The three cold-formed gauges append Punch, and bolts and fasteners append BoltType. Trim
        /// removes the space left when that suffix is null or empty: Description "Purlin" with a
        /// null Punch gives "Purlin " and then "Purlin".
        /// </summary>
        public string ExportDescription
        {
            get
            {
                if (ShipperCategory == ShipperCategory.CZE12 || ShipperCategory == ShipperCategory.CZE14 || ShipperCategory == ShipperCategory.CZE16)
                {
                    return (Description + " " + Punch).Trim();
                }
                else if (ShipperCategory == ShipperCategory.Bolts || ShipperCategory == ShipperCategory.Fasteners)
                {
                    return (Description + " " + BoltType).Trim();
                }
                return Description;
            }
        }

        /// <summary>
        /// Panel and fastener categories return Color alone. Plates, angles and accessories return
        /// the thickness formatted to three decimals and passed through the unit converter, for
        /// example 0.25 becomes "0.250" before conversion.
        /// </summary>
        public string Remarks(UnitConverter uc, bool mirrorWeb)
        {
            if (    ShipperCategory == ShipperCategory.RoofPanel 
                 || ShipperCategory == ShipperCategory.WallPanel 
                 || ShipperCategory == ShipperCategory.LinerPanel
                 || ShipperCategory == ShipperCategory.RidgePanel
                 || ShipperCategory == ShipperCategory.Fasteners)
            {
                return Color;
            }
            // A plate or clip without a thickness falls through to the final empty string.
            if(ShipperCategory == ShipperCategory.PlatesClips)
            {
                if (Thick.HasValue)
                    return uc.ConvertSmallDistance(Thick.Value.ToString("0.000"));
            }
            // Angles and accessories put the converted thickness before Color, or return Color
            // alone when no thickness is present.
            if (   ShipperCategory == ShipperCategory.ColdFormAngles 
                || ShipperCategory == ShipperCategory.FabricatedAngles
                || ShipperCategory == ShipperCategory.Accessories)
            {
                if (Thick.HasValue)
                    return uc.ConvertSmallDistance(Thick.Value.ToString("0.000")) + " " + Color;
                else
                    return Color;
            }

            return string.Empty;
        }

        /// <summary>
        /// A null Thick prints as empty. This text is embedded in the categorization exception for
        /// a strut or base channel that has no thickness.
        /// </summary>
        public override string ToString()
        {
            return $"{Class} {Locate} {Description} {Mark} {Part} {Thick}";
        }
    }
}
