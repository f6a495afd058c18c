/*
 * Writes a job's details and its bill of materials into two tabs of a spreadsheet, "Job Details"
 * and "BOM Tracker". Each public method gathers cell values, formulas and formats into one batch
 * request and sends it with a single BatchUpdate call at its end. WriteJobInfo lays out fixed,
 * labelled blocks filled from a JobInfo. WriteBom walks the pages and parts of the BomSummary
 * given at construction and writes one row per part, using sheet formulas for the totals and the
 * imperial conversions. Two BOM Tracker formulas read cells E18 and E20 of Job Details, which
 * WriteJobInfo fills.
 */
using SpreadsheetUtil;
using CaltaNia.Models.Bom;
using CaltaNia.Library;
using System.Collections.Generic;
using System.Linq;
using System;

namespace BraleRa
{
	public class SheetsBomWriter
	{
		/// <summary>
		/// Target of every batch update, and of the frozen-row call in WriteBom.
		/// </summary>
		private Sheets sheets { get; set; }
		/// <summary>
		/// Read only by WriteBom, for its pages, its parts and the InputIsMetric flag passed to
		/// UnitConverter.
		/// </summary>
		private BomSummary summary { get; set; }

		public SheetsBomWriter(Sheets sheets, BomSummary summary)
		{
			this.sheets = sheets;
			this.summary = summary;
		}

