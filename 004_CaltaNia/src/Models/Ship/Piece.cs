/*
 * Models one line item that a Shipper holds, with optional text and measurement fields plus
 * per-category formatting. ExportDescription and Remarks each switch on ShipperCategory to choose
 * which extra field joins Description or feeds the remark. Remarks also formats Thick and passes
 * it to the supplied UnitConverter.
 */
using CaltaNia.Library;
namespace CaltaNia.Models.Ship;

public class Piece
{
    /// <summary>
    /// Defaults to Unassigned, the enum's first member, when never set. In that case
    /// ExportDescription returns Description unchanged and Remarks returns an empty string.
    /// </summary>
    public ShipperCategory ShipperCategory { get; set; }
    public string? Format { get; set; }
    public string? Class { get; set; }
    public string? Locate { get; set; }
    public string? Mark { get; set; }
    public string? MarkType { get; set; }
    public string? MarkId { get; set; }
    public int? Quantity { get; set; }
    public string? Part { get; set; }
    public string? Description { get; set; }
    public int PageBom { get; set; }
    public int PageShip { get; set; }
    public int SupplyId { get; set; }
    public string? Drawing { get; set; }
    public string? ColorCode { get; set; }
    public string? Color { get; set; }
    public double? Thick { get; set; }
    public double? Length { get; set; }
    public double? Width { get; set; }
    public double? LengthCut { get; set; }
    public double? Weight { get; set; }
    public double? Angle { get; set; }
    public string? Punch { get; set; }
    public double? BoltDia { get; set; }
    public string? BoltType { get; set; }
    public double CostM { get; set; }
    public double CostL { get; set; }
    public double CostT { get; set; }

    /// <summary>
    /// String concatenation treats a null Description, Punch or BoltType as empty, and Trim removes
    /// the joining space. A null Description with Punch "P1" gives "P1", and both null gives "".
    /// Other categories return Description as it is, which may be null.
    /// </summary>
    public string? ExportDescription => ShipperCategory switch
    {
        ShipperCategory.CZE12 or
        ShipperCategory.CZE14 or
        ShipperCategory.CZE16 => (Description + " " + Punch).Trim(),
        ShipperCategory.Bolts or
        ShipperCategory.Fasteners => (Description + " " + BoltType).Trim(),
        _ => Description
    };

    /// <summary>
    /// Thick 0.25 is formatted as "0.250", using the current culture's decimal separator, before
    /// conversion. The angle categories and Accessories put that converted thickness ahead of
    /// Color, or give Color alone when Thick is null.
    /// </summary>
    public string? Remarks(UnitConverter uc, bool mirrorWeb)
    {
        return ShipperCategory switch
        {
            ShipperCategory.RoofPanel or
            ShipperCategory.WallPanel or
            ShipperCategory.LinerPanel or
            ShipperCategory.RidgePanel or
            ShipperCategory.Fasteners => Color,

            ShipperCategory.PlatesClips =>
                Thick.HasValue ? uc.ConvertSmallDistance(Thick.Value.ToString("0.000")) : string.Empty,

            ShipperCategory.ColdFormAngles or
            ShipperCategory.FabricatedAngles or
            ShipperCategory.Accessories =>
                Thick.HasValue ? uc.ConvertSmallDistance(Thick.Value.ToString("0.000")) + " " + Color : Color,

            _ => string.Empty,
        };
    }

    /// <summary>
    /// Null properties print as empty text, so missing values leave runs of spaces instead of
    /// failing.
    /// </summary>
    public override string ToString()
    {
        return $"{Class} {Locate} {Description} {Mark} {Part} {Thick}";
    }
}
