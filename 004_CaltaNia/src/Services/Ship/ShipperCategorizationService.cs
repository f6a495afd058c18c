/*
 * Assigns a shipping category to each piece by running it through a fixed sequence of tests on its
 * class, part code, location, description, thickness and BOM page. CategorizePieces writes the
 * result onto every piece in turn, and CategorizePiece returns the first category whose test
 * passes. Two helpers map a cold-formed thickness or a dee part suffix onto the CZE gauge
 * categories, and both are reached from more than one branch. A piece that passes no test gets
 * Unknown, while several branches throw instead.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CaltaNia.Library;
using CaltaNia.Models.Ship;

namespace CaltaNia.Services.Ship;

public class ShipperCategorizationService
{
    public void CategorizePieces(IEnumerable<Piece> pieces)
    {
        foreach (var piece in pieces)
        {
            // An exception from any piece stops the loop, leaving earlier pieces already
            // categorized and later ones untouched.
            piece.ShipperCategory = CategorizePiece(piece);
        }
    }
    
    public ShipperCategory CategorizePiece(Piece piece)
    {
        // Note, the order of these tests is important, it represents a decision hierarchy.
        
        if (piece.Class == "FRAME" || piece.Class == "COLUMN" || piece.Class == "RAFTER" || piece.Class == "JAMB" || piece.Class == "HEADER" || piece.Class == "SILL" || piece.Class == "PURLIN" || piece.Class == "GIRT" || piece.Class == "EAVE")
        {
            // Built-up components
            if (string.IsNullOrEmpty(piece.Part))
            {
                return ShipperCategory.FabricatedBuiltup;  // (1) FB Built-Up
            }
            // The W test also needs an X, so a W code without X falls through to the built-up cee
            // patterns below.
            if ((piece.Part.StartsWith("W") && piece.Part.Contains("X")) || piece.Part.StartsWith("P") || piece.Part.StartsWith("T"))
            {
                // W shapes (1) FHR Fab-Hotrolled Shapes
                // Pipe P
                // Tube T
                return ShipperCategory.FabricatedHotRolled;
            }
            // Both patterns are anchored at both ends, so a code with any extra prefix or suffix
            // matches neither.
            var matchSingleWebCee = @"^\d+[WS]\d+C\d+$";
            var matchDoubleWebCee = @"^\d+[W]\d+$";
            if (piece.Part.StartsWith("RBW") || piece.Part.StartsWith("SB") || piece.Part.StartsWith("WB") || Regex.Match(piece.Part, matchSingleWebCee).Success || Regex.Match(piece.Part, matchDoubleWebCee).Success)
            {
                // RBW 14 ga
                // SB 14 ga
                // WB 14 ga
                // 10W310C20 - single-web cee
                // 12W18    - double-web cee
                return ShipperCategory.FabricatedBuiltup;  // (1) FB Built-Up
            }
            // Endwall location is checked only after the built-up and hot-rolled tests, so an
            // endwall W shape with X still counts as hot-rolled.
            if (piece.Locate == "ENDWALL")
            {
                return ShipperCategory.Endwall;  // Endwall is all other endwall framing.  Not doors.
            }
            // A known thickness takes priority over the part code, so a dee or C/Z/E part with
            // Thick set is categorized by thickness alone.
            if (piece.Thick != null)
            {
                return ConvertThicknessToColdFormedGauge(piece.Thick.Value);
            }
            // Any D anywhere in the code leads here, and ConvertDeeToColdFormedGauge throws when
            // the code does not end in D12, D14 or D16.
            if (piece.Part.Contains("D"))
            {
                return ConvertDeeToColdFormedGauge(piece.Part);
            }
            // A C, Z or E code without X falls through. For frame-type classes other than FRAME,
            // every unmatched piece continues to the later tests and ends as Unknown, unless its
            // description contains Crane Angle or its BOM page is 9.
            if (piece.Part.Contains("C") || piece.Part.Contains("Z") || piece.Part.Contains("E"))
            {
                if (piece.Part.Contains("X"))
                {
                    if (piece.Part.StartsWith("2.5"))
                    {
                        return ShipperCategory.CZE12;
                    }
                    
                    if (piece.Part.StartsWith("2.0"))
                    {
                        return ShipperCategory.CZE14;
                    }
                    
                    return ShipperCategory.CZE16;
                }
            }
            // Other pieces inside FRAME class are Hot-Rolled
            if (piece.Class == "FRAME")
            {
                return ShipperCategory.FabricatedHotRolled;
            }
        }
    
        if (piece.Class == "PANEL")
        {
            if (piece.Locate == "RS")
            {
                return ShipperCategory.RoofPanel;
            }
            // Roof location wins over the description checks, so a roof-located panel whose
            // description contains Wain is still a roof panel.
            if (piece.Locate == "ES" || piece.Locate == "SS" || piece.Description.Contains("Wain"))
            {
                return ShipperCategory.WallPanel;
            }
            // Peak Panel must match exactly and is tested after the ES/SS and Wain checks, so an
            // endwall or sidewall peak panel counts as a wall panel.
            if (piece.Description == "Peak Panel")
            {
                return ShipperCategory.RidgePanel;
            }
            // These are the hints I've found that indicate a liner panel
            // These catch things like Canopy, Porch, Scallop, etc
            if (piece.Description.Contains("PW Sheet") || piece.Description.Contains("Roof Liner") || piece.Description.Contains("EW Liner") || piece.Description.Contains("SW Liner") || piece.Description.Contains("Para Sheet") || piece.Description.Contains("Soffit") || piece.Description.Contains("Ext Sheet"))
            {
                return ShipperCategory.LinerPanel;
            }
            // Panels matching none of the tests default to WallPanel rather than Unknown.
            return ShipperCategory.WallPanel;
        }

        if (piece.Class == "CLIP")
        {
            return ShipperCategory.PlatesClips;
        }
        
        // Crane Angle matches on description for any class that reaches this point, while a CLIP
        // or PANEL with that description keeps its earlier category.
        if (piece.Class == "BRACE" || piece.Description.Contains("Crane Angle"))
        {
            return ShipperCategory.FabricatedAngles;
        }
        
        if (piece.Class == "TRIM")
        {
            // these are not a shipper item
            if (piece.Description == "Erection Package")
            {
                return ShipperCategory.NotApplicable;
            }
            if (piece.Description == "Sheeting Angle" || piece.Description == "Base Angle" || piece.Description == "Liner Angle" || piece.Description == "Jamb Brace")
            {
                return ShipperCategory.ColdFormAngles;
            }
            // Base channels and struts require Thick. Without it, categorization throws and,
            // through CategorizePieces, stops the whole run.
            if (piece.Description == "Base Channel" || piece.Description.Contains("Strut"))
            {
                if (piece.Thick != null)
                {
                    return ConvertThicknessToColdFormedGauge(piece.Thick.Value);
                }
                throw new Exception($"Part missing thickness {piece}");
            }
            if (piece.Description == "Sheeting Clip")
            {
                return ShipperCategory.PlatesClips;
            }
            if (piece.Description.Contains("Sealant"))
            {
                return ShipperCategory.Sealants;
            }
            if (piece.Description.Contains("Closure"))
            {
                return ShipperCategory.Closures;
            }
            if (piece.Part == "Peak Pnl")
            {
                return ShipperCategory.RidgePanel;
            }
            // This is checked after the other trim tests, so a page-10 trim piece described as a
            // sealant or closure still gets that category.
            if (piece.PageBom == 10) // Metal Trim
            {
                return ShipperCategory.Fasteners;
            }
            return ShipperCategory.Trim;
        }
        
        if (piece.Class == "CLOSURE")
        {
            return ShipperCategory.Closures;
        }
        if (piece.Class == "BOLT")
        {
            return ShipperCategory.Bolts;
        }
        
        if (piece.Class == "CABLE")
        {
            if (piece.Locate == "HARDWARE")
            {
                return ShipperCategory.CableHardware;
            }
            return ShipperCategory.Cable;  // Self-contained cable assemblies with floating nuts are also coded as CABLE
        }

        // BOM page 9 applies only to classes not handled above.
        if (piece.PageBom == 9) // Accessories
        {
            return ShipperCategory.Accessories;
        }

        return ShipperCategory.Unknown;
    }

    /// <summary>
    /// Only the end of the code decides the gauge: 8D14 gives CZE14, while 8D14A throws.
    /// </summary>
    public ShipperCategory ConvertDeeToColdFormedGauge(string part)
    {
        if (part.EndsWith("D14"))
        {
            return ShipperCategory.CZE14;
        }
            
        if (part.EndsWith("D12"))
        {
            return ShipperCategory.CZE12;
        }
            
        if (part.EndsWith("D16"))
        {
            return ShipperCategory.CZE16;
        }

        throw new Exception($"Dee does not have a known gauge: {part}");
    }

    /// <summary>
    /// Values that Approximately.Equal treats as 0.078 within 0.00001 give CZE14. Values above
    /// 0.07801 give CZE12, and everything else, including zero, gives CZE16. For example, 0.0781
    /// gives CZE12 and 0.0598 gives CZE16.
    /// </summary>
    public ShipperCategory ConvertThicknessToColdFormedGauge(double value)
    {
        if (Approximately.Equal(value, 0.078, 0.00001))
        {
            return ShipperCategory.CZE14;
        }
        if (value > 0.07801)  // No other thickness can be 0.07800 for roundoff.  Qualitatively larger than this is CZE12
        {
            return ShipperCategory.CZE12;
        }

        return ShipperCategory.CZE16;
    }
}
