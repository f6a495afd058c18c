/*
 * Fills two tabs of a spreadsheet: a "Job Details" sheet built from a job record, and a "BOM
 * Tracker" sheet built from the pages and parts of a bill-of-materials summary. Each write method
 * gathers cell values, formulas and formats into its own batch request and sends it with one
 * BatchUpdate call at the end. WriteJobInfo places labels and job fields at fixed cell addresses.
 * WriteBom writes two header rows, then for each page a title row, one row per part with converted
 * weights, lengths and formulas, and a totals row. The tracker's header formulas read Job Details
 * cells E18 and E20, so they rely on WriteJobInfo's layout.
 */
using GalviVia.Bom;
using GalviVia.Library;
using SpreadsheetUtil;

namespace BraleRa.Wpf;

public class SheetsBomWriter
{
    /// <summary>
    /// Target spreadsheet; each write method ends with one BatchUpdate on it, and WriteBom also
    /// calls FreezeRows on it directly.
    /// </summary>
    private Sheets sheets { get; set; }
    /// <summary>
    /// Source of the pages, parts and InputIsMetric flag; only WriteBom reads it.
    /// </summary>
    private BomSummary summary { get; set; }

    public SheetsBomWriter(Sheets sheets, BomSummary summary)
    {
        this.sheets = sheets;
        this.summary = summary;
    }

