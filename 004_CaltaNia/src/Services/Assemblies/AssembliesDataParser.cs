/*
 * Extends the IniParser data parser to track repeated sections and repeated Quan keys while a file
 * is read. ProcessSection records each section name the first time it reappears. The
 * duplicated-key hook either accumulates Quan values per section or marks a repeated section as
 * non-identical when a repeated key's value differs. Parse resets that state, runs the base parse,
 * folds the accumulated quantities back into the section values, and then reports which duplicated
 * sections remain. All of this state lives on the instance, so Parse calls on one parser must not
 * run concurrently.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IniParser.Model;
using IniParser.Model.Configuration;
using IniParser.Parser;
using CaltaNia.Models.Assemblies;

namespace CaltaNia.Services.Assemblies;

public class AssembliesDataParser : IniDataParser
{
    private readonly List<DuplicateSection> _duplicateSections = new List<DuplicateSection>();
    /// <summary>
    /// Holds, per section name and ignoring case, the running total of the repeated Quan values
    /// that reached the duplicate-key hook.
    /// </summary>
    private readonly Dictionary<string, KeyValuePair<string, string>> _quantityKeyValuePairs = new Dictionary<string, KeyValuePair<string, string>>(StringComparer.OrdinalIgnoreCase);

    private const string Quantity = "Quan";

    public AssembliesDataParser(AssembliesParserConfiguration configuration)
    {
        ConfigurationExt = configuration;
    }

    protected override void ProcessSection(string line, IniData currentIniData)
    {
        var sectionName = line.Trim(Configuration.SectionStartChar, Configuration.SectionEndChar, ' ');

        // Only the first reappearance is added, so a section repeated three times yields one
        // entry.
        if (currentIniData.Sections.Any(c => c.SectionName.Equals(sectionName, StringComparison.OrdinalIgnoreCase))
            && !_duplicateSections.Any(c => c.SectionName.Equals(sectionName, StringComparison.OrdinalIgnoreCase)))
        {
            // Duplicate section detected.
            _duplicateSections.Add(new DuplicateSection(sectionName, true));
        }

        base.ProcessSection(line, currentIniData);
    }

    protected override void HandleDuplicatedKeyInCollection(string key, string value, KeyDataCollection keyDataCollection, string sectionName)
    {
        // Handling QUAN differently to others
        if (ConfigurationExt.AllowQuantityCombined && key.Equals(Quantity, StringComparison.OrdinalIgnoreCase))
        {
            // With Quan=2, then 3, then 4 in one section, the dictionary holds 3 after the first
            // repeat and 7 after the second. If either value is not an integer, the newest value
            // replaces the stored one without summing. Returning here means Quan differences never
            // mark a section as non-identical.
            if (_quantityKeyValuePairs.TryGetValue(sectionName, out var previous)
                && int.TryParse(previous.Value, out var previousQuan) && int.TryParse(value, out var currentQuan))
                value = (previousQuan + currentQuan).ToString();
            _quantityKeyValuePairs[sectionName] = new KeyValuePair<string, string>(key, value);
            return;
        }

        // Handling other sections
        var duplicatedSectionIndex = _duplicateSections.FindIndex(c => c.SectionName.Equals(sectionName, StringComparison.OrdinalIgnoreCase));
        // Keys repeated before the section was recorded as duplicated, such as twice within its
        // first occurrence, skip this identity check.
        if (duplicatedSectionIndex != -1)
        {
            var duplicatedSection = _duplicateSections[duplicatedSectionIndex];
            if (duplicatedSection.IsIdentical)
            {
                // The duplicated keys must be checked for equality. If they are different, the section can't be considered as duplicated.
                if (!keyDataCollection.ContainsKey(key) || !keyDataCollection[key].Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    // DuplicateSection is read-only, so the list element is replaced rather than
                    // edited. Once an entry is false, it stays false.
                    _duplicateSections[duplicatedSectionIndex]= new DuplicateSection(duplicatedSection.SectionName, false);
                }
            }
        }
    }

    public AssembliesData Parse(string filePath)
    {
        // Clearing first lets one parser instance read several files without carrying counts or
        // duplicates over.
        _quantityKeyValuePairs.Clear();
        _duplicateSections.Clear();
        
        var iniData = new AssembliesData(ParseFile(filePath));

        if (ConfigurationExt.AllowQuantityCombined)
            CombineQuantities(iniData);

        iniData.DuplicateSectionNames.Clear();
        // A duplicated section is reported unless it was identical and had its Quan combined. An
        // identical duplicate with no repeated Quan is still reported.
        foreach (var sectionName in _duplicateSections)
            if (!_quantityKeyValuePairs.ContainsKey(sectionName.SectionName) || !sectionName.IsIdentical)
                iniData.DuplicateSectionNames.Add(sectionName.SectionName);

        return iniData;
    }

    private IniData ParseFile(string filePath)
    {
        // FileShare.ReadWrite allows reading while another process holds the file open for
        // writing, and the text is decoded as ASCII.
        using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (var sr = new StreamReader(fs, Encoding.ASCII))
        {
            return base.Parse(sr.ReadToEnd());
        }
    }

    private void CombineQuantities(AssembliesData iniData)
    {
        foreach (var kvp in _quantityKeyValuePairs)
        {
            if (iniData.Sections.ContainsSection(kvp.Key))
            {
                var duplicateSection = _duplicateSections.FirstOrDefault(c => c.SectionName.Equals(kvp.Key, StringComparison.OrdinalIgnoreCase));
                
                // FirstOrDefault on a struct yields the default (null name, false) when no
                // duplicate exists, so this comparison selects sections that were never
                // duplicated. Non-identical duplicates keep their section value. Continuing the 2,
                // 3, 4 example, a section still holding 2 becomes 2 + 7 = 9.
                if (duplicateSection.Equals(default(DuplicateSection)) || duplicateSection.IsIdentical)
                {
                    var val1 = iniData.Sections[kvp.Key].GetKeyData(kvp.Value.Key).Value;
                    var val2 = kvp.Value.Value;

                    if (int.TryParse(val1, out var quan1) && int.TryParse(val2, out var quan2))
                        iniData.Sections[kvp.Key].First(c => c.KeyName.Equals(kvp.Value.Key, StringComparison.OrdinalIgnoreCase)).Value = (quan1 + quan2).ToString();
                }
            }
        }
    }

    public AssembliesParserConfiguration ConfigurationExt { get; protected set; }

    /// <summary>
    /// Exposes the extended configuration to the base parser, so the base reads the same
    /// duplicate-key and duplicate-section settings.
    /// </summary>
    public override IniParserConfiguration Configuration => ConfigurationExt;

    /// <summary>
    /// Duplicate file section
    /// </summary>
    private struct DuplicateSection
    {
        public string SectionName { get; }
        public bool IsIdentical { get; }

        public DuplicateSection(string sectionName, bool isIdentical)
        {
            SectionName = sectionName;
            IsIdentical = isIdentical;
        }
    }
}
