/*
 * Loads the four fabrication parts files of a job into one IniJob, one assembly dictionary per
 * file, then harmonizes plates across them. Each section either sets the job header, creates an
 * assembly or attaches a component to an assembly already read from the same file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using CaltaNia.Models.Bom;
using IniParser;

namespace CaltaNia.Ini
{
	public class IniReader
	{
		public const string AsmFileName = "ASM_FAB.INI";
		public const string CzeFileName = "CZE_FAB.INI";
		public const string IntFileName = "INT_FAB.INI";
		public const string WindFileName = "WIND_FAB.INI";
		/// <summary>
		/// Returns null unless all four files exist in the job directory, so no partial job is ever
		/// produced.
		/// </summary>
		public static IniJob? Read(BomSummary summary)
		{
			IniJob job = new IniJob();
			string asmFileLocation = Path.Combine(summary.JobDirectory, AsmFileName);
			string czeFileLocation = Path.Combine(summary.JobDirectory, CzeFileName);
			string intFileLocation = Path.Combine(summary.JobDirectory, IntFileName);
			string windFileLocation = Path.Combine(summary.JobDirectory, WindFileName);
			var parser = new IniParser.FileIniDataParser();

			if (!File.Exists(asmFileLocation) 
				|| !File.Exists(czeFileLocation) 
				|| !File.Exists(intFileLocation) 
				|| !File.Exists(windFileLocation))
			{
				return null;
			}

			foreach (var section in parser.ReadFile(asmFileLocation).Sections)
			{
				ProcessSection(job, job.ASM_FAB, section);
			}

			foreach (var section in parser.ReadFile(czeFileLocation).Sections)
			{
				ProcessSection(job, job.CZE_FAB, section);
			}

			foreach (var section in parser.ReadFile(intFileLocation).Sections)
			{
				ProcessSection(job, job.INT_FAB, section);
			}

			foreach (var section in parser.ReadFile(windFileLocation).Sections)
			{
				ProcessSection(job, job.WIND_FAB, section);
			}

			// Runs only after all four files are loaded, so it sees every assembly.
			job.HarmonizePlates();

			return job;
		}

		/// <summary>
		/// Section order matters: a component section throws KeyNotFoundException if its parent's
		/// PIECE section has not appeared earlier in the same file.
		/// </summary>
		private static void ProcessSection(IniJob job, Dictionary<string, IniAssemblyPart> jobAssembly, IniParser.Model.SectionData section)
		{
			string name = section.SectionName;
			if (name == "JOB")
			{
				job.Id = section.Keys["Id"];
				job.Path = section.Keys["Path"];
			}
			else
			{
				// The pattern is not anchored, so a name only has to contain a Parent:Piece pair
				// somewhere, made of capitals, digits and hyphens.
				string pattern = "(?<Parent>[A-Z\\d\\-]+):(?<Piece>[A-Z\\d\\-]+)";
				var match = Regex.Match(name, pattern);
				if (!match.Success)
				{
					throw new InvalidDataException($"Section Name [{name}] does not match [ABC1-1:XYZ2-2].");
				}

				string asmPartId = match.Groups["Parent"].Value;
				string partId = match.Groups["Piece"].Value;

				IniAssemblyPart? parent;

				// For example, section "PIECE:B1-1" creates assembly B1-1, and a later "B1-1:P3"
				// adds component P3 under it.
				if (asmPartId == "PIECE")
				{
					parent = IniFactory.BuildAssemblyPart(partId, section.Keys);
					// Dictionary.Add throws on a repeated assembly id within one file.
					jobAssembly.Add(partId, parent);
				}
				else
				{
					var child = IniFactory.BuildComponentPart(partId, asmPartId, section.Keys);
					jobAssembly[asmPartId].Components.Add(child.PartId, child);
				}
			}
		}
	}
}
