/*
 * Assigns each piece a ShipperCategory by testing Class, Part, Locate, Description, Thick and
 * PageBom in a fixed order, where the first matching rule wins. CategorizePieces overwrites the
 * category on each piece in place. Two helpers map a cold-formed gauge to CZE12, CZE14 or CZE16
 * from a numeric thickness or from a dee part suffix. An exception escapes for a dee part with an
 * unrecognised gauge, or for a base channel or strut trim piece with no thickness.
 */
using CaltaNia.Library;
using CaltaNia.ShipIni.Model;
using System;
using System.Text.RegularExpressions;

namespace CaltaNia.ShipIni
{
    public class ShipperCategorizationService
    {
        public void CategorizePieces(System.Collections.Generic.IEnumerable<Piece> pieces)
        {
            foreach (var pce in pieces)
            {
                pce.ShipperCategory = CategorizePiece(pce);
            }
        }

        public ShipperCategory CategorizePiece(Piece piece)
        {
            // Structural classes are handled here first. Any class other than FRAME that matches
            // none of these rules drops out of this block and continues to the later checks.
            if (piece.Class == "FRAME" || piece.Class == "COLUMN" || piece.Class == "RAFTER" ||
                piece.Class == "JAMB" || piece.Class == "HEADER" || piece.Class == "SILL" ||
                piece.Class == "PURLIN" || piece.Class == "GIRT" || piece.Class == "EAVE")
            {
                // Fabricated Class Parts
                if (string.IsNullOrEmpty(piece.Part))
                {
                    return ShipperCategory.FabricatedBuiltup;
                }

                // match hot rolled sections
                if (   (piece.Part.StartsWith("W") && piece.Part.Contains("X"))
                    || piece.Part.StartsWith("P") || piece.Part.StartsWith("T"))
                {
                    // An uppercase W with an X, such as "W8X10", counts as hot rolled, as does any
                    // "P" or "T" prefix. "WB24X3" is therefore hot rolled before the "WB" built-up
                    // test is reached.
                    return ShipperCategory.FabricatedHotRolled;
                }

                string regex1 = @"^\d+[WS]\d+C\d+$"; // match 50W610C50
                string regex2 = @"^\d+[W]\d+$";      // match 30W330
                if (piece.Part.StartsWith("RBW")
                    || piece.Part.StartsWith("SB")
                    || piece.Part.StartsWith("WB")
                    || Regex.Match(piece.Part, regex1).Success
                    || Regex.Match(piece.Part, regex2).Success)
                {
                    return ShipperCategory.FabricatedBuiltup;
                }

                // Endwall applies only after the built-up and hot-rolled tests fail, so a built-up
                // part located on the endwall stays FabricatedBuiltup.
                if (piece.Locate == "ENDWALL")
                {
                    return ShipperCategory.Endwall;
                }

                // try converting thickness into a cold formed section (i.e 20CZ14)
                if (piece.Thick.HasValue)
                    return ConvertThicknessToColdFormedGauge(piece.Thick.Value);

                // try converting dee thickness into a cold formed section (i.e 25CZD14)
                if (piece.Part.Contains("D"))
                    return ConvertDeeToColdFormedGauge(piece.Part);

                // try converting the part number directly to a cold formed section (i.e 25CZ14)
                if ((piece.Part.Contains("C") || piece.Part.Contains("Z") || piece.Part.Contains("E")) && piece.Part.Contains("X"))
                {
                    // Reached only when Thick is absent and Part has no "D". A Part containing "D"
                    // always goes to the dee converter, which throws unless the part ends in D12,
                    // D14 or D16. The leading digits pick the gauge here: "2.5X..." gives CZE12,
                    // "2.0X..." gives CZE14, and anything else, such as "1.5X...", gives CZE16.
                    if (piece.Part.StartsWith("2.5"))
                        return ShipperCategory.CZE12;
                    else if(piece.Part.StartsWith("2.0"))
                        return ShipperCategory.CZE14;
                    else
                        return ShipperCategory.CZE16;
                }

                // Other structural classes fall through. For example, a PURLIN with an unmatched
                // Part and no thickness ends as Accessories when PageBom is 9, and as Unknown
                // otherwise.
                if(piece.Class == "FRAME")
                    return ShipperCategory.FabricatedHotRolled;
            }

            if(piece.Class == "PANEL")
            {
                // Locate is tested before the description, so an "RS" panel described as "Peak
                // Panel" is a RoofPanel. From this point on, pieces need a non-null Description
                // because Contains is called on it.
                if (piece.Locate == "RS")
                {
                    return ShipperCategory.RoofPanel;
                }
                if (piece.Locate == "ES" || piece.Locate == "SS" || piece.Description.Contains("Wain"))
                {
                    return ShipperCategory.WallPanel;
                }
                // An exact match, unlike the substring tests used for liners.
                if (piece.Description == "Peak Panel")
                {
                    return ShipperCategory.RidgePanel;
                }
                if(piece.Description.Contains("PW Sheet") || piece.Description.Contains("Roof Liner") || piece.Description.Contains("EW Liner") || piece.Description.Contains("SW Liner")
                    || piece.Description.Contains("Para Sheet") || piece.Description.Contains("Ext Sheet") || piece.Description.Contains("Soffit"))
                {
                    return ShipperCategory.LinerPanel;
                }
                // Any panel not matched above defaults to WallPanel.
                return ShipperCategory.WallPanel;
            }

            if (piece.Class == "CLIP")
            {
                return ShipperCategory.PlatesClips;
            }

            // This runs before the TRIM block, so a trim piece described as "Crane Angle" becomes
            // FabricatedAngles.
            if (piece.Class == "BRACE" || piece.Description.Contains("Crane Angle"))
            {
                return ShipperCategory.FabricatedAngles;
            }

            if (piece.Class == "TRIM")
            {
                // NotApplicable belongs to none of the helper category lists.
                if (piece.Description == "Erection Package")
                    return ShipperCategory.NotApplicable;

                if (piece.Description == "Sheeting Angle" || piece.Description == "Base Angle" || piece.Description == "Liner Angle" || piece.Description == "Jamb Brace")
                {
                    return ShipperCategory.ColdFormAngles;
                }

                // "Base Channel" must match exactly, while "Strut" matches anywhere, as in "Eave
                // Strut". A missing thickness throws instead of guessing a gauge.
                if (piece.Description == "Base Channel" || piece.Description.Contains("Strut"))
                {
                    if (piece.Thick.HasValue)
                        return ConvertThicknessToColdFormedGauge(piece.Thick.Value);
                    else
                        throw new Exception(string.Format("Part missing thickness {0}", piece));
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

                // This compares Part, not Description.
                if(piece.Part == "Peak Pnl")
                {
                    return ShipperCategory.RidgePanel;
                }
                // PageBom 10 marks fasteners only within TRIM. The PageBom 9 test below applies to
                // any class still unmatched.
                if (piece.PageBom == 10)
                {
                    return ShipperCategory.Fasteners;
                }

                return ShipperCategory.Trim;
            }

            if(piece.Class == "CLOSURE")
            {
                return ShipperCategory.Closures;
            }

            if (piece.Class == "BOLT")
            {
                return ShipperCategory.Bolts;
            }

            if(piece.Class == "CABLE")
            {
                if (piece.Locate == "HARDWARE")
                    return ShipperCategory.CableHardware;
                else
                    return ShipperCategory.Cable;
            }

            if(piece.PageBom == 9)
            {
                return ShipperCategory.Accessories;
            }


            // The fallback for every piece no rule matched.
            return ShipperCategory.Unknown;
        }

        /// <summary>
        /// Only the suffix is read: "25CZD14" gives CZE14, while "25CZD13" throws. The three
        /// suffixes cannot overlap, so their order does not matter.
        /// </summary>
        public ShipperCategory ConvertDeeToColdFormedGauge(string part)
        {
            if (part.EndsWith("D14"))
                return ShipperCategory.CZE14;
            if (part.EndsWith("D12"))
                return ShipperCategory.CZE12;
            if (part.EndsWith("D16"))
                return ShipperCategory.CZE16;

            throw new Exception("Dee does not have a known gauge: " + part);
        }

        /// <summary>
        /// Thickness is checked against 0.078 with a tolerance of 0.00001 for CZE14. Larger values,
        /// for example 0.105, give CZE12, and smaller ones, for example 0.059, give CZE16.
        /// </summary>
        public ShipperCategory ConvertThicknessToColdFormedGauge(double value)
        {
            if (Library.Approximately.Equal(value, 0.078, 0.00001))
            {
                return ShipperCategory.CZE14;
            }
            else if (value > 0.07801)
            {
                return ShipperCategory.CZE12;
            }
            else
            {
                return ShipperCategory.CZE16;
            }
        }
    }
}
