/*
 * Writes DS_CABLE.SIZ into a folder from the cables given at construction: a comment header, then
 * one row per cable in the given order. Rows whose Diameter is at least the MinCableDiameter in
 * the settings are written plain. Thinner cables get a leading "*" so that DsCableReader skips
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsCableWriter : SizWriterBase<DsCableSettings>
    {
        private readonly IEnumerable<DsCable> _cables;

        public DsCableWriter(IEnumerable<DsCable> cables)
        {
            _cables = cables;
        }

        public override string SizName => "DS_CABLE.SIZ";

        public override void Write(string filePath, DsCableSettings settings)
        {
            // Path.Combine adds the file name to the folder given, and an existing file is
            // overwritten.
            using (var writer = new StreamWriter(Path.Combine(filePath, SizName)))
            {
                // Write the header output
                writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
                writer.WriteLine("*");
                writer.WriteLine("*                                       DS_CABLE.SIZ");
                writer.WriteLine("*=============================================================================================");
                writer.WriteLine("*");
                writer.WriteLine("*------Cable--------    Tension  -----Cable---- Bolt   Cable    ---Hardware---- --Slot  Size--");
                writer.WriteLine("*Type  Diam,   Wt       Allow   Offset    Lap   Ext     Part      Weight  Part   -Width Length");
                writer.WriteLine("* C/R  Inch    Lb/Ft    Kips    (in)    (in)   (in)               Lb.             in      in");
                writer.WriteLine("*---- -------  -----    -----   ------  ------  ----  ---------- -----  -------- ------- -----");
                // Write the data
                foreach (var cable in _cables)
                {
                    // Type and the two part names are wrapped in single quotes and padded with no
                    // space after them. A name longer than its pad still ends at its closing
                    // quote, which is where the reader's pattern ends that field.
                    var line = $"{("'" + cable.Type + "'").PadRight(6)}{cable.Diameter,-8:0.0000} {cable.Weight,-8:0.000} {cable.TensionAllow,-7:0.000} {cable.CableOffset,-7:0.0} {cable.CableLap,-7:0.0} {cable.BoltExt,-5:0.0} {("'" + cable.CablePart + "'").PadRight(11)}{cable.HardwareWeight,-6:0.0} {("'" + cable.HardwarePart + "'").PadRight(9)}{cable.SlotWidth,-7:0.0000} {cable.SlotLength,-5:0.00}";
                    // With MinCableDiameter 0.25, a 0.1875 cable is commented out and a 0.25 cable
                    // stays active, because the test includes equality.
                    if(cable.Diameter >= settings.MinCableDiameter)
                        writer.WriteLine(line);
                    else
                        writer.WriteLine("*" + line);
                }
            }
        }
    }
}
