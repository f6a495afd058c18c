/*
 * Builds one AssembliesJob from four INI files in a job folder. Each file is parsed with duplicate
 * keys and sections allowed, and its sections become assembly parts stored in a dictionary of its
 * own on the job. Sections named JOB set the job id and path. Other sections are split as
 * Parent:Piece names into either new assembly parts or components attached to an existing part.
 * Duplicate section names found by the parser are gathered per file name and returned with the
 * job.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using IniParser.Model;
using CaltaNia.Factories;
using CaltaNia.Models.Assemblies;

namespace CaltaNia.Services.Assemblies;

/// <summary>
///     Adapts from the vendor's PresentationDataModel of INI struct to our native AssembliesJob domain model.
///     ASM_FAB.INI (Assemblies + Plates + Liner flange clips)
///     CZE_FAB.INI (Cold-formed)
///     INT_FAB.INI (Sheeting, Eave Struts)
///     WIND_FAB.INI (Bracing)
/// </summary>
public class AssembliesReader
{
    public const string AsmFileName = "ASM_FAB.INI";
    public const string CzeFileName = "CZE_FAB.INI";
    public const string IntFileName = "INT_FAB.INI";
    public const string WindFileName = "WIND_FAB.INI";

    /// <summary>
    /// Parts and components go into jobAssembly, the dictionary for the current file only, so a
    /// component can attach only to a PIECE section from the same file.
    /// </summary>
    private static void ProcessSection(AssembliesJob job, Dictionary<string, AssemblyPart> jobAssembly, SectionData section)
    {
        var sectionName = section.SectionName;
        if (sectionName == "JOB")
        {
            // Overwritten by each file read, so the last one wins as they are all meant to agree.
            job.Id = section.Keys["Id"];
            job.Path = section.Keys["Path"];
        }
        else
        {
            // The pattern is neither anchored nor case-insensitive, so the first uppercase
            // Parent:Piece pair found anywhere in the name is used. Both halves accept only
            // uppercase letters, digits and hyphens, as in PIECE:RECORD12 or B1-2:PL3.
            var matchResult = Regex.Match(sectionName, @"(?<Parent>[A-Z\d\-]+):(?<Piece>[A-Z\d\-]+)");
            if (!matchResult.Success)
            {
                throw new InvalidDataException($"Section Name [{sectionName}] does not match [ABC1-1:XYZ2-2].");
            }
            var parentPart = matchResult.Groups["Parent"].Value;
            var piecePart = matchResult.Groups["Piece"].Value;
            
            if (parentPart == "PIECE")
            {
                // Piece is a RECORD, an geometry statement struct, one per join
                var assemblyPart = AssembliesFactory.BuildAssemblyPart(piecePart, section.Keys);
                // Dictionary.Add throws if this piece name is already present for the current
                // file.
                jobAssembly.Add(piecePart, assemblyPart);
            }
            else
            {
                var componentPart = AssembliesFactory.BuildComponentPart(piecePart, parentPart, section.Keys);
                // The indexer throws KeyNotFoundException unless the parent's PIECE section was
                // processed earlier in this file's section order.
                jobAssembly[parentPart].Components.Add(componentPart.PartId, componentPart);
            }
        }
    }

    /// <summary>
    /// Files are read in the fixed order ASM, CZE, INT, WIND. A missing or malformed file throws
    /// and stops the read, so no result is returned. Plate harmonization runs only after all four
    /// files are loaded.
    /// </summary>
    public static AssembliesJobParseData Read(string folder, bool harmonizePlates = false)
    {
        var assembliesJob = new AssembliesJob();
        var fileAssemblyDuplicatedSectionNames = new Dictionary<string, IList<string>>();
        var filePathAsm = Path.Combine(folder, AsmFileName);
        var filePathCze = Path.Combine(folder, CzeFileName);
        var filePathInt = Path.Combine(folder, IntFileName);
        var filePathWind = Path.Combine(folder, WindFileName);
        
        ProcessIniFile(filePathAsm, assembliesJob, assembliesJob.ASM_FAB, fileAssemblyDuplicatedSectionNames);
        ProcessIniFile(filePathCze, assembliesJob, assembliesJob.CZE_FAB, fileAssemblyDuplicatedSectionNames);
        ProcessIniFile(filePathInt, assembliesJob, assembliesJob.INT_FAB, fileAssemblyDuplicatedSectionNames);
        ProcessIniFile(filePathWind, assembliesJob, assembliesJob.WIND_FAB, fileAssemblyDuplicatedSectionNames);
        
        if (harmonizePlates)
        {
            assembliesJob.HarmonizePlates();
        }

        return new AssembliesJobParseData(assembliesJob, fileAssemblyDuplicatedSectionNames);
    }

    private static void ProcessIniFile(string filePath, AssembliesJob job, Dictionary<string, AssemblyPart> jobAssembly, Dictionary<string, IList<string>> duplicateFileSections)
    {
        var fileExist = File.Exists(filePath);

        if (!fileExist)
        {
            throw new FileNotFoundException($"The file '{Path.GetFileName(filePath)}' is missing.");
        }

        // A fresh parser per file keeps duplicate and quantity state separate between files.
        var parser = new AssembliesDataParser(new AssembliesParserConfiguration
        {
            AllowDuplicateKeys = true,
            AllowDuplicateSections = true,
            AllowQuantityCombined = true,
        });
        var data = parser.Parse(filePath);

        // Work through sections, converting to Domain objects
        foreach (var sd in data.Sections)
        {
            ProcessSection(job, jobAssembly, sd);
        }

        var filename = Path.GetFileName(filePath);
        // Files with no duplicated sections get no entry. The four file names are distinct, so Add
        // never collides across the calls.
        if (data.DuplicateSectionNames is {Count: > 0})
            duplicateFileSections.Add(filename, data.DuplicateSectionNames);
    }

}
