/*
 * Writes a job's details and its bill of materials into the "Job Details" and "BOM Tracker" tabs
 * of a spreadsheet through ISheetsService. Each public method builds one SheeetsBatchUpdateRequest
 * of values, formulas and formats, and sends it with a single BatchUpdate call at its end, so
 * nothing queued reaches the sheet before that call. WriteJobInfo lays out fixed cells from a
 * JobInfo. WriteBom lists the shipper's pieces grouped by category, with punch positions taken
 * from the punch source. The BOM header formulas read cells E18 and E20 of "Job Details", so they
 * depend on the layout WriteJobInfo writes.
 */
using BraleRa.Wpf.Model;
using CaltaNia.Services.Assemblies;
using CaltaNia.Library;
using CaltaNia.Models.Bom;
using CaltaNia.Models.Ship;
using SpreadsheetUtil;

namespace BraleRa.Wpf.Services.SheetsWriters;

public class SheetsBomWriter
{
    private readonly ISheetsService sheets;
    /// <summary>
    /// Supplies the pieces that WriteBom filters by ShipperCategory.
    /// </summary>
    private readonly Shipper shipper;
    /// <summary>
    /// Returns web punch positions for a piece mark; WriteBom uses it for pieces on BOM pages 2 and
    /// 3.
    /// </summary>
    private readonly IBomGeneratePunches punches;

    public SheetsBomWriter(ISheetsService sheets, Shipper shipper, IBomGeneratePunches punches)
    {
        this.sheets = sheets;
        this.shipper = shipper;
        this.punches = punches;
    }

