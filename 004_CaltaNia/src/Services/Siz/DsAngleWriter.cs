/*
 * Writes a DS_ANGLE.SIZ file into a folder from the DsAngles supplied at construction: a fixed
 * comment header, then one row per angle in the order given. Which rows stay active depends on the
 * DsAngleSettings passed to Write. Only equal-leg 3 by 3 or 4 by 4 angles whose size is switched
 * on are written plain. Every other row gets a leading "*", which DsAngleReader treats as a
 * comment. The row layout puts a space between all 19 fields, in the order the reader expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsAngleWriter : SizWriterBase<DsAngleSettings>
    {
        /// <summary>
        /// Kept as given and enumerated afresh on each Write call, so a lazy sequence is evaluated
        /// once per write.
        /// </summary>
        private readonly IEnumerable<DsAngles> _angles;

        public DsAngleWriter(IEnumerable<DsAngles> angles)
        {
            _angles = angles;
        }

        public override string SizName => "DS_ANGLE.SIZ";

        public override void Write(string filePath, DsAngleSettings settings)
        {
            // The first argument is a folder, and the file name is appended here. Any existing
            // file of that name is overwritten.
            using (var writer = new StreamWriter(Path.Combine(filePath, SizName)))
            {
                // Write the header output
                writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
                writer.WriteLine($"*------------------------------------*");
                writer.WriteLine($"*");
                writer.WriteLine($"*                                                      DS_ANGLE.SIZ");
                writer.WriteLine($"*==========================================================================================================================");
                writer.WriteLine($"*  Section Properties For Back Brace Angles in Bi-Fold Doors.");
                writer.WriteLine($"*");
                writer.WriteLine($"*   Type    = 'A' for single angle members, 'B' for back-to-back (double) angle members.");
                writer.WriteLine($"*   Part   = Description of the angle used to identify the angle in the reports.");
                writer.WriteLine($"*            (For 'B' type angles, the part name must be unique from the single angle entry)");
                writer.WriteLine($"*   Wid    = Width of the leg of the angle.");
                writer.WriteLine($"*   Thickness  = Thickness of the angle.");
                writer.WriteLine($"*   Others = Section properties as found in the AISC STEEL DESIGN MANUAL for single angle members.");
                writer.WriteLine($"*            (For 'B' type angles, the program will calculate the combined section properties)");
                writer.WriteLine($"*");
                writer.WriteLine($"*              Wid1 Wid2  Thick  K      Wt    Area   Ixx   Sxx    Rxx    Y      Iyy    Syy   Ryy    X     Rzz   Tan   Steel");
                writer.WriteLine($"*Type  Part      in   in    in   in    Lb/ft  in2    in4   in3    in     in     in4    in3   in     in    in     a    yield");
                writer.WriteLine($"*--- ---------- ---  --- ------ ------ ----- ------ ------ ------ ------ ------ ------ ----- -----  ----- ----- ----  -----");

                // Write the data
                foreach (var angle in _angles)
                {
                    // Sort this data into it's proper spot for output
                    var line = $"{angle.Type,-3} {angle.Part,-11} {angle.Width1,3:F1} {angle.Width2,4:F1} {angle.Thickness,6:F4} {angle.FilletRadius,6:F4} {angle.Weight,4:F2} {angle.Area,6:F3} {angle.MomentOfInertiaX,6:F3} {angle.SectionModulusX,6:F3} {angle.RadiusOfGyrationX,6:F3} {angle.DistanceToCentroidY,6:F3} {angle.MomentOfInertiaY,6:F3} {angle.SectionModulusY,6:F3} {angle.RadiusOfGyrationY,5:F3} {angle.DistanceToCentroidX,6:F3} {angle.RadiusOfGyrationZ,2:F3} {angle.Tangent,4:F2} {angle.SteelYield,5:F1}";

                    // Legs are compared with exact equality, so a 3 by 4 angle is always commented
                    // out. An angle with legs of 3.0 and 3.0 and Include3Inch false fails both
                    // tests and is written as "*" plus the row.
                    if (angle.Width1 == 3.0 && angle.Width2 == 3.0 && settings.Include3Inch)
                        writer.WriteLine(line);
                    else if (angle.Width1 == 4.0 && angle.Width2 == 4.0 && settings.Include4Inch)
                        writer.WriteLine(line);
                    else
                        writer.WriteLine("*" + line);
                }
            }
        }
    }
}
