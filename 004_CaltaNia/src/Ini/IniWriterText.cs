/*
 * Writes every assembly from the job's four groups into one Assemblies.txt in the job directory,
 * one block per assembly. Each block has a header and then fixed-width component rows under a
 * column title line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CaltaNia.Models.Bom;


namespace CaltaNia.Ini
{
	public class IniWriterText
	{
		private const string assembliesFilename = "Assemblies.txt";
		private readonly BomSummary summary;

		public IniWriterText(BomSummary summary)
		{
			this.summary = summary;
		}

		public string WriteJob(IniJob job)
		{
			string txtFileLocation = Path.Combine(summary.JobDirectory, assembliesFilename);

			// This StreamWriter constructor replaces any existing file, and disposing it flushes
			// and closes the file after all four groups are written.
			using (StreamWriter file = new StreamWriter(txtFileLocation))
			{
				WriteDataToFile(job.Id, job.ASM_FAB.Values.ToArray(), file);
				WriteDataToFile(job.Id, job.CZE_FAB.Values.ToArray(), file);
				WriteDataToFile(job.Id, job.INT_FAB.Values.ToArray(), file);
				WriteDataToFile(job.Id, job.WIND_FAB.Values.ToArray(), file);
			}

			return txtFileLocation;
		}

		private void WriteDataToFile(string jobId, IEnumerable<IniAssemblyPart> assemblies, StreamWriter file)
		{
			foreach (var assembly in assemblies)
			{
				file.WriteLine("JobID: " + jobId);
				file.WriteLine("Assembly: " + assembly.Id);
				file.WriteLine("Member Type: " + assembly.MemberType);
				file.WriteLine("Fabrication Type: " + assembly.FabricationType);
				// The embedded newlines put Detail and Quan on their own indented lines.
				file.WriteLine($"Shape: {assembly.Shape}\n" +
					$"   Detail: {assembly.Detail}\n" +
					$"   Quan: {assembly.Quantity}");

				// Column widths use negative alignment, so values are left-justified and padded. A
				// value longer than its width is not cut and shifts the rest of the row right.
				file.WriteLine("Qty   Mark        CompId  PlateID               PlateNo     Description     EMark  Type   MWid  MThk  MLen  RevLen   WtKg   nWtKg   TotWtKg   PlatesArea   WtP/Mt   NC1T/P   NC1T/W");
				foreach (var component in assembly.Components.Values)
				{
					// Weight per 1000 length units, e.g. 24 kg over a revised length of 2000 gives
					// 12. A zero length gives an infinite or NaN result, not an exception.
					double unitMasKgs = Math.Round(component.RevisedWeightKg / (component.RevisedLength.Value / 1000), 2);
					int pieceQuantity = component.Quantity;
					double totalMassKg = Math.Round(component.RevisedWeightKg * pieceQuantity, 2);
					file.WriteLine($"{pieceQuantity,-5} {component.Mark,-12} {component.PartId,-6} {component.PlateId,-22}  {component.PlateNo,-8}  {component.Description,-16} {component.EMark,-6} {component.Type,-5} {component.Width,-5} " +
						$"{component.Thickness,-5} {component.Length,-5} {component.RevisedLength!.Value,-8} {component.WeightKg,-7:0.##}{component.RevisedWeightKg,-8}{totalMassKg,-9} {component.PlateSurfaceArea,-12} " +
						$"{unitMasKgs,-7}  {0,-7} {0,-7}");
				}

				file.WriteLine();
			}
		}
	}
}