    /// <summary>
    /// Queues every cell of the "Job Details" tab, then sends them in one update. Empty strings
    /// leave label rows with blank value cells.
    /// </summary>
    public void WriteJobInfo(JobInfo jobInfo)
    {
        var batchRequest = new SheeetsBatchUpdateRequest();

        batchRequest.Add("Job Details!A1:B4", new List<object>[]
        {
            new() { "SOLD JOB", jobInfo.SoldDate},
            new() { "LOAD DATE", ""},
            new() { "DELIVERY PORT", ""},
            new() { "PORT ARRIVAL DATE", ""}
        });
        
        batchRequest.Format("Job Details!B2:B2", SheetsColor.GreenShamrock, bold: true);
        batchRequest.Format("Job Details!B3:B3", SheetsColor.Cardnial, bold: true);
        batchRequest.Format("Job Details!B4:B4", SheetsColor.Orange, bold: true);
        batchRequest.Format("Job Details!A1:F4", SheetsColor.White, bold: true);
        
        batchRequest.Format("Job Details!D5:F20", SheetsColor.White, bold: true);
        batchRequest.Format("Job Details!A5:C20", SheetsColor.ShamrockDarkGreen, bold: true);
        
        batchRequest.Add("Job Details!D1:E3", new List<object>[]
        {
            new() { "Sale Details", "" },
            new() { "Close Date", jobInfo.CloseDate },
            new() { "Sold Revision", jobInfo.SoldRevision }
        });
        batchRequest.Add("Job Details!D5:D12", "Designer:", "Complete design by:", "Detailing Start:", "Detailer:",
            "Detailing Deadline:", "", "Checker:", "Checking Deadline:");
        batchRequest.Format("Job Details!E5:E12", SheetsColor.OrangeDark, bold: true);
        
        var deliveryLine1 = jobInfo.DeliveryAddress.AddressLine1;
        var deliveryLine2 = jobInfo.DeliveryAddress.AddressLine2;
        var deliveryLine3 = jobInfo.DeliveryAddress.AddressLine3;
        if (string.IsNullOrEmpty(jobInfo.DeliveryAddress.AddressLine2))
        {
            deliveryLine2 = deliveryLine3;
            deliveryLine3 = string.Empty;
        }
        batchRequest.Add("Job Details!A6:B9", new List<object>[]
        {
            new() { "Delivery Address", "" },
            new() { deliveryLine1, "" },
            new() { deliveryLine2, "" },
            new() { deliveryLine3, "" },
        });
        batchRequest.Format("Job Details!A6:B9", SheetsColor.BlueMarinner, bold: true );

        var mailingLine1 = jobInfo.MailingAddress.AddressLine1;
        var mailingLine2 = jobInfo.MailingAddress.AddressLine2;
        var mailingLine3 = jobInfo.MailingAddress.AddressLine3;
        // Applies the same gap-closing rule to the mailing address in rows 11 to 13.
        if (string.IsNullOrEmpty(jobInfo.MailingAddress.AddressLine2))
        {
            mailingLine2 = mailingLine3;
            mailingLine3 = string.Empty;
        }
        batchRequest.Add("Job Details!A10:B13", new List<object>[]
        {
            new() { "Mailing Address", "" },
            new() { mailingLine1, "" },
            new() { mailingLine2, "" },
            new() { mailingLine3, "" },
        });
        batchRequest.Format("Job Details!A10:B13", SheetsColor.Blue, bold: true );
        
        batchRequest.Add("Job Details!A14:B16", new List<object>[]
        {
            new() { "Jobsite Telephone", jobInfo.DeliveryTelephone },
            new() { "Jobsite Cell", jobInfo.DeliveryCell },
            new() { "Other", "" },
        });
        
        batchRequest.Add("Job Details!A18:B19", new List<object>[]
        {
            new() { "Building Size", "" },
            new() { "Approximate Weight", "" },
        });

        batchRequest.Add("Job Details!C14:D14", "Release to Shop By:", "");
        batchRequest.Format("Job Details!C14:C14", SheetsColor.Red, bold: true );
        batchRequest.Format("Job Details!D14:E14", SheetsColor.GreenShamrock, bold: true);
        // Column E of rows 18 and 20 holds the stamped building and stamped foundation values.
        // WriteBom's formulas in D3 and H3 read exactly those cells, so moving this block changes
        // the BOM header.
        batchRequest.Add("Job Details!D17:E20", new List<object>[]
        {
            new() { "ENGINEERING", "" },
            new() { "Stamped Building", jobInfo.EngStampedBuilding },
            new() { "Stamped Calcs", jobInfo.EngStampedCalcs },
            new() { "Stamped Foundation", jobInfo.EngStampedFoundation }
        });
        
        batchRequest.Add("Job Details!A22:A22", "Export Location of Job Files");
        batchRequest.Format("Job Details!A22:A22", null, bold: true);
        
        batchRequest.Format("Job Details!A23:F23", SheetsColor.GreyPale);
        batchRequest.Add("Job Details!A26:A26", "Building Data / Colors / Panel Profiles");
        batchRequest.Format("Job Details!A26:F26", SheetsColor.Black, bold: true);
        batchRequest.Add("Job Details!A27:F35", new List<object>[]
        {
            new() { "Building Colors from Color Sheet","", "Panel Profile","Insulation", "","Screw Length"},
            new() { "Wall Color", jobInfo.WallColorSheet ,"", "Wall Insulation", jobInfo.WallInsulation, ""},
            new() { "Roof Color", jobInfo.RoofColorSheet ,"", "Roof Insulation", jobInfo.RoofInsulation, ""},
            new() { "Wall Trim Color", jobInfo.WallTrimColorSheet ,"", "Gutters", jobInfo.Gutters},
            new() { "Roof Trim Color", jobInfo.RoofTrimColorSheet ,"", "Base Trim", jobInfo.BaseTrim},
            new() { "Downspouts Color", jobInfo.DownspoutsColorSheet ,"", "Notch (Drawings)", jobInfo.Notch},
            new() { "Primary Frames Color", jobInfo.PrimaryFramesColorSheet ,"", "Wainscoat", jobInfo.Wainscoat},
            new() { "Secondary Frames Color", jobInfo.SecondaryFramesColorSheet},
            new() { "Additional Color Notes", jobInfo.AdditionalColors}
        });
        
        batchRequest.Add("Job Details!A37:A37", "Building Code Data");
        batchRequest.Format("Job Details!A37:F37", SheetsColor.Black, bold: true);
        batchRequest.Add("Job Details!A38:C48", new List<object>[]
        {
            new() { "DORVERIO Load Verification Form" },
            new() { "Building Code", jobInfo.BuildingCode, jobInfo.LVFBuildingCode},
            new() { "Wind MPH", jobInfo.WindSpeed , jobInfo.LVFWind},
            new() { "Wind Exposure", jobInfo.WindExposure , jobInfo.LVFWindExposure},
            new() { "Roof Collateral Load", jobInfo.RoofCollateralLoad , jobInfo.LVFRoofCollateralLoad},
            new() { "Roof Live Load", jobInfo.RoofLiveLoad, jobInfo.LVFRoofLiveLoad},
            new() { "Roof Dead Load", jobInfo.RoofDeadLoad, jobInfo.LVFRoofDeadLoad},
            new() { "Ground Snow", jobInfo.GroundSnow, jobInfo.LVFGroundSnow},
            new() { "Seismic Zone", jobInfo.SeismicZone, jobInfo.LVFSeismicZone},
            new() { "Seismic Coefficient", jobInfo.SeismicCoefficient},
            new() { "Additional Loads", jobInfo.LVFAdditionalLoads }
        });
        
        batchRequest.Add("Job Details!A50:A50", "SHIPPING");
        batchRequest.Format("Job Details!A50:F50", SheetsColor.Black, bold: true);
        batchRequest.Add("Job Details!A51:A54", "Shipping Plant", "Number of Trucks", "Shipping Cost", "Distance");
        
        batchRequest.Add("Job Details!A56:A56", "ACCESSORIES");
        batchRequest.Format("Job Details!A56:F56", SheetsColor.Black, bold: true);
        batchRequest.Add("Job Details!A57:B57", "Quantity", "Description");
        // A null or empty accessory list writes a single "None" under the Quantity/Description
        // header at row 57.
        if (jobInfo.Accessories == null || jobInfo.Accessories.Length == 0)
        {
            batchRequest.Add("Job Details!A58:A58", "None");
        } else
        {
            // Starts at the header row and increments before each write. The first accessory lands
            // on row 58 and the third on row 60. Nothing limits the count, so a long list simply
            // continues down the sheet.
            var rowIndex = 57;
            foreach(var accessory in jobInfo.Accessories)
            {
                rowIndex++;
                batchRequest.Add($"Job Details!A{rowIndex}:B{rowIndex}", accessory.Quantity, accessory.Name);
            }
        }
        
        sheets.BatchUpdate(batchRequest);
    }

