/*
 * Fills the fixed tabs of a spreadsheet (JobInfo, Strings, ShipData, BOM and Summary) with data
 * from a purchase-order request. The request and the sheets handle are set once in the
 * constructor, and every write method reads from them. Each public method builds its own
 * SheeetsBatchUpdateRequest of ranges, formulas and formats, then sends it in a single
 * sheets.BatchUpdate call, so the methods can be called in any order. Ranges use A1 notation, and
 * row numbers are worked out from the counts of the collections being written.
 */
using System;
using System.Collections.Generic;
using CaltaNia.Models.Bom;
using CaltaNia.Library;
using SpreadsheetUtil;

namespace BraleRa.Wpf;

public class SheetsPOWriter
{
    private Sheets sheets { get; set; }
    private GeneratePORequest request { get; set; }

    public SheetsPOWriter(Sheets sheets, GeneratePORequest request)
    {
        this.sheets = sheets;
        this.request = request;
    }

    public void WriteJobInfo()
    {
        var jobInfo = request.JobInfo;
        var batch = new SheeetsBatchUpdateRequest();

        // The 51 fixed label/value rows fill A1:B51, one per field, with EngStampedFoundation in
        // row 51. MailingAddress and DeliveryAddress are dereferenced, so both must be non-null.
        batch.Add("JobInfo!A1:B51", new List<object>[]
        {
            new() { "JobNumber", jobInfo.JobNumber },
            new() { "CustomerName", jobInfo.CustomerName },
            new() { "ProjectName", jobInfo.ProjectName },
            new() { "SoldDate", jobInfo.SoldDate },
            new() { "CloseDate", jobInfo.CloseDate },
            new() { "SoldRevision", jobInfo.SoldRevision },
            new() { "MailingAddress1", jobInfo.MailingAddress.AddressLine1 },
            new() { "MailingAddress2", jobInfo.MailingAddress.AddressLine2 },
            new() { "MailingAddress3", jobInfo.MailingAddress.AddressLine3 },
            new() { "DeliveryAddress1", jobInfo.DeliveryAddress.AddressLine1 },
            new() { "DeliveryAddress2", jobInfo.DeliveryAddress.AddressLine2 },
            new() { "DeliveryAddress3", jobInfo.DeliveryAddress.AddressLine3 },
            new() { "DeliveryTelephone", jobInfo.DeliveryTelephone },
            new() { "DeliveryCell", jobInfo.DeliveryCell },
            new() { "BuildingCode", jobInfo.BuildingCode },
            new() { "LVFBuildingCode", jobInfo.LVFBuildingCode },
            new() { "WindSpeed", jobInfo.WindSpeed },
            new() { "LVFWind", jobInfo.LVFWind },
            new() { "WindExposure", jobInfo.WindExposure },
            new() { "LVFWindExposure", jobInfo.LVFWindExposure },
            new() { "RoofCollateralLoad", jobInfo.RoofCollateralLoad },
            new() { "RoofLiveLoad", jobInfo.RoofLiveLoad },
            new() { "RoofDeadLoad", jobInfo.RoofDeadLoad },
            new() { "GroundSnow", jobInfo.GroundSnow },
            new() { "LVFRoofCollateralLoad", jobInfo.LVFRoofCollateralLoad },
            new() { "LVFRoofLiveLoad", jobInfo.LVFRoofLiveLoad },
            new() { "LVFRoofDeadLoad", jobInfo.LVFRoofDeadLoad },
            new() { "LVFGroundSnow", jobInfo.LVFGroundSnow },
            new() { "SeismicZone", jobInfo.SeismicZone },
            new() { "LVFSeismicZone", jobInfo.LVFSeismicZone },
            new() { "SeismicCoefficient", jobInfo.SeismicCoefficient },
            new() { "LVFAdditionalLoads", jobInfo.LVFAdditionalLoads },
            new() { "WallColorSheet", jobInfo.WallColorSheet },
            new() { "RoofColorSheet", jobInfo.RoofColorSheet },
            new() { "WallTrimColorSheet", jobInfo.WallTrimColorSheet },
            new() { "RoofTrimColorSheet", jobInfo.RoofTrimColorSheet },
            new() { "DownspoutsColorSheet", jobInfo.DownspoutsColorSheet },
            new() { "PrimaryFramesColorSheet", jobInfo.PrimaryFramesColorSheet },
            new() { "SecondaryFramesColorSheet", jobInfo.SecondaryFramesColorSheet },
            new() { "AdditionalColors", jobInfo.AdditionalColors },
            new() { "Gutters", jobInfo.Gutters },
            new() { "BaseTrim", jobInfo.BaseTrim },
            new() { "Notch", jobInfo.Notch },
            new() { "Wainscoat", jobInfo.Wainscoat },
            new() { "IncludeSoffit1", jobInfo.IncludeSoffit1 },
            new() { "IncludeSoffit2", jobInfo.IncludeSoffit2 },
            new() { "WallInsulation", jobInfo.WallInsulation },
            new() { "RoofInsulation", jobInfo.RoofInsulation },
            new() { "EngStampedBuilding", jobInfo.EngStampedBuilding },
            new() { "EngStampedCalcs", jobInfo.EngStampedCalcs },
            new() { "EngStampedFoundation", jobInfo.EngStampedFoundation }
        });

        // Accessories start in row 52, right after the fixed block. With none, row 52 gets only
        // the "Accessories" label and an empty value in A:B. Otherwise each accessory gets its own
        // row in A:C.
        if (jobInfo.Accessories == null || jobInfo.Accessories.Length == 0)
            batch.Add("JobInfo!A52:B52", new List<object>[]
            {
                new() { "Accessories", string.Empty }
            });
        else
        {
            var i = 0;
            // max is the last fixed row. With two accessories the rows are A52:C52
            // ("Accessories1", qty, name) and A53:C53 ("Accessories2", ...).
            var max = 51;
            foreach (var accessory in jobInfo.Accessories)
            {
                i++;
                batch.Add($"JobInfo!A{max + i}:C{max + i}", new object[]
                {
                    $"Accessories{i}", accessory.Quantity, accessory.Name
                });
            }
        }

        // Everything queued above is sent together in one update.
        sheets.BatchUpdate(batch);
    }

