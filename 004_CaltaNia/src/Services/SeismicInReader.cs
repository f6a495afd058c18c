/*
 * Reads an INI-style seismic input file into a SeismicInModel. ParseIniFile first turns the whole
 * file into a map of section name to key/value pairs. ReadSeismicIn then passes that one map to
 * each section parser, which pull named keys through the GetValue, GetDoubleValue and GetIntValue
 * helpers. Sections are picked by exact name (DESIGN, PARAMETER, LABEL, VALUE and three special
 * names) or, for structural systems, by name prefix. Absent sections and keys do not raise errors;
 * they yield default objects, empty strings or zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CaltaNia.Models;

namespace CaltaNia.Services;

/// <summary>
/// SeismicIn.txt dosyalarini okuyup parse eden siniftir
/// </summary>
public class SeismicInReader
{
    /// <summary>
    /// Each parser below only reads the shared sections map, so the order of the assignments does
    /// not change the result. Any exception, including a missing or unreadable file from
    /// File.ReadAllLines, is rethrown as InvalidOperationException with the original kept as
    /// InnerException.
    /// </summary>
    public SeismicInModel ReadSeismicIn(string filePath)
    {
        var model = new SeismicInModel();
        
        try
        {
            var sections = ParseIniFile(filePath);
            
            // Design section
            model.Design = ParseSeismicDesignSection(sections);
            
            // Parameter section
            model.Parameters = ParseParameterSection(sections);
            
            // Label section
            model.Labels = ParseLabelSection(sections);
            
            // Value section
            model.MainValues = ParseSeismicValueSection(sections);
            
            // Structural system sections
            model.BracedFrameSystems = ParseBracedFrameSections(sections);
            model.MomentFrameSystems = ParseMomentFrameSections(sections);
            model.BaseConnectionSystems = ParseBaseConnectionSections(sections);
            model.PanelSystems = ParsePanelSections(sections);
            model.WindComparisonSections = ParseWindComparisonSections(sections);
            model.SpecialSystems = ParseSpecialSystems(sections);
            
            return model;
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException($"Error reading SEISMIC.IN file: {ex.Message}", ex);
        }
    }
    
    /// <summary>
    /// Returns a default-constructed SeismicDesignInfo when there is no DESIGN section. Text fields
    /// default to an empty string; CombB, Snow% and Collateral% go through GetDoubleValue and
    /// Complex through GetIntValue, so a missing or unparsable number reads as 0.
    /// </summary>
    private SeismicDesignInfo ParseSeismicDesignSection(Dictionary<string, Dictionary<string, string>> sections)
    {
        if (!sections.ContainsKey("DESIGN"))
            return new SeismicDesignInfo();
            
        var data = sections["DESIGN"];
        return new SeismicDesignInfo
        {
            Description = GetValue(data, "Descript", ""),
            Reference = GetValue(data, "Refer", ""),
            ShearV = GetValue(data, "ShearV", ""),
            ShearVMin = GetValue(data, "ShearVMin", ""),
            ShearVMax = GetValue(data, "ShearVMax", ""),
            ShearF = GetValue(data, "ShearF", ""),
            ShearB = GetValue(data, "ShearB", ""),
            CombB = GetDoubleValue(data, "CombB"),
            Zone = GetValue(data, "Zone", ""),
            Complex = GetIntValue(data, "Complex"),
            SnowPercent = GetDoubleValue(data, "Snow%"),
            CollateralPercent = GetDoubleValue(data, "Collateral%")
        };
    }
    
    /// <summary>
    /// Returns a copy of the PARAMETER pairs, so the model does not hold the parser's own
    /// dictionary; an absent section gives an empty one.
    /// </summary>
    private Dictionary<string, string> ParseParameterSection(Dictionary<string, Dictionary<string, string>> sections)
    {
        return sections.ContainsKey("PARAMETER") ? new Dictionary<string, string>(sections["PARAMETER"]) : new Dictionary<string, string>();
    }
    
    /// <summary>
    /// Same copy-or-empty rule as ParseParameterSection, applied to LABEL.
    /// </summary>
    private Dictionary<string, string> ParseLabelSection(Dictionary<string, Dictionary<string, string>> sections)
    {
        return sections.ContainsKey("LABEL") ? new Dictionary<string, string>(sections["LABEL"]) : new Dictionary<string, string>();
    }
    
    /// <summary>
    /// Every VALUE field is numeric, so each missing or unparsable key becomes 0.0; a missing
    /// section gives the default object.
    /// </summary>
    private SeismicMainValues ParseSeismicValueSection(Dictionary<string, Dictionary<string, string>> sections)
    {
        if (!sections.ContainsKey("VALUE"))
            return new SeismicMainValues();
            
        var data = sections["VALUE"];
        return new SeismicMainValues
        {
            Factor1 = GetDoubleValue(data, "Factor1"),
            Quake1 = GetDoubleValue(data, "Quake1"),
            Quake2 = GetDoubleValue(data, "Quake2"),
            Quake3 = GetDoubleValue(data, "Quake3"),
            PeriodF = GetDoubleValue(data, "PeriodF"),
            PeriodB = GetDoubleValue(data, "PeriodB")
        };
    }
    
    /// <summary>
    /// Collects every section whose name begins with BRACE_, keyed by the full section name, e.g.
    /// [BRACE_1] becomes key BRACE_1. Matching is case-sensitive, and since section names are
    /// already unique, no entry is overwritten.
    /// </summary>
    private Dictionary<string, StructuralSystemData> ParseBracedFrameSections(Dictionary<string, Dictionary<string, string>> sections)
    {
        var bracedFrames = new Dictionary<string, StructuralSystemData>();
        var bracedFrameSections = sections.Where(s => s.Key.StartsWith("BRACE_"));
        
        foreach (var section in bracedFrameSections)
        {
            var systemName = section.Key;
            bracedFrames[systemName] = ParseStructuralSystemData(section.Value, systemName);
        }
        
        return bracedFrames;
    }
    
    /// <summary>
    /// The prefix FRAME has no underscore, so FRAME, FRAME1 and FRAME_A all land in this map.
    /// </summary>
    private Dictionary<string, StructuralSystemData> ParseMomentFrameSections(Dictionary<string, Dictionary<string, string>> sections)
    {
        var momentFrames = new Dictionary<string, StructuralSystemData>();
        var momentFrameSections = sections.Where(s => s.Key.StartsWith("FRAME"));
        
        foreach (var section in momentFrameSections)
        {
            var systemName = section.Key;
            momentFrames[systemName] = ParseStructuralSystemData(section.Value, systemName);
        }
        
        return momentFrames;
    }
    
    private Dictionary<string, StructuralSystemData> ParseBaseConnectionSections(Dictionary<string, Dictionary<string, string>> sections)
    {
        var baseConnections = new Dictionary<string, StructuralSystemData>();
        var baseSections = sections.Where(s => s.Key.StartsWith("BASE_"));
        
        foreach (var section in baseSections)
        {
            var systemName = section.Key;
            baseConnections[systemName] = ParseStructuralSystemData(section.Value, systemName);
        }
        
        return baseConnections;
    }
    
    /// <summary>
    /// Like FRAME, PANEL has no trailing underscore, so PANEL and PANEL2 both match.
    /// </summary>
    private Dictionary<string, StructuralSystemData> ParsePanelSections(Dictionary<string, Dictionary<string, string>> sections)
    {
        var panels = new Dictionary<string, StructuralSystemData>();
        var panelSections = sections.Where(s => s.Key.StartsWith("PANEL"));
        
        foreach (var section in panelSections)
        {
            var systemName = section.Key;
            panels[systemName] = ParseStructuralSystemData(section.Value, systemName);
        }
        
        return panels;
    }
    
    private Dictionary<string, StructuralSystemData> ParseWindComparisonSections(Dictionary<string, Dictionary<string, string>> sections)
    {
        var windComparisons = new Dictionary<string, StructuralSystemData>();
        var windSections = sections.Where(s => s.Key.StartsWith("WIND_"));
        
        foreach (var section in windSections)
        {
            var systemName = section.Key;
            windComparisons[systemName] = ParseStructuralSystemData(section.Value, systemName);
        }
        
        return windComparisons;
    }
    
    /// <summary>
    /// Unlike the prefix groups, these three names must match a section exactly; each one present
    /// gets an entry under the same name, and the others are simply absent.
    /// </summary>
    private Dictionary<string, StructuralSystemData> ParseSpecialSystems(Dictionary<string, Dictionary<string, string>> sections)
    {
        var specialSystems = new Dictionary<string, StructuralSystemData>();
        var specialSectionNames = new[] { "WEAK_AXIS", "GIRT", "P_DELTA" };
        
        foreach (var sectionName in specialSectionNames)
        {
            if (sections.ContainsKey(sectionName))
            {
                specialSystems[sectionName] = ParseStructuralSystemData(sections[sectionName], sectionName);
            }
        }
        
        return specialSystems;
    }
    
    /// <summary>
    /// Maps one section onto the StructuralSystemData shape shared by all six system groups; Class
    /// and System stay as text, and every other field is a double defaulting to 0.
    /// </summary>
    private StructuralSystemData ParseStructuralSystemData(Dictionary<string, string> data, string systemName)
    {
        return new StructuralSystemData
        {
            SystemName = systemName,
            Class = GetValue(data, "Class", ""),
            System = GetValue(data, "System", ""),
            Period = GetDoubleValue(data, "Period"),
            Omega = GetDoubleValue(data, "Omega"),
            CoeffV = GetDoubleValue(data, "CoeffV"),
            CoeffVMin = GetDoubleValue(data, "CoeffVMin"),
            CoeffVMax = GetDoubleValue(data, "CoeffVMax"),
            Coeff1 = GetDoubleValue(data, "Coeff1"),
            Coeff = GetDoubleValue(data, "Coeff"),
            Cd = GetDoubleValue(data, "Cd")
        };
    }
    
    /// <summary>
    /// Lines are trimmed first, so indentation is ignored. Key/value lines before the first header
    /// are dropped because currentSection is still empty.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> ParseIniFile(string filePath)
    {
        var sections = new Dictionary<string, Dictionary<string, string>>();
        string currentSection = "";
        
        var lines = File.ReadAllLines(filePath);
        
        foreach (var rawLine in lines)
        {
            var line = rawLine.Trim();
            
            // Skip empty lines and comments
            if (string.IsNullOrEmpty(line) || line.StartsWith(";"))
                continue;
                
            // Check if it's a section header
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                // Takes the text between the brackets as-is, so [ DESIGN ] yields " DESIGN " and
                // will not match the DESIGN lookup. A repeated header reuses the existing
                // dictionary, so its keys merge with the earlier block, and later values win.
                currentSection = line.Substring(1, line.Length - 2);
                if (!sections.ContainsKey(currentSection))
                {
                    sections[currentSection] = new Dictionary<string, string>();
                }
            }
            // Check if it's a key=value pair
            else if (line.Contains("=") && !string.IsNullOrEmpty(currentSection))
            {
                // Splits only at the first '=', so a value may itself contain '='. For "Snow% =
                // 25" the key is "Snow%" and the value is "25". A repeated key in the same section
                // overwrites the earlier value.
                var parts = line.Split(new[] { '=' }, 2);
                if (parts.Length == 2)
                {
                    var key = parts[0].Trim();
                    var value = parts[1].Trim();
                    sections[currentSection][key] = value;
                }
            }
        }
        
        return sections;
    }
    
    /// <summary>
    /// Plain lookup with no trimming or conversion; keys match case-sensitively, so "descript"
    /// would not find Descript.
    /// </summary>
    private string GetValue(Dictionary<string, string> dict, string key, string defaultValue = "")
    {
        return dict.ContainsKey(key) ? dict[key] : defaultValue;
    }
    
    private double GetDoubleValue(Dictionary<string, string> dict, string key, double defaultValue = 0.0)
    {
        // Uses TryParse with the invariant culture, so a dot is always the decimal separator
        // whatever the machine's locale; text that does not parse falls back to the default.
        if (dict.ContainsKey(key) && double.TryParse(dict[key], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var value))
            return value;
        // A missing key and text that fails to parse both end here, so neither can be told apart
        // from a stored 0. With AllowThousands, "1,250.5" reads as 1250.5.
        return defaultValue;
    }
    
    /// <summary>
    /// Unlike GetDoubleValue, this parses with the current culture and integer style, so "3.0"
    /// fails and returns the default 0.
    /// </summary>
    private int GetIntValue(Dictionary<string, string> dict, string key, int defaultValue = 0)
    {
        if (dict.ContainsKey(key) && int.TryParse(dict[key], out var value))
            return value;
        return defaultValue;
    }
}