    /// <summary>
    /// Fills "BOM Tracker" with two header rows, then one block per shipper category: a heading
    /// row, one row per piece, a totals row and a blank spacer row. Weights are written in
    /// kilograms and millimetres, and spreadsheet formulas derive the pound, inch and feet-inch
    /// columns.
    /// </summary>
    public void WriteBom(JobInfo jobInfo, bool mirrorWeb, bool inputIsMetric)
    {
        var batchRequest = new SheeetsBatchUpdateRequest();

        batchRequest.Add("BOM Tracker!D1:D1", new[] {"Customer: " + jobInfo.CustomerName});
        batchRequest.Add("BOM Tracker!I1:I1", new[] {"Job Number: " + jobInfo.JobNumber});
        batchRequest.Add("BOM Tracker!L1:L1", new[] {"BB Session: "});
        
        batchRequest.Formula("BOM Tracker!D3:D3", "=\"Engineered Plans: \" & 'Job Details'!E18");
        batchRequest.Formula("BOM Tracker!H3:H3", "=\"Foundation Plans: \" & 'Job Details'!E20");
        batchRequest.Add("BOM Tracker!C4:C4", new[] {"PRELIMINARY CHECK"});
        batchRequest.Add("BOM Tracker!A5:AM5",
            new[]
            {
                "Hole", "Punch", "", "LINE", "MFG", "NO.", "Part", "DESCRIPTION", "PART", "DRAWING", "UNIT", "SHIPPING",
                "TOTAL", "UNIT", "SHIPPING", "SHIPPING", "TOTAL", "PAINT", "JOB DES'N", "JOB", "START", "USA/LBN",
                "ASS'N TO", "Special", "DETAILING", "DRAWING", "DET'L", "R'LSD TO", "ASSIGNED", "ASSIGNED TO",
                "STATUS 2", "CHECKED BY", "R'LSD TO SHOP", "DATE R'LSD TO", "Fabrication", "Painted", "Packaging",
                "Shipping", "Shipping"
            });
        batchRequest.Add("BOM Tracker!A6:AM6",
            new[]
            {
                "Specification", "Data", "", "NO.", "CODE", "REQD.", "Mark", "", "", "", "KGS", "(mm)", "WT. (KG)",
                "LBS", "(dec.in)", "LEN. (ft)", "WT. (LBS)", "COLOR", "AND PREP", "DESN'R", "DATE", "DETAILING",
                "DETAILER", "Notes", "STATUS", "FILE", "CMPL'T", "CHK'G", "", "", "", "", "", "FAB", "status", "Status",
                "Status", "Status", "Date"
            });

        // i is the running line number written into column D across all categories. rowIndex
        // counts the non-piece rows above the current position (headers, headings, totals,
        // spacers). A piece row is therefore i + rowIndex.
        var i = 1;
        var rowIndex = 6;
        // FreezeRows is called on the service directly, not queued, so rows 1 to 6 are frozen
        // before any batched content exists.
        sheets.FreezeRows("BOM Tracker", rowIndex);
        // Skip(1) drops the first value in Enum.GetValues order, which is ascending underlying
        // value. Every remaining category gets a heading and a totals row, even when it has no
        // pieces.
        foreach (ShipperCategory category in
                 Enum.GetValues(typeof(ShipperCategory)).Cast<ShipperCategory>().Skip(1))
        {
            var pieces = shipper.Pieces.Where(x => x.ShipperCategory == category);

            var row = $"{i + rowIndex}";
            batchRequest.Add($"BOM Tracker!D{row}:D{row}", new[] { category.ToString() });
            
            batchRequest.Format($"BOM Tracker!D{row}:AG{row}", SheetsColor.White, bold: true);
            
            rowIndex++;
            // On the first pass the heading is row 7, rowIndex becomes 7, and pieces start at 1 +
            // 7 = 8.
            var pieceStart = i + rowIndex;
            
            foreach (var piece in pieces)
            {
                row = $"{i + rowIndex}";
                // Weights, lengths and punch positions all go through the converter. inputIsMetric
                // tells it which units the parsed values are in; the BOM is written in metric.
                var converter = new UnitConverter(inputIsMetric, true);
                var weight = converter.ConvertWeight(piece.Weight);
                // A zero length becomes 1 only to keep the division below finite. For such pieces
                // shippingUnit is unused, and column K receives the raw weight instead.
                var length = piece.Length == 0d ? 1 : Convert.ToDouble(converter.ConvertDistance(piece.Length.ToString()));
                
                // This is weight per unit length. For 50 kg over 2500 mm it is 0.02, and column K
                // later becomes =L{row}*0.02, which gives back 50.
                double? shippingUnit = weight / length;
                var punchSpecification = string.Empty;
                // For page-2 pieces with a mark, each punch is formatted to three decimals,
                // converted, and then all are joined with single spaces into column B.
                if (piece.PageBom == 2 && !string.IsNullOrEmpty(piece.Mark))
                {
                    var physicalPunches = new List<string>();
                    foreach (var punch in punches.Web(piece.Mark))
                    {
                        physicalPunches.Add(converter.ConvertDistance(punch.ToString("0.000")));
                    }

                    punchSpecification = string.Join(" ", physicalPunches.ToArray());
                }
                // Page-3 pieces follow the same path, except that mirrorWeb first replaces the
                // punch list with PunchValues' combined punches.
                if (piece.PageBom == 3 && !string.IsNullOrEmpty(piece.Mark))
                {
                    var punchValues = punches.Web(piece.Mark);
                    if (mirrorWeb)
                    {
                        var punchValuesMirrored = new PunchValues();
                        var punchText = punchValues.Select(x => x.ToString("0.000"));
                        // Mirroring gets the unconverted length and the input-unit flag, so it
                        // works in input units. Conversion happens only afterwards, in the loop
                        // below.
                        punchValuesMirrored.Set(punchText, piece.Length.ToString(), inputIsMetric);
                        punchValues = punchValuesMirrored.GetCombinedPunches().ToList();
                    }

                    var physicalPunches = new List<string>();
                    foreach (var punch in punchValues)
                    {
                        physicalPunches.Add(converter.ConvertDistance(punch.ToString("0.000")));
                    }

                    punchSpecification = string.Join(" ", physicalPunches.ToArray());
                }
                
                // Columns A to J hold blank, punch text, blank, line number, blank, quantity, mark
                // (blank when null), description, part and blank. Column F's quantity drives the
                // totals.
                batchRequest.Add($"BOM Tracker!A{row}:J{row}", new object[] { "", punchSpecification, "", i, "", piece.Quantity, piece.Mark == null ? string.Empty : piece.Mark, piece.ExportDescription, piece.Part, "" });
                if (piece.Length != 0d)
                {
                    // Invariant culture keeps the decimal point a '.' inside the formula text,
                    // whatever the machine's locale.
                    batchRequest.Formula($"BOM Tracker!K{row}:K{row}", $"=L{row}*{shippingUnit?.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
                    batchRequest.Add($"BOM Tracker!L{row}:L{row}", new object[] { length });
                }
                else
                {
                    batchRequest.Add($"BOM Tracker!K{row}:L{row}", new object[] { weight, string.Empty });
                }
            
                // M is quantity times unit kg, N is kg times 2.2 in pounds, O is mm times 0.03937
                // in inches, and Q is quantity times pounds. P rounds O to eighths and shows feet
                // and inches. For O = 30.5 it shows 2'  6 1/2". An inch remainder rounding up to
                // 12 rolls into whole feet with 0". A fraction rounding up to a whole inch shows
                // the rounded inch.
                batchRequest.Formula($"BOM Tracker!M{row}:Q{row}",
                    $"=F{row}*K{row}",
                    $"=K{row}*2.2",
                    $"=L{row}*0.03937",
                    $"=IF(ROUND(MOD(O{row},12)*8)/8 = 12, ROUND(O{row}/12)&\"'  0\"\"\", INT(O{row}/12)&\"'  \"&IF(ROUND((O{row}-INT(O{row}/12)*12-INT(MOD(O{row},12)))*8,0)/8 = 1, ROUND(MOD(O{row},12)), INT(MOD(O{row},12))&IF(ROUND((O{row}-INT(O{row}/12)*12-INT(MOD(O{row},12)))*8,0)/8 <> 0, TEXT(ROUND((O{row}-INT(O{row}/12)*12-INT(MOD(O{row},12)))*8,0)/8,\" ##/##\"), \"\"))&\"\"\"\")",
                    $"=F{row}*N{row}");
                batchRequest.Add($"BOM Tracker!R{row}:R{row}", new object[] { piece.Color});
            
                i++;
            }
            // This is the last piece row. With two pieces, i is 3, so pieceEnd is 3 + 7 - 1 = 9
            // and the totals go on row 10.
            var pieceEnd = i + rowIndex -1;
            
            row = $"{i + rowIndex}";
            // An empty category gives pieceStart 8 and pieceEnd 7. Both become 8, leaving one
            // blank row, and the totals move down to row 9. This keeps the SUM ranges and number
            // formats from running backwards.
            if (pieceStart > pieceEnd)
            {
                pieceEnd = pieceStart;
                rowIndex++;
                row = $"{i + rowIndex}";
            }

            // The totals row sums total kilograms in M and total pounds in Q over this category's
            // piece rows only.
            batchRequest.Formula($"BOM Tracker!M{row}:M{row}", $"=SUM(M{pieceStart}:M{pieceEnd})");
            batchRequest.Format($"BOM Tracker!M{row}:M{row}", bold: true, numberFormat: "#,##0.00");
            batchRequest.Formula($"BOM Tracker!Q{row}:Q{row}", $"=SUM(Q{pieceStart}:Q{pieceEnd})");
            batchRequest.Format($"BOM Tracker!Q{row}:Q{row}", bold: true, numberFormat:"#,##0.00");
            rowIndex++;

            batchRequest.Format($"BOM Tracker!K{pieceStart}:K{pieceEnd}", numberFormat: "#,##0.00");
            batchRequest.Format($"BOM Tracker!L{pieceStart}:L{pieceEnd}", numberFormat:"0");
            batchRequest.Format($"BOM Tracker!M{pieceStart}:M{pieceEnd}", numberFormat: "#,##0.00");
            batchRequest.Format($"BOM Tracker!N{pieceStart}:N{pieceEnd}", numberFormat:"#,##0.00");
            batchRequest.Format($"BOM Tracker!O{pieceStart}:O{pieceEnd}", numberFormat:"#,##0.000");
            batchRequest.Format($"BOM Tracker!Q{pieceStart}:Q{pieceEnd}", numberFormat: "#,##0.00");
            // The second increment leaves one blank row after the totals. After two pieces, the
            // next heading is 3 + 9 = 12, leaving row 11 empty.
            rowIndex++;
        }
        
        sheets.BatchUpdate(batchRequest);
    }
}
