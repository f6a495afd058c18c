/*
 * Provides static lookup tables that turn single-letter codes and plate ids into labels, plus a
 * helper that snaps a measured width onto a nearby standard value.
 */
using System;
using System.Collections.Generic;
using static System.Math;

namespace CaltaNia.Services.Assemblies;

public class AssembliesConverter
{
    public static readonly Dictionary<string, string> FabricationTypes = new()
    {
        {"W", "BUILT-UP MEMBER"},
        {"T", "TUBE MEMBER"},
        {"P", "PIPE MEMBER"},
        {"R", "HOT ROLLED MEMBER"},
        {"C", "CEE MEMBER"},
        {"Z", "ZEE MEMBER"},
        {"D", "BACK TO BACK CEE MEMBER"},
        {"O", "OPEN CHANNEL"},
    };
    
    public static readonly Dictionary<string, string> MemberTypes = new()
    {
        {"C", "COLUMN"},
        {"R", "RAFTER"}
    };
    
    public static readonly Dictionary<string, string> BasePlateStandardItems = new()
    {
        {"PL200BP150T12", "BP200"},
        {"PL250BP150T12", "BP250"},
        {"PL300BP150T12", "BP300"},
        {"PL350BP150T12", "BP350"},
        {"PL400BP150T12", "BP400"},
        {"PL450BP150T12", "BP450"},
        {"PL500BP150T12", "BP500"},
        {"PL550BP150T12", "BP550"},
        {"PL600BP150T12", "BP600"},
    };
    
    /// <summary>
    /// Walks standardValues in array order and returns the first entry within 1 of width; if none
    /// is that close, width comes back unchanged. For example, 299.4 with {300, 350} gives 300,
    /// while 301.5 stays 301.5. When two entries lie within range, the earlier one wins.
    /// </summary>
    public static double AdjustWidthToStandardValues(double width, int[] standardValues)
    {
        foreach (var standardWidth in standardValues)
        {
            if (Abs(standardWidth - width) <= 1)
            {
                return standardWidth;
            }
        }
        return width;
    }

    /// <summary>
    /// Returns null for a null id or an id not in the table. Keys compare case-sensitively, so a
    /// lowercase id doesn't match.
    /// </summary>
    public static string? BasePlateStandardItem(string? plateId)
    {
        if (plateId == null)
        {
            return null;
        }
        if (BasePlateStandardItems.ContainsKey(plateId))
        {
            return BasePlateStandardItems[plateId];
        }
        else
        {
            return null;
        }
    }
    
}
