/*
 * Writes panels to DS_PANEL.SIZ in a folder: a fixed header of "*" lines describing the columns,
 * then one line per panel in the order given. Whether a panel line is data or commented out
 * depends only on its gage and the four IncludeGage flags in the settings. A commented line starts
 * with "*" and is skipped by the panel reader. Fields go out in the same 25-column order the
 * reader maps, with the four text columns in single quotes.
 */
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsPanelWriter(IEnumerable<DsPanel> panels) : SizWriterBase<DsPanelSettings>
{
    /// <summary>
    /// Enumerated again on each Write call, so a deferred query is re-run.
    /// </summary>
    private readonly IEnumerable<DsPanel> _panels = panels;

    public override string SizName => "DS_PANEL.SIZ";

    public override void Write(string filePath, DsPanelSettings settings)
    {
        // The argument is a folder. An existing file is overwritten, and a missing folder makes
        // the constructor throw.
        using var writer = new StreamWriter(Path.Combine(filePath, SizName));
        writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        writer.WriteLine("*------------------------------------*");
        writer.WriteLine("*");
        writer.WriteLine("*                                                                         DS_PANEL.SIZ");
        writer.WriteLine("*=============================================================================================================================================================");
        writer.WriteLine("*");
        // These column notes are fixed text, and none of the values they describe are checked
        // here.
        writer.WriteLine("*     TYPE: User defined panel type to be specified in the DESCTRL file.");
        writer.WriteLine("*     GAGE: Panel gage available from the manufacturer.");
        writer.WriteLine("*     WEIGHT: Panel weight in pounds per sq.ft.");
        writer.WriteLine("*     YIELD: Panel yield strength as specified by the manufacturer.");
        writer.WriteLine("*     Ixx:  Moment of Inertia as specified by the manufacturer.");
        writer.WriteLine("*     Mom1 = Allowable moment for tension on flat part of panel.");
        writer.WriteLine("*          = Panel top in compression or positive bending.");
        writer.WriteLine("*     Mom2 = Allowable moment for compression on flat part of panel.");
        writer.WriteLine("*          = Panel bottom in compression or negative bending.");
        writer.WriteLine("*     PANEL WIDTH: Panel net coverage");
        writer.WriteLine("*     PANEL PART: Part Name to be reported on the BOM.");
        writer.WriteLine("*     CLOSURE PART: Part Name to be reported on the BOM.");
        writer.WriteLine("*     CLOSURE WEIGHT: Closure weight per piece.");
        writer.WriteLine("*     PANEL SHEAR = Diaphragm strength of panel.  (lbs/ft)");
        writer.WriteLine("*");
        // The fastener and joist notes are also fixed text; no panel value is derived from them.
        writer.WriteLine("* For 0.6C decking panel shear, assuming a 30/4 fastener spacing (10\" o.c.) along with no stitch screws.  Joist spacing = 5'-0\" o.c.");
        writer.WriteLine("* For 1.0C decking panel shear, assuming a 33/4 fastener spacing (11\" o.c.) along with no stitch screws.  Joist spacing = 5'-0\" o.c.");
        writer.WriteLine("* For 1.5B decking panel shear, assuming a 36/4 fastener spacing (12\" o.c.) along with a 20\" stitch screw spacing.  Joist spacing = 5'-0\" o.c.");
        writer.WriteLine("*");
        writer.WriteLine("*============================================================================================================================================================");
        writer.WriteLine("*                                                                                                                  -----EW-----      -----SW-----   ----ROOF----");
        writer.WriteLine("*            Weight Yield   Ixx    Mom1   Mom2  Panel   Panel      ---OS_Closure--   ---IS_Closure--  Panel  Rib  Rib  Start_Dim      Start_Dim     Start_Dim");
        writer.WriteLine("*Type   Gage Lb/Ft2  ksi   in4/ft  (ft-lb/ft)   Width   Part       Part       Wt     Part       Wt    Shear  Dep  Space Min  Max  DM  Min  Max  DM  Min  Max  DM");
        writer.WriteLine("*----   ---- -----  ----- ------- ------ ------ ------  --------   --------  -----   --------  -----  ----- ----- ----- ---- ---- --- ---- ---- --- ---- ---- ---");

        foreach (var panel in _panels)
        {
            // The text columns are quoted and padded: type to 8, part to 11 and closures to 10. If
            // a quoted value fills its width, no space follows it, but the reader still separates
            // it because the quoted token ends at the closing quote. Numbers are rounded to their
            // formats, so YieldStrength 50.6 is written as "51" and reading it back gives 51.
            // DiaphragmStrength and the three DM columns round the same way.
            var line = $"{("'" + panel.Type + "'").PadRight(8)}" +
                       $"{panel.Gage,-4} " +
                       $"{panel.Weight,-6:0.000} " +
                       $"{panel.YieldStrength,-5:0} " +
                       $"{panel.MomentOfInertia,-7:0.000} " +
                       $"{panel.AllowableMomentTension,-6:0.0} " +
                       $"{panel.AllowableMomentCompression,-6:0.0} " +
                       $"{panel.NetCoverageWidth,-7:0.00} " +
                       $"{("'" + panel.PanelPartName + "'").PadRight(11)}" +
                       $"{("'" + panel.OutsideClosurePart + "'").PadRight(10)}" +
                       $"{panel.OutsideClosureWeight,-7:0.00} " +
                       $"{("'" + panel.InsideClosurePart + "'").PadRight(10)}" +
                       $"{panel.InsideClosureWeight,-6:0.00} " +
                       $"{panel.DiaphragmStrength,-5:0} " +
                       $"{panel.RibDepth,-5:0.00} " +
                       $"{panel.RibSpacing,-5:0.00} " +
                       $"{panel.EndWallStartDimMin,-4:0.0} " +
                       $"{panel.EndWallStartDimMax,-4:0.00} " +
                       $"{panel.EndWallStartDimDM,-3:0} " +
                       $"{panel.SideWallStartDimMin,-4:0.0} " +
                       $"{panel.SideWallStartDimMax,-4:0.00} " +
                       $"{panel.SideWallStartDimDM,-3:0} " +
                       $"{panel.RoofStartDimMin,-4:0.0} " +
                       $"{panel.RoofStartDimMax,-4:0.00} " +
                       $"{panel.RoofStartDimDM,-4:0}";
            // Check settings to determine if it should be included or commented
            if (
               (settings.IncludeGage26 && panel.Gage == 26) ||
               (settings.IncludeGage24 && panel.Gage == 24) ||
               (settings.IncludeGage22 && panel.Gage == 22) ||
               (settings.IncludeGage28 && panel.Gage == 28)
               )
            {
                // Only gages 22, 24, 26 and 28 can pass, each with its own flag. Any other gage,
                // including 0 from a failed parse, always takes the commented branch. For example,
                // Gage 24 with IncludeGage24 false is written with a leading "*".
                writer.WriteLine(line);
            }
            else
            {
                // The "*" prefix keeps the row in the file for reference while the panel reader
                // skips it.
                writer.WriteLine("*" + line);

            }
        }
    }
}
