/*
 * Tests ShipIniReader, which reads ship.ini from a job folder and turns each [PIECE:...] section
 * with $-prefixed keys into a categorised Piece. It also tests
 * ShipperCategorizationService.CategorizePiece, which picks a ShipperCategory from class, part,
 * locate, description, thickness and page BOM, or throws for some gauges.
 */
using CaltaNia.Models.Ship;
using CaltaNia.Services.Ship;

namespace CaltaNia.Tests;

public class ShipTests
{
    [Fact]
    public void Read_PieceRecordsBecomeCategorisedPieces()
    {
        // "$Length=" is empty and "$Quantity=x" is not a number, so both check how bad values are
        // handled. The [JOB] section gives no piece.
        var folder = JobFolder.Create(("ship.ini", JobFolder.Lines(
            "[JOB]", "Id=J1",
            "[PIECE:RECORD1]", "$Class=FRAME", "$Locate=SW", "$Mark=RF-1", "$Quantity=2", "$Part=W12X26",
            "$Description=Rafter", "$PageBom=1", "$Weight=520.5", "$Length=",
            "[PIECE:RECORD2]", "$Class=PURLIN", "$Part=8Z", "$Thick=0.078", "$Description=Purlin", "$Punch=P1",
            "[PIECE:RECORD3]", "$Class=PANEL", "$Locate=RS", "$Description=Roof Sheet", "$Quantity=x")));

        // Read takes the folder, not the file path.
        var pieces = ShipIniReader.Read(folder).Pieces;

        Assert.Equal([ShipperCategory.FabricatedHotRolled, ShipperCategory.CZE14, ShipperCategory.RoofPanel], pieces.Select(p => p.ShipperCategory));
        // An empty $Length gives null, not zero.
        Assert.Equal(("RF-1", 2, 520.5, 1, (double?)null), (pieces[0].Mark, pieces[0].Quantity, pieces[0].Weight, pieces[0].PageBom, pieces[0].Length));
        // ExportDescription joins the description and the punch with one space.
        Assert.Equal("Purlin P1", pieces[1].ExportDescription);
        Assert.Null(pieces[2].Quantity); // unreadable value is skipped
    }

    [Fact]
    public void Read_MissingFileThrows()
    {
        Assert.Throws<FileNotFoundException>(() => ShipIniReader.Read(JobFolder.Create()));
    }

    /// <summary>
    /// Rows pair inputs that differ in one field: a COLUMN at ENDWALL is FabricatedHotRolled with
    /// part P6 but Endwall with 8C; 8Z purlins are CZE12 at 0.105 and CZE16 at 0.06; a PANEL "Peak
    /// Panel" is WallPanel at SS and RidgePanel elsewhere; a piece matching nothing is Accessories
    /// at page BOM 9 and Unknown at 0.
    /// </summary>
    [Theory]
    [InlineData("FRAME", null, null, "", null, 0, ShipperCategory.FabricatedBuiltup)]
    [InlineData("GIRT", "10W310C20", null, "", null, 0, ShipperCategory.FabricatedBuiltup)]
    [InlineData("COLUMN", "P6", "ENDWALL", "", null, 0, ShipperCategory.FabricatedHotRolled)]
    [InlineData("COLUMN", "8C", "ENDWALL", "", null, 0, ShipperCategory.Endwall)]
    [InlineData("PURLIN", "8Z", null, "", 0.105, 0, ShipperCategory.CZE12)]
    [InlineData("PURLIN", "8Z", null, "", 0.06, 0, ShipperCategory.CZE16)]
    [InlineData("PURLIN", "8D12", null, "", null, 0, ShipperCategory.CZE12)]
    [InlineData("GIRT", "2.0C20X6", null, "", null, 0, ShipperCategory.CZE14)]
    [InlineData("FRAME", "8C", null, "", null, 0, ShipperCategory.FabricatedHotRolled)]
    [InlineData("PANEL", null, "SS", "Peak Panel", null, 0, ShipperCategory.WallPanel)]
    [InlineData("PANEL", null, "X", "Peak Panel", null, 0, ShipperCategory.RidgePanel)]
    [InlineData("PANEL", null, "X", "Soffit", null, 0, ShipperCategory.LinerPanel)]
    [InlineData("CLIP", null, null, "", null, 0, ShipperCategory.PlatesClips)]
    [InlineData("X", null, null, "Crane Angle", null, 0, ShipperCategory.FabricatedAngles)]
    [InlineData("TRIM", null, null, "Erection Package", null, 0, ShipperCategory.NotApplicable)]
    [InlineData("TRIM", null, null, "Base Angle", null, 0, ShipperCategory.ColdFormAngles)]
    [InlineData("TRIM", null, null, "Base Channel", 0.078, 0, ShipperCategory.CZE14)]
    [InlineData("TRIM", null, null, "Screw", null, 10, ShipperCategory.Fasteners)]
    [InlineData("TRIM", null, null, "Rake Trim", null, 7, ShipperCategory.Trim)]
    [InlineData("CABLE", null, "HARDWARE", "", null, 0, ShipperCategory.CableHardware)]
    [InlineData("X", null, null, "", null, 9, ShipperCategory.Accessories)]
    [InlineData("X", null, null, "", null, 0, ShipperCategory.Unknown)]
    public void CategorizePiece_RulesInOrder(string cls, string? part, string? locate, string description, double? thick, int pageBom, ShipperCategory expected)
    {
        // Fields left unset keep their defaults, so each row tests only the values it gives.
        var piece = new Piece { Class = cls, Part = part, Locate = locate, Description = description, Thick = thick, PageBom = pageBom };
        Assert.Equal(expected, new ShipperCategorizationService().CategorizePiece(piece));
    }

    [Theory]
    [InlineData("TRIM", null, "Strut")]   // struts need a thickness
    [InlineData("PURLIN", "8D10", "")]    // dee gauge must be 12, 14 or 16
    public void CategorizePiece_UnknownGaugeThrows(string cls, string? part, string description)
    {
        var piece = new Piece { Class = cls, Part = part, Description = description };
        // xUnit's Assert.Throws<Exception> requires exactly System.Exception, so throwing a
        // subclass here would fail the test.
        Assert.Throws<Exception>(() => new ShipperCategorizationService().CategorizePiece(piece));
    }
}