		/// <summary>
		/// Fills fixed cell ranges on "Job Details", mostly from jobInfo; some value cells are left
		/// blank for manual entry. Every Add and Format call only queues a change, and nothing
		/// reaches the sheet until the final BatchUpdate.
		/// </summary>
		public void WriteJobInfo(JobInfo jobInfo)
		{
			var reqJobDetails = new SheeetsBatchUpdateRequest();

			reqJobDetails.Add("Job Details!A1:B4", new List<object>[]
			{
				new List<object>() { "SOLD JOB", jobInfo.SoldDate },
			   	new List<object>() { "LOAD DATE", "" },
			   	new List<object>() { "DELIVERY PORT", "" },
			   	new List<object>() { "PORT ARRIVAL DATE", "" },
			});

			reqJobDetails.Format("Job Details!B2:B2", SheetsColor.LightBlue, true);
			reqJobDetails.Format("Job Details!B3:B3", SheetsColor.LightPurple, true);
			reqJobDetails.Format("Job Details!B4:B4", SheetsColor.LightGreen, true);

			reqJobDetails.Format("Job Details!A1:F4", SheetsColor.White, true);
			reqJobDetails.Format("Job Details!D5:F20", SheetsColor.White, true);
			reqJobDetails.Format("Job Details!A5:C20", SheetsColor.LightGrey, true);

			reqJobDetails.Add("Job Details!D1:E3", new List<object>[]
			{
				new List<object>() { "Sale Details", "" },
			   	new List<object>() { "Close Date", jobInfo.CloseDate },
			   	new List<object>() { "Sold Revision", jobInfo.SoldRevision },
			});

			reqJobDetails.Add("Job Details!D5:D12", new string[]{
				"Designer:",
				"Complete design by:",
				"Detailing Start:",
				"Detailer:",
				"Detailing Deadline:",
				"",
				"Checker:",
				"Checking Deadline:"
			});

			reqJobDetails.Format("Job Details!E5:E12", SheetsColor.LightOrange, true);

			var line1 = jobInfo.DeliveryAddress.AddressLine1;
			var line2 = jobInfo.DeliveryAddress.AddressLine2;
			var line3 = jobInfo.DeliveryAddress.AddressLine3;

			if (string.IsNullOrEmpty(jobInfo.DeliveryAddress.AddressLine2))
			{
				line2 = line3;
				line3 = string.Empty;
			}

			reqJobDetails.Add("Job Details!A6:B9", new List<object>[]
			{
				new List<object>() { "Delivery Address", "" },
				new List<object>() { line1, "" },
				new List<object>() { line2, "" },
				new List<object>() { line3, "" },
			});

			reqJobDetails.Format("Job Details!A6:B9", SheetsColor.MediumGreen, true);

			line1 = jobInfo.MailingAddress.AddressLine1;
			line2 = jobInfo.MailingAddress.AddressLine2;
			line3 = jobInfo.MailingAddress.AddressLine3;

			// Same gap-closing rule as the delivery address, applied to the mailing block one row
			// further down.
			if (string.IsNullOrEmpty(jobInfo.MailingAddress.AddressLine2))
			{
				line2 = line3;
				line3 = string.Empty;
			}

			reqJobDetails.Add("Job Details!A10:B13", new List<object>[]
			{
				new List<object>() { "Mailing Address", "" },
				new List<object>() { line1, "" },
				new List<object>() { line2, "" },
				new List<object>() { line3, "" },
			});

			reqJobDetails.Format("Job Details!A10:B13", SheetsColor.MediumOrange, true);

			reqJobDetails.Add("Job Details!A14:B16", new List<object>[]
			{
				new List<object>() { "Jobsite Telephone", jobInfo.DeliveryTelephone },
			   	new List<object>() { "Jobsite Cell", jobInfo.DeliveryCell },
			   	new List<object>() { "Other", "" },
			});

			reqJobDetails.Add("Job Details!A18:B19", new List<object>[]
			{
				new List<object>() { "Building Size", "" },
			   	new List<object>() { "Approximate Weight", "" },
			});

			reqJobDetails.Add("Job Details!C14:D14", new string[]
			{
				"Release to Shop By:",
				""
			});

			reqJobDetails.Format("Job Details!C14:C14", SheetsColor.Blue, true);
			reqJobDetails.Format("Job Details!D14:E14", SheetsColor.LightBlue, true);

			reqJobDetails.Add("Job Details!D17:E20", new List<object>[]
			{
				new List<object>() { "ENGINEERING", "" },
			   	new List<object>() { "Stamped Building", jobInfo.EngStampedBuilding },
			   	new List<object>() { "Stamped Calcs", jobInfo.EngStampedCalcs },
			   	new List<object>() { "Stamped Foundation", jobInfo.EngStampedFoundation },
			});

			reqJobDetails.Add("Job Details!A22:A22", new string[]
			{
				"Export Location of Job Files"
			});

			reqJobDetails.Format("Job Details!A22:A22", null, true);

			reqJobDetails.Format("Job Details!A23:F23", SheetsColor.LightCyan, null, null, null, null);

			reqJobDetails.Add("Job Details!A26:A26", new string[]
			{
				"Building Data / Colors / Panel Profiles"
			});

			reqJobDetails.Format("Job Details!A26:F26", SheetsColor.Black, true);

			// Rows have different lengths, so the shorter last rows write only their first cells
			// and leave the rest of A27:F35 untouched.
			reqJobDetails.Add("Job Details!A27:F35", new List<object>[]
			{
				new List<object>() { "Building Colors from Color Sheet", "", "Panel Profile", "Insulation", "", "Screw Length" },
			   	new List<object>() { "Wall Color", jobInfo.WallColorSheet, "", "Wall Insulation", jobInfo.WallInsulation, "" },
			   	new List<object>() { "Roof Color", jobInfo.RoofColorSheet, "", "Roof Insulation", jobInfo.RoofInsulation, "" },
			   	new List<object>() { "Wall Trim Color", jobInfo.WallTrimColorSheet, "", "Gutters", jobInfo.Gutters },
			   	new List<object>() { "Roof Trim Color", jobInfo.RoofTrimColorSheet, "", "Base Trim", jobInfo.BaseTrim },
			   	new List<object>() { "Downspouts Color", jobInfo.DownspoutsColorSheet, "", "Notch (Drawings)", jobInfo.Notch },
			   	new List<object>() { "Primary Frames Color", jobInfo.PrimaryFramesColorSheet, "", "Wainscoat", jobInfo.Wainscoat },
			   	new List<object>() { "Secondary Frames Color", jobInfo.SecondaryFramesColorSheet, },
			   	new List<object>() { "Additional Color Notes", jobInfo.AdditionalColors },
			});

			reqJobDetails.Add("Job Details!A37:A37", new string[]
			{
				"Building Code Data"
			});

			reqJobDetails.Format("Job Details!A37:F37", SheetsColor.Black, true);

			// Column B holds the job's own value, and column C holds the matching LVF value for
			// the same load.
			reqJobDetails.Add("Job Details!A38:C48", new List<object>[]
			{
				new List<object>() { "DORVERIO Load Verification Form" },
			   	new List<object>() { "Building Code", jobInfo.BuildingCode, jobInfo.LVFBuildingCode },
			   	new List<object>() { "Wind MPH", jobInfo.WindSpeed, jobInfo.LVFWind },
			   	new List<object>() { "Wind Exposure", jobInfo.WindExposure, jobInfo.LVFWindExposure },
			   	new List<object>() { "Roof Collateral Load", jobInfo.RoofCollateralLoad, jobInfo.LVFRoofCollateralLoad},
			   	new List<object>() { "Roof Live Load", jobInfo.RoofLiveLoad, jobInfo.LVFRoofLiveLoad },
			   	new List<object>() { "Roof Dead Load", jobInfo.RoofDeadLoad, jobInfo.LVFRoofDeadLoad },
			   	new List<object>() { "Ground Snow", jobInfo.GroundSnow, jobInfo.LVFGroundSnow },
			   	new List<object>() { "Seismic Zone", jobInfo.SeismicZone, jobInfo.LVFSeismicZone },
			   	new List<object>() { "Seismic Coefficient", jobInfo.SeismicCoefficient },
			   	new List<object>() { "Additional Loads", jobInfo.LVFAdditionalLoads }
			});

			reqJobDetails.Add("Job Details!A50:A50", new string[]
			{
				"SHIPPING"
			});

			reqJobDetails.Format("Job Details!A50:F50", SheetsColor.Black, true);

			reqJobDetails.Add("Job Details!A51:A54", new string[]
			{
				"Shipping Plant",
				"Number of Trucks",
				"Shipping Cost",
				"Distance"
			});

			reqJobDetails.Add("Job Details!A56:A56", new string[]
			{
				"ACCESSORIES"
			});

			reqJobDetails.Format("Job Details!A56:F56", SheetsColor.Black, true);

			reqJobDetails.Add("Job Details!A57:B57", new string[]
			{
				"Quantity",
			   	"Description"
			});

			// A null or empty accessory list still writes a row, "None", so the section never
			// appears blank.
			if (jobInfo.Accessories == null || jobInfo.Accessories.Length == 0)
			{
				reqJobDetails.Add("Job Details!A58:A58", new string[]
				{
					"None",
				});
			}
			else
			{
				// Starts at header row 57 and is incremented before each write, so the first
				// accessory lands on row 58, the second on row 59, and so on without limit.
				var accessoryRow = 7 + 50;

				foreach (Accessory acc in jobInfo.Accessories)
				{
					accessoryRow++;

					reqJobDetails.Add(string.Format("{0}!A{1}:B{2}", "Job Details", accessoryRow, accessoryRow), new object[]
					{
						acc.Quantity,
					   	acc.Name
					});
				}
			}

			// Sends all queued values and formats together, and only now does the Job Details
			// sheet change.
			sheets.BatchUpdate(reqJobDetails);
		}