    /// <summary>
    /// Lays out the whole Job Details tab at fixed addresses; the request object is built without
    /// the spreadsheet, so the only call on sheets is the BatchUpdate at the end. DeliveryAddress
    /// and MailingAddress are read without null checks, so both must be set.
    /// </summary>
    public void WriteJobInfo(Model.JobInfo jobInfo)
    {
        var requests = new SheeetsBatchUpdateRequest();

        // Headers
        requests.Add("Job Details!A1:B4", new List<object>[]
        {
            new List<object> { "SOLD JOB", jobInfo.SoldDate },
            new List<object> { "LOAD DATE", string.Empty },
            new List<object> { "DELIVERY PORT", string.Empty },
            new List<object> { "PORT ARRIVAL DATE", string.Empty },
        });

        requests.Format("Job Details!B2:B2", SheetsColor.Red, true);
        requests.Format("Job Details!B3:B3", SheetsColor.Blue, true);
        requests.Format("Job Details!B4:B4", SheetsColor.Green, true);
        requests.Format("Job Details!A1:F4", SheetsColor.Blue1, true);
        requests.Format("Job Details!D5:F20", SheetsColor.Blue1, true);
        requests.Format("Job Details!A5:C20", SheetsColor.Gray70, true);

        requests.Add("Job Details!D1:E3", new List<object>[]
        {
            new List<object> { "Sale Details", string.Empty },
            new List<object> { "Close Date", jobInfo.CloseDate },
            new List<object> { "Sold Revision", jobInfo.SoldRevision },
        });

        // Eight labels for the eight cells D5 to D12, one per row; the empty string leaves D10
        // blank between the detailing and checking entries.
        requests.Add("Job Details!D5:D12", new object[]
        {
            "Designer:",
            "Complete design by:",
            "Detailing Start:",
            "Detailer:",
            "Detailing Deadline:",
            "",
            "Checker:",
            "Checking Deadline:",
        });

        // Highlights E5:E12, the value cells beside the labels written above.
        requests.Format("Job Details!E5:E12", SheetsColor.Yellow1, true);

        var deliveryLine1 = jobInfo.DeliveryAddress.AddressLine1;
        var deliveryLine2 = jobInfo.DeliveryAddress.AddressLine2;
        var deliveryLine3 = jobInfo.DeliveryAddress.AddressLine3;

        if (string.IsNullOrEmpty(jobInfo.DeliveryAddress.AddressLine2))
        {
            deliveryLine2 = deliveryLine3;
            deliveryLine3 = string.Empty;
        }

        requests.Add("Job Details!A6:B9", new List<object>[]
        {
            new List<object> { "Delivery Address", string.Empty },
            new List<object> { deliveryLine1, string.Empty },
            new List<object> { deliveryLine2, string.Empty },
            new List<object> { deliveryLine3, string.Empty },
        });

        requests.Format("Job Details!A6:B9", SheetsColor.Teal1, true);

        var mailingLine1 = jobInfo.MailingAddress.AddressLine1;
        var mailingLine2 = jobInfo.MailingAddress.AddressLine2;
        var mailingLine3 = jobInfo.MailingAddress.AddressLine3;

        // Same gap-closing rule as the delivery address, applied to the mailing address rows A11
        // to A13.
        if (string.IsNullOrEmpty(jobInfo.MailingAddress.AddressLine2))
        {
            mailingLine2 = mailingLine3;
            mailingLine3 = string.Empty;
        }

        requests.Add("Job Details!A10:B13", new List<object>[]
        {
            new List<object> { "Mailing Address", string.Empty },
            new List<object> { mailingLine1, string.Empty },
            new List<object> { mailingLine2, string.Empty },
            new List<object> { mailingLine3, string.Empty },
        });

        requests.Format("Job Details!A10:B13", SheetsColor.Teal2, true);

        requests.Add("Job Details!A14:B16", new List<object>[]
        {
            new List<object> { "Jobsite Telephone", jobInfo.DeliveryTelephone },
            new List<object> { "Jobsite Cell", jobInfo.DeliveryCell },
            new List<object> { "Other", string.Empty },
        });
        requests.Add("Job Details!A18:B19", new List<object>[]
        {
            new List<object> { "Building Size", string.Empty },
            new List<object> { "Approximate Weight", string.Empty },
        });
        requests.Add("Job Details!C14:D14", new object[]
        {
            "Release to Shop By:",
            "",
        });

        requests.Format("Job Details!C14:C14", SheetsColor.Mauve1, true);
        requests.Format("Job Details!D14:E14", SheetsColor.Red, true);

        // E18 and E20 here are read by the formulas WriteBom writes to BOM Tracker D3 and H3;
        // moving this block changes what those formulas show.
        requests.Add("Job Details!D17:E20", new List<object>[]
        {
            new List<object> { "ENGINEERING", string.Empty },
            new List<object> { "Stamped Building", jobInfo.EngStampedBuilding },
            new List<object> { "Stamped Calcs", jobInfo.EngStampedCalcs },
            new List<object> { "Stamped Foundation", jobInfo.EngStampedFoundation },
        });

        // Building Locations Of Job Files
        requests.Add("Job Details!A22:A22", new object[] { "Export Location of Job Files" });
        requests.Format("Job Details!A22:A22", bold: true);
        requests.Format("Job Details!A23:F23", SheetsColor.Gray30);

        // Building Data / Colors / Panel Profiles
        requests.Add("Job Details!A26:A26", new object[] { "Building Data / Colors / Panel Profiles" });

        requests.Format("Job Details!A26:F26", SheetsColor.Black, true);

        // Rows with fewer than six entries leave their trailing cells in A27:F35 unlisted.
        requests.Add("Job Details!A27:F35", new List<object>[]
        {
            new List<object>
            {
                "Building Colors from Color Sheet",
                "",
                "Panel Profile",
                "Insulation",
                "",
                "Screw Length",
            },
            new List<object>
            {
                "Wall Color",
                jobInfo.WallColorSheet,
                "",
                "Wall Insulation",
                jobInfo.WallInsulation,
                "",
            },
            new List<object>
            {
                "Roof Color",
                jobInfo.RoofColorSheet,
                "",
                "Roof Insulation",
                jobInfo.RoofInsulation,
                "",
            },
            new List<object>
            {
                "Wall Trim Color",
                jobInfo.WallTrimColorSheet,
                "",
                "Gutters",
                jobInfo.Gutters,
            },
            new List<object>
            {
                "Roof Trim Color",
                jobInfo.RoofTrimColorSheet,
                "",
                "Base Trim",
                jobInfo.BaseTrim,
            },
            new List<object>
            {
                "Downspouts Color",
                jobInfo.DownspoutsColorSheet,
                "",
                "Notch (Drawings)",
                jobInfo.Notch,
            },
            new List<object>
            {
                "Primary Frames Color",
                jobInfo.PrimaryFramesColorSheet,
                "",
                "Wainscoat",
                jobInfo.Wainscoat,
            },
            new List<object>
            {
                "Secondary Frames Color",
                jobInfo.SecondaryFramesColorSheet,
            },
            new List<object>
            {
                "Additional Color Notes",
                jobInfo.AdditionalColors,
            },
        });

        // Building Code Data
        requests.Add("Job Details!A37:A37", new object[] { "Building Code Data" });

        requests.Format("Job Details!A37:F37", SheetsColor.Black, true);

        // Column B takes the job's value and column C its LVF counterpart on the same row; the
        // last two rows carry only a label and one value.
        requests.Add("Job Details!A38:C48", new List<object>[]
        {
            new List<object>
            {
                "DORVERIO Load Verification Form",
            },
            new List<object>
            {
                "Building Code",
                jobInfo.BuildingCode,
                jobInfo.LVFBuildingCode,
            },
            new List<object>
            {
                "Wind MPH",
                jobInfo.WindSpeed,
                jobInfo.LVFWind,
            },
            new List<object>
            {
                "Wind Exposure",
                jobInfo.WindExposure,
                jobInfo.LVFWindExposure,
            },
            new List<object>
            {
                "Roof Collateral Load",
                jobInfo.RoofCollateralLoad,
                jobInfo.LVFRoofCollateralLoad,
            },
            new List<object>
            {
                "Roof Live Load",
                jobInfo.RoofLiveLoad,
                jobInfo.LVFRoofLiveLoad,
            },
            new List<object>
            {
                "Roof Dead Load",
                jobInfo.RoofDeadLoad,
                jobInfo.LVFRoofDeadLoad,
            },
            new List<object>
            {
                "Ground Snow",
                jobInfo.GroundSnow,
                jobInfo.LVFGroundSnow,
            },
            new List<object>
            {
                "Seismic Zone",
                jobInfo.SeismicZone,
                jobInfo.LVFSeismicZone,
            },
            new List<object>
            {
                "Seismic Coefficient",
                jobInfo.SeismicCoefficient,
            },
            new List<object>
            {
                "Additional Loads",
                jobInfo.LVFAdditionalLoads,
            },
        });

        // Shipping
        requests.Add("Job Details!A50:A50", new object[] { "SHIPPING" });
        requests.Format("Job Details!A50:F50", SheetsColor.Black, true);

        requests.Add("Job Details!A51:A54", new object[]
        {
            "Shipping Plant",
            "Number of Trucks",
            "Shipping Cost",
            "Distance",
        });

        // Accessories
        requests.Add("Job Details!A56:A56", new object[] { "ACCESSORIES" });
        requests.Format("Job Details!A56:F56", SheetsColor.Black, true);

        requests.Add("Job Details!A57:B57", new object[]
        {
            "Quantity",
            "Description",
        });

        // A null and an empty accessory list both produce a single "None" row at A58.
        if (jobInfo.Accessories == null || jobInfo.Accessories.Length == 0)
        {
            requests.Add("Job Details!A58:A58", new object[] { "None" });
        }
        else
        {
            // Starts at the header row 57 and increments before each write, so the first accessory
            // lands on row 58. For example, three accessories fill A58:B60 in array order.
            var lineNumber = 57;
            foreach (var accessory in jobInfo.Accessories)
            {
                lineNumber++;
                requests.Add($"Job Details!A{lineNumber}:B{lineNumber}", new object[]
                {
                    accessory.Quantity,
                    accessory.Name,
                });
            }
        }

        // Sends every value and format collected above in one batch.
        sheets.BatchUpdate(requests);
    }

