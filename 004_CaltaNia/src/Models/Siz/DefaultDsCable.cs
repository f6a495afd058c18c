/*
 * Builds the built-in list of four cable sizes as a new list on each call. Every row has Type "C",
 * and the rows are ordered by Diameter from 0.25 to 0.5, with TensionAllow rising alongside from
 * 3.325 to 13.35.
 */
using System.Collections.Generic;

namespace CaltaNia.Models.Siz
{
    /// <summary>
    /// Default list of DS cable.
    /// </summary>
    public static class DefaultDsCable
    {
        public static IEnumerable<SizModel.DsCable> Default()
        {
            // Only diameter, weight, allowable tension and the part codes change between rows.
            // Offset, lap, bolt extension, hardware weight and slot sizes are the same in all four
            // rows.
            var dsCables = new List<SizModel.DsCable>
            {
                new() { Type = "C", Diameter = 0.25, Weight = 0.12, TensionAllow = 3.325, CableOffset = 0.0, CableLap = 6.0, BoltExt = 6.0, CablePart = "CB0250 ", HardwareWeight = 0.1, HardwarePart = "CHW250", SlotWidth = 0.88, SlotLength = 2.1 },
                new() { Type = "C", Diameter = 0.3125, Weight = 0.22, TensionAllow = 5.6, CableOffset = 0.0, CableLap = 6.0, BoltExt = 6.0, CablePart = "CB0313 ", HardwareWeight = 0.1, HardwarePart = "CHW313", SlotWidth = 0.88, SlotLength = 2.1 },
                new() { Type = "C", Diameter = 0.375, Weight = 0.27, TensionAllow = 7.7, CableOffset = 0.0, CableLap = 6.0, BoltExt = 6.0, CablePart = "CB0375 ", HardwareWeight = 0.1, HardwarePart = "CHW375", SlotWidth = 0.88, SlotLength = 2.1 },
                new() { Type = "C", Diameter = 0.5, Weight = 0.52, TensionAllow = 13.35, CableOffset = 0.0, CableLap = 6.0, BoltExt = 6.0, CablePart = "CB0500 ", HardwareWeight = 0.1, HardwarePart = "CHW500", SlotWidth = 0.88, SlotLength = 2.1 }
            };

            return dsCables;
        }
    }
}