    public void WriteReplacementStrings()
    {
        var strings = request.ReplacementStrings;
        var batch = new SheeetsBatchUpdateRequest();

        // add data
        var values = new List<List<object>>();

        // Each dictionary entry becomes one row, with the key in column A and the value in B, in
        // the dictionary's enumeration order.
        foreach (var key in strings.Keys) values.Add(new List<object> { key, strings[key] });

        // The range height equals the entry count, so three keys are written to Strings!A1:B3.
        batch.Add($"Strings!A1:B{strings.Count}", values.ToArray());

        sheets.BatchUpdate(batch);
    }

    public void WriteShipping()
    {
        var insulation = request.ShippingInsulation;
        var building = request.ShippingBuilding;
        var prime = request.ShippingPortPrime;
        var secondary = request.ShippingPortSecondary;
        // This text heads the second column of the building, prime port and secondary port blocks.
        var milesTo = "Miles to " + request.Destination;
        var batch = new SheeetsBatchUpdateRequest();

        // add data
        var values = new List<List<object>>();

        // ShipData holds four two-column blocks side by side: insulation (A:B), building (C:D),
        // prime port (E:F) and secondary port (G:H). Each block has a header row followed by one
        // row per key.
        values.Add(new List<object> { "Insulation Key", "Value" });
        // Only insulation is checked for null or empty, and it gets a placeholder row instead. The
        // other three dictionaries are enumerated directly, so they must be non-null.
        if (insulation != null && insulation.Keys.Count > 0)
            foreach (var key in insulation.Keys)
                values.Add(new List<object> { key, insulation[key] });
        else
            values.Add(new List<object> { "x", "No insulation shippers loaded for job." });

        // Here values already contains the header row, so two insulation keys give values.Count 3
        // and the range A1:B4.
        batch.Add($"ShipData!A1:B{values.Count + 1}", values.ToArray());
        // ToArray copied the row references into a new array before this, so clearing the list and
        // reusing it does not change the rows already queued.
        values.Clear();

        values.Add(new List<object> { "Building Shipper", milesTo });
        foreach (var key in building.Keys) values.Add(new List<object> { key, building[key] });

        // building.Count + 1 covers the header plus one row per key, so three keys give C1:D4.
        batch.Add($"ShipData!C1:D{building.Count + 1}", values.ToArray());
        values.Clear();

        values.Add(new List<object> { "Prime Port", milesTo });
        foreach (var key in prime.Keys) values.Add(new List<object> { key, prime[key] });

        batch.Add($"ShipData!E1:F{prime.Count + 1}", values.ToArray());
        values.Clear();

        values.Add(new List<object> { "Secondary Port", milesTo });
        foreach (var key in secondary.Keys) values.Add(new List<object> { key, secondary[key] });

        batch.Add($"ShipData!G1:H{secondary.Count + 1}", values.ToArray());

        sheets.BatchUpdate(batch);
    }