    /// <summary>
    /// Builds the BOM Tracker tab. Running row counters turn the summary's pages and parts into
    /// sheet rows, and a totals row follows each page. mirrorWeb is only passed to PunchValue.
    /// </summary>
    public void WriteBom(Model.JobInfo jobInfo, bool mirrorWeb)
    {
        SheeetsBatchUpdateRequest requests = new SheeetsBatchUpdateRequest();

        // HEADERS
        requests.Add("BOM Tracker!D1:D1", new object[] { $"Customer: {jobInfo.CustomerName}" });

        requests.Add("BOM Tracker!I1:I1", new object[] { $"Job Number: {jobInfo.JobNumber}" });

        requests.Add("BOM Tracker!L1:L1", new object[] { $"BB Session: " });

        // Written with Formula rather than Add so the sheet evaluates it; it joins the label with
        // the Stamped Building value in Job Details E18.
        requests.Formula("BOM Tracker!D3:D3", new object[] { "=\"Engineered Plans: \" & 'Job Details'!E18" });

        requests.Formula("BOM Tracker!H3:H3", new object[] { "=\"Foundation Plans: \" & 'Job Details'!E20" });

        requests.Add("BOM Tracker!C4:C4", new object[] { "PRELIMINARY CHECK" });

        // Rows 5 and 6 together form the column titles, paired by column. For example K is
        // "UNIT"/"KGS", L "SHIPPING"/"(mm)" and M "TOTAL"/"WT. (KG)". The part rows below fill A
        // to R in the same order.
        requests.Add("BOM Tracker!A5:AM5", new object[]
        {
            "Hole", "Punch", "",
            "LINE", "MFG", "NO.", "Part", "DESCRIPTION", "PART", "DRAWING", "UNIT", "SHIPPING", "TOTAL", "UNIT", "SHIPPING", "SHIPPING", "TOTAL",
            "PAINT", "JOB DES'N", "JOB", "START", "USA/LBN", "ASS'N TO", "Special", "DETAILING", "DRAWING", "DET'L", "R'LSD TO", "ASSIGNED", "ASSIGNED TO",
            "STATUS 2", "CHECKED BY", "R'LSD TO SHOP", "DATE R'LSD TO",
            "Fabrication", "Painted", "Packaging", "Shipping", "Shipping",
        });

        requests.Add("BOM Tracker!A6:AM6", new object[]
        {
            "Specification", "Data","",
            "NO.","CODE","REQD.", "Mark", "", "", "", "KGS", "(mm)", "WT. (KG)", "LBS", "(dec.in)", "LEN. (ft)", "WT. (LBS)",
            "COLOR","AND PREP", "DESN'R", "DATE", "DETAILING", "DETAILER", "Notes", "STATUS", "FILE", "CMPL'T", "CHK'G", "", "", "", "", "", "FAB",
            "status",
            "Status",
            "Status",
            "Status",
            "Date",
        });

        // Prepend headers (rows 1-6) before BOM parts
        var prependedTrackerHeaderRows = 6;
        // Counts parts across all pages from 1 and is also written as the line number in column D.
        // prependedTrackerHeaderRows grows by each non-part row (page titles, totals, gaps), so
        // the sum of the two is always the sheet row to write next.
        var runningBomRow = 1;

        // Uses the value 6 before the loop starts changing the variable, so exactly the two header
        // rows and the rows above them stay frozen.
        sheets.FreezeRows("BOM Tracker", prependedTrackerHeaderRows);

        foreach (var bomPage in summary.Pages)
        {
            // Page title row. For the first page this is 1 + 6 = 7.
            var tableBomRow = runningBomRow + prependedTrackerHeaderRows;
            var currentRow = tableBomRow.ToString();

            requests.Add($"BOM Tracker!D{currentRow}:D{currentRow}", new object[] { bomPage.Name });
            requests.Format($"BOM Tracker!D{currentRow}:AG{currentRow}", SheetsColor.Blue1, true);
            prependedTrackerHeaderRows += 1;

            // After the title row is counted, this becomes the first part row, for example 8 for
            // the first page. The totals and formats later start from here.
            tableBomRow = runningBomRow + prependedTrackerHeaderRows;

            foreach (var bomPart in bomPage.Parts)
            {
                var partRow = runningBomRow + prependedTrackerHeaderRows;
                currentRow = partRow.ToString();

                // Built anew for each part with the same arguments; the weight and distance below
                // pass through it.
                var unitConvert = new UnitConverter(summary.InputIsMetric, true);
                var unitWeight = unitConvert.ConvertWeight(bomPart.Weight);

                var writeRow = partRow.ToString();
                // A non-empty Length marks a part sold by length; other parts use a length of 1,
                // so the division below leaves their unit weight unchanged.
                var isLengthSheet = !string.IsNullOrEmpty(bomPart.Length);
                var length = isLengthSheet
                    ? Convert.ToDouble(unitConvert.ConvertDistance(bomPart.Length))
                    : 1;

                // Total weight divided by quantity gives the weight of one piece, so Quantity must
                // be nonzero for a meaningful result. For example 120 over 4 pieces gives 30, and
                // with a length of 6000 the per-length factor is 30 / 6000 = 0.005.
                var unitMultiplier = unitWeight / Convert.ToDouble(bomPart.Quantity);
                var unitWeightAdjusted = unitMultiplier / length;

                requests.Add($"BOM Tracker!A{writeRow}:J{writeRow}", new object[]
                {
                    "",
                    bomPart.PunchValue(unitConvert, mirrorWeb, summary),
                    "",
                    runningBomRow,
                    "",
                    bomPart.Quantity,
                    bomPart.Mark == null ? string.Empty : bomPart.Mark,
                    bomPart.ExportDescription,
                    bomPart.Part,
                    "",
                });

                if (isLengthSheet)
                {
                    // K becomes L times the per-length factor, so editing the length in L
                    // recalculates the unit weight: 6000 * 0.005 gives 30 again. InvariantCulture
                    // keeps the decimal point a "." so the formula parses on machines whose
                    // culture writes "0,005".
                    requests.Formula($"BOM Tracker!K{writeRow}:K{writeRow}", new object[] { $"=L{writeRow}*{unitWeightAdjusted.ToString(System.Globalization.CultureInfo.InvariantCulture)}" });
                    requests.Add($"BOM Tracker!L{writeRow}:L{writeRow}", new object[] { length });
                }
                else
                {
                    // Parts without a length get the fixed per-piece weight in K and a blank L.
                    requests.Add($"BOM Tracker!K{writeRow}:L{writeRow}", new object[] { unitMultiplier, string.Empty });
                }

                // M is quantity times unit kg; N is unit kg times 2.2; O is L times 0.03937; Q is
                // quantity times N. P turns O into feet and inches rounded to the nearest eighth.
                // For example O = 100.5 gives 8 feet, 4 inches and 0.5 left over, shown as 8'  4
                // 1/2". A remainder that rounds up to 12 inches becomes whole feet with 0". A
                // fraction that rounds to a full inch rounds the inch count instead.
                requests.Formula($"BOM Tracker!M{writeRow}:Q{writeRow}", new object[]
                {
                    $"=F{writeRow}*K{writeRow}",
                    $"=K{writeRow}*2.2",
                    $"=L{writeRow}*0.03937",
                    $"=IF(ROUND(MOD(O{writeRow},12)*8)/8 = 12, ROUND(O{writeRow}/12)&\"'  0\"\"\", INT(O{writeRow}/12)&\"'  \"&IF(ROUND((O{writeRow}-INT(O{writeRow}/12)*12-INT(MOD(O{writeRow},12)))*8,0)/8 = 1, ROUND(MOD(O{writeRow},12)), INT(MOD(O{writeRow},12))&IF(ROUND((O{writeRow}-INT(O{writeRow}/12)*12-INT(MOD(O{writeRow},12)))*8,0)/8 <> 0, TEXT(ROUND((O{writeRow}-INT(O{writeRow}/12)*12-INT(MOD(O{writeRow},12)))*8,0)/8,\" ##/##\"), \"\"))&\"\"\"\")",
                    $"=F{writeRow}*N{writeRow}",
                });

                // Column R takes the part's paint colour under the "PAINT COLOR" header.
                requests.Add($"BOM Tracker!R{writeRow}:R{writeRow}", new object[] { bomPart.ColorValue() });

                // Advances the shared counter, which moves the next part row and the next line
                // number together.
                runningBomRow += 1;
            }

            // Last part row and the row just below it. For the first page with two parts:
            // runningBomRow is 3 and the offset is 7, giving a last row of 9 and a totals row of
            // 10.
            var prependedTrackerHeaderRowsLast = prependedTrackerHeaderRows + runningBomRow - 1;
            var prependedTrackerHeaderRowsCurrent = runningBomRow + prependedTrackerHeaderRows;

            currentRow = prependedTrackerHeaderRowsCurrent.ToString();

            // A page with no parts leaves the first part row past the last one. The sum range is
            // then reduced to the single blank row at tableBomRow, and the totals move down one
            // row below it.
            if (tableBomRow > prependedTrackerHeaderRowsLast)
            {
                prependedTrackerHeaderRowsLast = tableBomRow;
                prependedTrackerHeaderRows += 1;

                prependedTrackerHeaderRowsCurrent = runningBomRow + prependedTrackerHeaderRows;
                currentRow = prependedTrackerHeaderRowsCurrent.ToString();
            }

            // Page total of the kilogram weights, written on the row after the page's parts.
            requests.Formula($"BOM Tracker!M{currentRow}:M{currentRow}", new object[] { $"=SUM(M{tableBomRow}:M{prependedTrackerHeaderRowsLast})" });

            requests.Format($"BOM Tracker!M{currentRow}:M{currentRow}", bold: true, numberFormat: "#,##0.00");

            // Page total of the pound weights, on the same row as the kilogram total.
            requests.Formula($"BOM Tracker!Q{currentRow}:Q{currentRow}", new object[] { $"=SUM(Q{tableBomRow}:Q{prependedTrackerHeaderRowsLast})" });

            requests.Format($"BOM Tracker!Q{currentRow}:Q{currentRow}", bold: true, numberFormat: "#,##0.00");

            // Counts the totals row so that later rows shift past it.
            prependedTrackerHeaderRows += 1;

            // Number formats cover only this page's part rows, from the first part row to the
            // last.
            requests.Format($"BOM Tracker!K{tableBomRow}:K{prependedTrackerHeaderRowsLast}", numberFormat: "#,##0.00");
            requests.Format($"BOM Tracker!L{tableBomRow}:L{prependedTrackerHeaderRowsLast}", numberFormat: "0");
            requests.Format($"BOM Tracker!M{tableBomRow}:M{prependedTrackerHeaderRowsLast}", numberFormat: "#,##0.00");
            requests.Format($"BOM Tracker!N{tableBomRow}:N{prependedTrackerHeaderRowsLast}", numberFormat: "#,##0.00");
            requests.Format($"BOM Tracker!O{tableBomRow}:O{prependedTrackerHeaderRowsLast}", numberFormat: "#,##0.000");
            requests.Format($"BOM Tracker!Q{tableBomRow}:Q{prependedTrackerHeaderRowsLast}", numberFormat: "#,##0.00");
            // Counts a blank gap row. After a two-part first page the offset is 9, so the next
            // page title lands on row 3 + 9 = 12 and row 11 stays empty.
            prependedTrackerHeaderRows += 1;
        }

        // Sends all header, part, total and format requests in one batch.
        sheets.BatchUpdate(requests);
    }
}
