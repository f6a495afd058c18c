/*
 * Writes each of the job's four assembly groups to its own spreadsheet tab. Every tab's cells and
 * formats are collected into one batch request and sent with a single awaited call, one tab after
 * another. Rows are numbered by a running counter, so the values and formats for the same block
 * must stay in step.
 */
using CaltaNia.Models.Bom;
using Microsoft.Win32;
using SpreadsheetUtil;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CaltaNia.Ini
{
	public class IniWriterSheets
	{
		private Sheets sheets { get; set; }
		private BomSummary summary { get; set; }

		public IniWriterSheets(Sheets sheets, BomSummary summary)
		{
			this.sheets = sheets;
			this.summary = summary;
		}

		public async Task WriteJob(IniJob job)
		{
			// Each await finishes before the next tab starts, so a failure stops the remaining
			// tabs.
			await WriteDataToSheets(job.Id, job.ASM_FAB.Values.ToArray(), "ASMFAB");
			await WriteDataToSheets(job.Id, job.CZE_FAB.Values.ToArray(), "CZEFAB");
			await WriteDataToSheets(job.Id, job.INT_FAB.Values.ToArray(), "INTFAB");
			await WriteDataToSheets(job.Id, job.WIND_FAB.Values.ToArray(), "WINDFAB");
		}

		private async Task WriteDataToSheets(string jobId, IEnumerable<IniAssemblyPart> assemblies, string sheetName)
		{
			SheeetsBatchUpdateRequest requests = new SheeetsBatchUpdateRequest();

			// Job Id and Link
			requests.Add($"{sheetName}!A1:B2", new List<object>[]
			{
				new List<object>(){  "Job Number" , jobId, },
				new List<object>() {"Plates Cut List Link", "" }
			});
			requests.Format($"{sheetName}!A1:J2", SheetsColor.Header1, bold: true);

			// Assembly Formatting
			int currentRow = 4;
			foreach (var assembly in assemblies)
			{
				// Assembly Title
				requests.Format($"{sheetName}!A{currentRow}:J{currentRow + 2}", SheetsColor.HeaderAssembly, bold: true);

				// Assembly Info (Key Value Pairs)
				requests.Add($"{sheetName}!A{currentRow}:J{currentRow}", new List<object>[]
				{
					new List<object>(){ "Assembly", assembly.Id, "Member Type", assembly.MemberType, "Fabrication Type", assembly.FabricationType, "Shape", assembly.Shape, "Detail", assembly.Detail },
				});

				currentRow++;

				// Assembly Part Quan
				requests.Add($"{sheetName}!A{currentRow}:B{currentRow}", new List<object>[]
				{
					new List<object>(){ "Quantity", assembly.Quantity },
				});

				currentRow++;

				// Assembly Component Title
				requests.Add($"{sheetName}!A{currentRow}:J{currentRow}", new List<object>[]
				{
					new List<object>(){ "asmQuan", "Mark", "Plate No", "Standard Item", "Description", "Width", "Thick", "Length", "UnitWt", "TotalWt" },
				});

				currentRow++;

				// Assembly Components 
				foreach (var component in assembly.Components.Values)
				{
					// Each assembly takes three header rows, one row per component and one blank
					// row. Starting at row 4 with two components, the info is on 4, quantity on 5,
					// titles on 6, components on 7–8, the blank on 9, and the next assembly starts
					// on 10.
					int pieceQuantity = component.Quantity;
					// For example, 12.5 kg × 3 pieces gives 37.5.
					double totalMassKg = Math.Round(component.RevisedWeightKg * pieceQuantity, 2);
					requests.Add($"{sheetName}!A{currentRow}:J{currentRow}", new List<object>[]
					{
						new List<object>{ pieceQuantity, component.Mark, component.PlateNo, component.StandardItem, component.Description, component.Width, component.Thickness, component.RevisedLength!.Value, component.RevisedWeightKg, totalMassKg }
					});
					currentRow++;
				}

				currentRow++; // Padding between assemblies
			}

			// Applies two-decimal number format to the UnitWt and TotalWt columns down to the last
			// row used.
			requests.Format($"{sheetName}!I1:J{currentRow}", precision: "#,##0.00");

			await sheets.BatchUpdateAsync(requests);
		}
	}
}