    public void WriteBom(bool mirrorWeb)
    {
        // hard code
        bool useMetric = false;

        var batch = new SheeetsBatchUpdateRequest();

        var weightFormula = useMetric ? "KG" : "LB";

        // Rows 1 and 2 hold a two-line column header. Row 3 is never written, and part rows start
        // at row 4.
        batch.Add("BOM!A1:J1", "LINE", "CODE", "PIECE", "NO.", "DESCRIPTION", "PART", "UNIT", "SHIPPING", "TOTAL",
            "REMARKS");
        batch.Add("BOM!A2:J2", "NO.", "NO.", "MARK", "REQD.", string.Empty, string.Empty,
            $"WT. ({weightFormula})", "LENGTH", $"WT. ({weightFormula})", string.Empty);

        batch.Add("Summary!A1:C1", "BOM Page", "Weight (kg)", "Weight (lbs)");


        var summary = request.Summary;

        var lineNumber = 1;
        var offset = 3;
        var summaryLine = 2;

        foreach (var page in summary.Pages)
        {
            // initialLine records the first line of this page so the page's weight total can cover
            // exactly its rows.
            var initialLine = lineNumber;

            foreach (var part in page.Parts)
            {
                var range = (lineNumber + offset).ToString();

                // The converter maps from the summary's input units to the output units chosen by
                // useMetric.
                var conv = new UnitConverter(summary.InputIsMetric, useMetric);

                var weight = conv.ConvertWeight(part.Weight);
                var length = conv.ConvertDistance(part.Length);
                // This is floating-point division, so a zero quantity gives Infinity or NaN
                // instead of throwing.
                var unitWeight = weight / Convert.ToDouble(part.Quantity);

                // Columns A to H hold the line number, a blank code, the mark (empty if null),
                // quantity, description, part, unit weight and length.
                batch.Add($"BOM!A{range}:H{range}", lineNumber, string.Empty,
                    part.Mark == null ? string.Empty : part.Mark, part.Quantity, part.ExportDescription, part.Part,
                    unitWeight, length);
                // Total weight is a live formula of quantity times unit weight, for example
                // "=D4*G4", so it updates if either cell is edited.
                batch.Formula($"BOM!I{range}:I{range}", "=D" + range + "*G" + range);
                batch.Add($"BOM!J{range}:J{range}", part.Remarks(conv, mirrorWeb, summary));

                lineNumber++;
            }

            // Each page gets one Summary row, starting at row 2 under the header written above.
            batch.Add($"Summary!A{summaryLine}:A{summaryLine}", page.Name);
            if (useMetric)
                batch.Formula($"Summary!B{summaryLine}:C{summaryLine}",
                    $"=SUM(BOM!I{initialLine + offset}:I{lineNumber + offset - 1})",
                    $"=B{summaryLine}*{UnitConversion.KgToLb}");
            else
                batch.Formula($"Summary!B{summaryLine}:C{summaryLine}",
                    $"=C{summaryLine}*{UnitConversion.LbToKg}",
                    $"=SUM(BOM!I{initialLine + offset}:I{lineNumber + offset - 1})");
            summaryLine++;
            lineNumber++;
        }

        var filteredSummary = request.FilteredSummary;
        var lengthUnits = filteredSummary.IsMetric ? "mm" : "ft";
        batch.Add("Summary!E1:I1", "BOM Category", "Weight (kg)", "Weight (lbs)", "Quantity",
            $"Length ({lengthUnits})");

        var filteredSummaryRow = 2;
        foreach (var category in filteredSummary.Categories)
        {
            // Each category's own IsMetric decides whether its raw weight goes into the kg column
            // (F) or the lbs column (G). The other column is a formula converting from it, and
            // non-metric lengths are multiplied by InchToFeet before being written.
            if (category.IsMetric)
                batch.Formula($"Summary!E{filteredSummaryRow}:I{filteredSummaryRow}", category.Category,
                    $"={category.Weight}", $"=F{filteredSummaryRow}*{UnitConversion.KgToLb}",
                    $"={category.Quantity}", $"={category.Length}");
            else
                batch.Formula($"Summary!E{filteredSummaryRow}:I{filteredSummaryRow}", category.Category,
                    $"=G{filteredSummaryRow}*{UnitConversion.LbToKg}", $"={category.Weight}",
                    $"={category.Quantity}", $"={category.Length * UnitConversion.InchToFeet}");
            filteredSummaryRow++;
        }

        // format
        batch.Format("BOM!G:G", null, null, null, null, "#,##0.00");
        batch.Format("BOM!H:H", null, null, null, null, "0");
        batch.Format("BOM!I:I", null, null, null, null, "#,##0.00");

        batch.Format("Summary!B:C", null, null, null, null, "#,##0.00");
        batch.Format("Summary!F:G", null, null, null, null, "#,##0.00");
        batch.Format("Summary!H:H", null, null, null, null, "0");

        if (filteredSummary.IsMetric)
            batch.Format("Summary!I:I", null, null, null, null, "0");
        else
            batch.Format("Summary!I:I", null, null, null, null, "0.0");

        // All headers, rows, formulas and formats go out in one batch.
        sheets.BatchUpdate(batch);
    }
}