		/// <summary>
		/// Writes the header rows, then one block per BomPage: a title row, one row per part, and a
		/// totals row. mirrorWeb is only passed through to PunchValue. All writes are queued and
		/// sent at the end, apart from the frozen header rows.
		/// </summary>
		public void WriteBom(JobInfo jobInfo, bool mirrorWeb)
		{
			var reqBomTracker = new SheeetsBatchUpdateRequest();

			reqBomTracker.Add("BOM Tracker!D1:D1", new string[] { "Customer: " + jobInfo.CustomerName });
			reqBomTracker.Add("BOM Tracker!I1:I1", new string[] { "Job Number: " + jobInfo.JobNumber });
			reqBomTracker.Add("BOM Tracker!L1:L1", new string[] { "BB Session: " });

			// Reads Job Details E18 and E20, the stamped building and stamped foundation values
			// written by WriteJobInfo, so these cells show them once that sheet is filled.
			reqBomTracker.Formula("BOM Tracker!D3:D3", new string[] { "=\"Engineered Plans: \" & 'Job Details'!E18" });
			reqBomTracker.Formula("BOM Tracker!H3:H3", new string[] { "=\"Foundation Plans: \" & 'Job Details'!E20" });

			reqBomTracker.Add("BOM Tracker!C4:C4", new string[] { "PRELIMINARY CHECK" });

			// Rows 5 and 6 form a two-line header across columns A to AM, 39 cells each. Every
			// value written later is placed by column letter to match these labels.
			reqBomTracker.Add("BOM Tracker!A5:AM5", new string[] {
				"Hole",
				"Punch",
				"",
				"LINE",
				"MFG",
				"NO.",
				"Part",
				"DESCRIPTION",
				"PART",
				"DRAWING",
				"UNIT",
				"SHIPPING",
				"TOTAL",
				
				"UNIT",
				"SHIPPING",
				"SHIPPING",
				"TOTAL",
				"PAINT",
				"JOB DES'N",
				"JOB",
				"START",
				"USA/LBN",
				"ASS'N TO",
				"Special",
				"DETAILING",
				"DRAWING",
				"DET'L",
				"R'LSD TO",
				
				"ASSIGNED",
				"ASSIGNED TO",
				"STATUS 2",
				"CHECKED BY",
				"R'LSD TO SHOP",
				"DATE R'LSD TO",
				"Fabrication",
				"Painted",
				"Packaging",
				"Shipping",
				"Shipping",
			});

			reqBomTracker.Add("BOM Tracker!A6:AM6", new string[] {
				"Specification",
				"Data",
				"",
				"NO.",
				"CODE",
				"REQD.",
				"Mark",
				"",
				"",
				"",
				"KGS",
				"(mm)",
				"WT. (KG)",

				"LBS",
				"(dec.in)",
				"LEN. (ft)",
				"WT. (LBS)",
				"COLOR",
				"AND PREP",
				"DESN'R",
				"DATE",
				"DETAILING",
				"DETAILER",
				"Notes",
				"STATUS",
				"FILE",
				"CMPL'T",
				"CHK'G",
				"",
				"",
				"",
				"",
				"",
				"FAB",
				"status",
				"Status",
				"Status",
				"Status",
				"Date"
			});

			// The next sheet row is always curRow + headerRow. curRow counts parts across all
			// pages, starting at 1, and headerRow grows by the rows that are not parts: page
			// titles, blanks and totals.
			int curRow = 1;
			int headerRow = 6; // Main BOM sheet header is on row 6

			// Called directly on sheets rather than queued, so the first six rows are frozen
			// before the batched writes are sent.
			sheets.FreezeRows("BOM Tracker", headerRow);

			foreach (BomPage page in summary.Pages)
			{
				// With curRow 1 and headerRow 6, the first page title goes on row 7.
				var rowIndex = curRow + headerRow;

				reqBomTracker.Add(string.Format("BOM Tracker!D{0}:D{1}", rowIndex, rowIndex), new string[] {
					page.Name
				});

				reqBomTracker.Format(string.Format("BOM Tracker!D{0}:AG{1}", rowIndex, rowIndex), SheetsColor.White, true);

				headerRow++;

				// Holds the first part row of this page; it is used as the start of the SUM
				// ranges, not as the totals row itself.
				var totalsRow = curRow + headerRow;
				BomPart p;

				for (int i = 0; i < page.Parts.Count; i++)
				{
					p = page.Parts[i];
					rowIndex = curRow + headerRow;

					var uc = new UnitConverter(summary.InputIsMetric, true);

					var kgWeight = uc.ConvertWeight(p.Weight);
					// A part with a length gets a weight-per-mm formula. Otherwise lengthMm is 1,
					// and the per-unit weight is written as a plain number instead.
					var isProfiled = !string.IsNullOrEmpty(p.Length);
					var lengthMm = isProfiled ? Convert.ToDouble(uc.ConvertDistance(p.Length)) : 1;
					var kgEachWeight = kgWeight / Convert.ToDouble(p.Quantity);
					var kgPerMm = kgEachWeight / lengthMm;

					// Column D gets curRow, a line number that keeps counting across pages, and
					// column F gets the quantity that the M and Q totals multiply by.
					reqBomTracker.Add(string.Format("BOM Tracker!A{0}:J{0}", rowIndex), new object[] {
						"",
						p.PunchValue(uc, mirrorWeb, summary),
						"",
						curRow,
						"",
						p.Quantity,
						p.Mark ?? string.Empty,
						p.ExportDescription,
						p.Part,
						"",
					});

					if (isProfiled)
					{
						// Writes K as length times weight per mm, so editing L in the sheet
						// updates the weight. For example, 12 kg each over 3000 mm gives
						// "=L8*0.004". The invariant culture keeps the decimal point a period
						// whatever the machine locale is.
						reqBomTracker.Formula(string.Format("BOM Tracker!K{0}:K{0}", rowIndex), new object[] {
							string.Format(System.Globalization.CultureInfo.InvariantCulture, "=L{0}*{1}", rowIndex, kgPerMm)
						});

						reqBomTracker.Add(string.Format("BOM Tracker!L{0}:L{0}", rowIndex), new object[] {
							lengthMm
						});
					}
					else
					{
						reqBomTracker.Add(string.Format("BOM Tracker!K{0}:L{0}", rowIndex), new object[] {
							kgEachWeight,
							string.Empty
						});
					}

					// M is total kg (F*K), N is lbs per unit (K*2.2), O is inches (L*0.03937) and
					// Q is total lbs (F*N). P formats O as feet and inches to the nearest 1/8. For
					// example, O = 100.5 shows 8'  4 1/2". A remainder rounding to 12 inches rolls
					// into the next foot: 143.95 shows 12'  0".
					reqBomTracker.Formula(string.Format("BOM Tracker!M{0}:Q{0}", rowIndex), new object[] {
						string.Format("=F{0}*K{0}", rowIndex),
						string.Format("=K{0}*2.2", rowIndex),
						string.Format("=L{0}*0.03937", rowIndex),
						string.Format("=IF(ROUND(MOD(O{0},12)*8)/8 = 12, ROUND(O{0}/12)&\"'  0\"\"\", INT(O{0}/12)&\"'  \"&IF(ROUND((O{0}-INT(O{0}/12)*12-INT(MOD(O{0},12)))*8,0)/8 = 1, ROUND(MOD(O{0},12)), INT(MOD(O{0},12))&IF(ROUND((O{0}-INT(O{0}/12)*12-INT(MOD(O{0},12)))*8,0)/8 <> 0, TEXT(ROUND((O{0}-INT(O{0}/12)*12-INT(MOD(O{0},12)))*8,0)/8,\" ##/##\"), \"\"))&\"\"\"\")", rowIndex),
						string.Format("=F{0}*N{0}", rowIndex),
					});

					reqBomTracker.Add(string.Format("BOM Tracker!R{0}:R{0}", rowIndex), new object[] {
						p.ColorValue(),
					});

					// Moving curRow on by one both numbers the next line and moves the write
					// position down one row.
					curRow++;
				}

				// Last part row of this page. For a page whose two parts sit on rows 8 and 9, this
				// is 7 + 3 - 1 = 9, and the totals go on row 10.
				var tableEndRow = headerRow + curRow - 1;
				rowIndex = curRow + headerRow;

				// Happens only for a page with no parts. For example, with a title on row 12,
				// totalsRow is 13 but tableEndRow is 12. Row 13 is left blank, and the sums,
				// SUM(M13:M13), go on row 14.
				if (totalsRow > tableEndRow)
				{
					tableEndRow = totalsRow;

					// Make empty row between table end and totals
					headerRow++;
					rowIndex = curRow + headerRow;
				}

				// Sums the total-kg and total-lbs columns over this page's part rows only, so each
				// page gets its own subtotal.
				reqBomTracker.Formula(string.Format("BOM Tracker!M{0}:M{0}", rowIndex), new object[] {
					string.Format("=SUM(M{0}:M{1})", totalsRow, tableEndRow)
				});
				reqBomTracker.Format(string.Format("BOM Tracker!M{0}:M{0}", rowIndex), null, true, null, null, "#,##0.00");

				reqBomTracker.Formula(string.Format("BOM Tracker!Q{0}:Q{0}", rowIndex), new object[] {
					string.Format("=SUM(Q{0}:Q{1})", totalsRow, tableEndRow)
				});
				reqBomTracker.Format(string.Format("BOM Tracker!Q{0}:Q{0}", rowIndex), null, true, null, null, "#,##0.00");

				// Counts the totals row. The second increment after the formats adds one blank row
				// before the next page title.
				headerRow++;
				// Applies number format patterns to this page's part rows only; P is a text
				// formula and is not formatted here.
				reqBomTracker.Format(string.Format("{0}!K{1}:K{2}", "BOM Tracker", totalsRow, tableEndRow), null, null, null, null, "#,##0.00");
				reqBomTracker.Format(string.Format("{0}!L{1}:L{2}", "BOM Tracker", totalsRow, tableEndRow), null, null, null, null, "0");
				reqBomTracker.Format(string.Format("{0}!M{1}:M{2}", "BOM Tracker", totalsRow, tableEndRow), null, null, null, null, "#,##0.00");
				reqBomTracker.Format(string.Format("{0}!N{1}:N{2}", "BOM Tracker", totalsRow, tableEndRow), null, null, null, null, "#,##0.00");

				reqBomTracker.Format(string.Format("{0}!O{1}:O{2}", "BOM Tracker", totalsRow, tableEndRow), null, null, null, null, "#,##0.000");
				reqBomTracker.Format(string.Format("{0}!Q{1}:Q{2}", "BOM Tracker", totalsRow, tableEndRow), null, null, null, null, "#,##0.00");
				headerRow++;
			}

			// Sends the header, the part rows, the formulas and the formats in one request.
			sheets.BatchUpdate(reqBomTracker);
		}
	}
}
