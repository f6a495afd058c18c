/*
 * Writes the contents of a purchase-order generation request into spreadsheet tabs: job
 * information, replacement strings, shipping tables, and a bill of materials with a per-category
 * summary. Each public Write method builds its own batch request of ranged value writes, formulas
 * and number formats, then sends it with a single BatchUpdate call. Because of this, the methods
 * do not depend on each other's order. WriteBom leaves the totals to the spreadsheet by writing
 * formulas that multiply and sum the piece rows it lays out.
 */
using CaltaNia.Library;
using CaltaNia.Models.Ship;
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Services.SheetsWriters
{
    /// <summary>
    /// Holds the target sheets and the request, and each Write method reads one part of that
    /// request.
    /// </summary>
    public class SheetsPOWriter
    {
        private SpreadsheetUtil.Sheets sheets { get; set; }
        private GeneratePORequest request { get; set; }
        /// <summary>
        /// Stores both references as given, so a null only surfaces when a Write method
        /// dereferences it.
        /// </summary>
        public SheetsPOWriter(SpreadsheetUtil.Sheets sheets, GeneratePORequest request)
        {
            this.sheets = sheets;
            this.request = request;
        }

        /// <summary>
        /// Writes 51 label/value rows into JobInfo A1:B51 in a fixed order, then writes accessories
        /// from row 52 down. Both the mailing and delivery address objects are dereferenced, so a
        /// null address throws a NullReferenceException.
        /// </summary>
        public void WriteJobInfo()
        {
            JobInfo jobInfo = this.request.JobInfo;

            SpreadsheetUtil.SheeetsBatchUpdateRequest jobInfoWriteRequest = new();
            jobInfoWriteRequest.Add(
                "JobInfo!A1:B51",
                new List<object>{"JobNumber", jobInfo.JobNumber},
                new List<object>{"CustomerName", jobInfo.CustomerName},
                new List<object>{"ProjectName", jobInfo.ProjectName},
                new List<object>{"SoldDate", jobInfo.SoldDate},
                new List<object>{"CloseDate", jobInfo.CloseDate},
                new List<object>{"SoldRevision", jobInfo.SoldRevision},
                new List<object>{"MailingAddress1", jobInfo.MailingAddress.AddressLine1},
                new List<object>{"MailingAddress2", jobInfo.MailingAddress.AddressLine2},
                new List<object>{"MailingAddress3", jobInfo.MailingAddress.AddressLine3},
                new List<object>{"DeliveryAddress1", jobInfo.DeliveryAddress.AddressLine1},
                new List<object>{"DeliveryAddress2", jobInfo.DeliveryAddress.AddressLine2},
                new List<object>{"DeliveryAddress3", jobInfo.DeliveryAddress.AddressLine3},
                new List<object>{"DeliveryTelephone", jobInfo.DeliveryTelephone},
                new List<object>{"DeliveryCell", jobInfo.DeliveryCell},
                new List<object>{"BuildingCode", jobInfo.BuildingCode},
                new List<object>{"LVFBuildingCode", jobInfo.LVFBuildingCode},
                new List<object>{"WindSpeed", jobInfo.WindSpeed},
                new List<object>{"LVFWind", jobInfo.LVFWind},
                new List<object>{"WindExposure", jobInfo.WindExposure},
                new List<object>{"LVFWindExposure", jobInfo.LVFWindExposure},
                new List<object>{"RoofCollateralLoad", jobInfo.RoofCollateralLoad},
                new List<object>{"RoofLiveLoad", jobInfo.RoofLiveLoad},
                new List<object>{"RoofDeadLoad", jobInfo.RoofDeadLoad},
                new List<object>{"GroundSnow", jobInfo.GroundSnow},
                new List<object>{"LVFRoofCollateralLoad", jobInfo.LVFRoofCollateralLoad},
                new List<object>{"LVFRoofLiveLoad", jobInfo.LVFRoofLiveLoad},
                new List<object>{"LVFRoofDeadLoad", jobInfo.LVFRoofDeadLoad},
                new List<object>{"LVFGroundSnow", jobInfo.LVFGroundSnow},
                new List<object>{"SeismicZone", jobInfo.SeismicZone},
                new List<object>{"LVFSeismicZone", jobInfo.LVFSeismicZone},
                new List<object>{"SeismicCoefficient", jobInfo.SeismicCoefficient},
                new List<object>{"LVFAdditionalLoads", jobInfo.LVFAdditionalLoads},
                new List<object>{"WallColorSheet", jobInfo.WallColorSheet},
                new List<object>{"RoofColorSheet", jobInfo.RoofColorSheet},
                new List<object>{"WallTrimColorSheet", jobInfo.WallTrimColorSheet},
                new List<object>{"RoofTrimColorSheet", jobInfo.RoofTrimColorSheet},
                new List<object>{"DownspoutsColorSheet", jobInfo.DownspoutsColorSheet},
                new List<object>{"PrimaryFramesColorSheet", jobInfo.PrimaryFramesColorSheet},
                new List<object>{"SecondaryFramesColorSheet", jobInfo.SecondaryFramesColorSheet},
                new List<object>{"AdditionalColors", jobInfo.AdditionalColors},
                new List<object>{"Gutters", jobInfo.Gutters},
                new List<object>{"BaseTrim", jobInfo.BaseTrim},
                new List<object>{"Notch", jobInfo.Notch},
                new List<object>{"Wainscoat", jobInfo.Wainscoat},
                new List<object>{"IncludeSoffit1", jobInfo.IncludeSoffit1},
                new List<object>{"IncludeSoffit2", jobInfo.IncludeSoffit2},
                new List<object>{"WallInsulation", jobInfo.WallInsulation},
                new List<object>{"RoofInsulation", jobInfo.RoofInsulation},
                new List<object>{"EngStampedBuilding", jobInfo.EngStampedBuilding},
                new List<object>{"EngStampedCalcs", jobInfo.EngStampedCalcs},
                new List<object>{"EngStampedFoundation", jobInfo.EngStampedFoundation}
            );

            // With no accessories, row 52 still gets an Accessories label with an empty value, so
            // that row is never absent.
            if (jobInfo.Accessories == null || jobInfo.Accessories.Length == 0) 
            {
                jobInfoWriteRequest.Add(
                    "JobInfo!A52:B52",
                    new List<object> {
                        "Accessories", string.Empty
                    }
                );
            }
            else
            {
                // n is incremented before use, so accessories are numbered from 1 and start right
                // after the last job-info row. For example, three accessories fill rows 52 to 54
                // as Accessories1, Accessories2 and Accessories3, each with its quantity in B and
                // its name in C.
                int n = 0;
                const int accessoryStartingRow = 51;
                foreach(Accessory accessory in jobInfo.Accessories)
                {
                    n++;
                    jobInfoWriteRequest.Add(
                        $"JobInfo!A{accessoryStartingRow + n}:C{accessoryStartingRow + n}",
                        $"Accessories{n}", accessory.Quantity, accessory.Name
                    );
                }
            }

            // All job-info and accessory writes go out in this one call.
            this.sheets.BatchUpdate(jobInfoWriteRequest);
        }
        /// <summary>
        /// Writes a Key/Value/Source header, then one row per dictionary entry in enumeration
        /// order. The range ends at the row count: four entries give five rows and Strings!A1:C5,
        /// while an empty dictionary gives only the header in A1:C1. A null dictionary throws.
        /// </summary>
        public void WriteReplacementStrings()
        {
            Dictionary<string, ReplacementStringEntry> dict = this.request.ReplacementStrings;
            SpreadsheetUtil.SheeetsBatchUpdateRequest writeRequest = new();
            
            List<List<object>> data = new() {
                new List<object> { "Key", "Value", "Source" }
            };

            foreach (var key in dict.Keys)
            {
                var entry = dict[key];
                // We'll write <key>, <value>, <source>
                data.Add(new List<object> { key, entry.Value, entry.Source });
            }

            string range = $"Strings!A1:C{data.Count}";
            writeRequest.Add(range, data.ToArray());
            this.sheets.BatchUpdate(writeRequest);
        }

        /// <summary>
        /// Lays four two-column tables side by side on ShipData: insulation shippers in A:B,
        /// building shippers in C:D, prime ports in E:F and secondary ports in G:H. The last three
        /// share the same header value naming the destination. Only the insulation table has a
        /// placeholder row for a null or empty dictionary. The other three dictionaries are
        /// enumerated directly, so a null one throws.
        /// </summary>
        public void WriteShipping()
        {
            Dictionary<string, string> insulationShippers = this.request.ShippingInsulation;
            Dictionary<string, string> buildingShippers = this.request.ShippingBuilding;
            Dictionary<string, string> buildingPortsPrime = this.request.ShippingPortPrime;
            Dictionary<string, string> buildingPortsSecondary = this.request.ShippingPortSecondary;
            string destination = $"Miles to {this.request.Destination}";
            SpreadsheetUtil.SheeetsBatchUpdateRequest writeRequest = new();

            // One list is reused for all four tables. ToArray copies the current rows into a new
            // array before each Clear, so tables already queued keep their rows.
            List<List<object>> data;

            // Write Insulation Shippers
            data = new() {
                new List<object> { "Insulation Key", "Value" }
            };

            if(insulationShippers != null && insulationShippers.Keys.Count > 0)
            {
                foreach (string? key in insulationShippers.Keys)
                {
                    data.Add(new List<object>{ key, insulationShippers[key] });
                }
            }
            else
            {
                data.Add(new List<object> { "x", "No insulation shippers loaded for job." });
            }

            writeRequest.Add($"ShipData!A1:B{data.Count + 1}", data.ToArray());

            // Write Building Shippers
            data.Clear();
            data.Add(new List<object> { "Building Shipper", destination });
            
            foreach(string? key in buildingShippers.Keys)
            {
                data.Add(new List<object>{ key, buildingShippers[key]});
            }

            // Count + 1 covers the header plus one row per entry, so three shippers fill C1:D4.
            writeRequest.Add($"ShipData!C1:D{buildingShippers.Count + 1}", data.ToArray());

            // Write Building Shippers' Ports Prime
            data.Clear();
            data.Add(new List<object> { "Prime Port", destination });
            
            foreach(string? key in buildingPortsPrime.Keys)
            {
                data.Add(new List<object>{ key, buildingPortsPrime[key]});
            }

            writeRequest.Add($"ShipData!E1:F{buildingPortsPrime.Count + 1}", data.ToArray());

            // Write Building Shippers' Ports Secondary
            data.Clear();
            data.Add(new List<object> { "Secondary Port", destination });
            
            foreach(string? key in buildingPortsSecondary.Keys)
            {
                data.Add(new List<object>{ key, buildingPortsSecondary[key]});
            }

            writeRequest.Add($"ShipData!G1:H{buildingPortsSecondary.Count + 1}", data.ToArray());

            // Write Request
            this.sheets.BatchUpdate(writeRequest);
        }


        /// <summary>
        /// Writes the BOM and Summary sheets with calculated weight, length, quantity values.
        /// </summary>
        public void WriteBom(bool mirrorWeb, bool inputIsMetric)
        {
            // If bomKg is true then BOM and Summary entries use metric units.
            bool bomKg = false;
            
            // bomKg is fixed to false above, so the BOM is in pounds and inches and the Summary
            // length is in feet. The kg branches below are not taken while it stays false.
            SpreadsheetUtil.SheeetsBatchUpdateRequest writeRequest = new();

            string bomMassType = bomKg ? "KG" : "LB";
            string bomLengthMetricType = bomKg ? "mm" : "in";
            string summaryLengthMetricType = bomKg ? "mm" : "ft";

            // Write bom headers
            writeRequest.Add(
                "BOM!A1:J1",
                "LINE",
                "CODE",
                "PIECE",
                "NO.",
                "DESCRIPTION",
                "PART",
                "UNIT",
                "SHIPPING",
                "TOTAL",
                "REMARKS"
            );

            // This second header row completes the two-line column titles using the unit labels
            // chosen above. Rows 1 and 2 hold headers, row 3 stays empty, and piece rows start at
            // row 4.
            writeRequest.Add(
                "BOM!A2:J2",
                "NO.",
                "NO.",
                "MARK",
                "REQD.",
                string.Empty,
                string.Empty,
                $"WT. ({bomMassType})",
                $"LENGTH ({bomLengthMetricType})",
                $"WT. ({bomMassType})",
                string.Empty
            );

            // Write summary headers
            writeRequest.Add(
                "Summary!A1:E1",
                "Ship Category",
                $"Weight (kg)",
                $"Weight (lbs)",
                "Quantity",
                $"Length ({summaryLengthMetricType})"
            );

            // Geometrically write all piece dimensions, quantities, and descriptions
            Shipper shipper = this.request.Shipper;

            int bomStartingRow = 1;
            const int bomRightRowOffset = 3;
            // Summary row 1 holds the headers, and category rows start at row 2.
            const int summaryStartingRow = 2;

            int summaryRow = summaryStartingRow;

            // Enum.GetValues returns categories in ascending underlying-value order, and Skip(1)
            // drops the first one, so pieces in that first category are never written. Every
            // remaining category gets a summary row even when it has no pieces.
            foreach (ShipperCategory category in Enum.GetValues(typeof(ShipperCategory)).Cast<ShipperCategory>().Skip(1))
            {
                IEnumerable<Piece> categoryPieces = shipper.Pieces.Where(x => x.ShipperCategory == category);
                // catStartingRow marks the category's first line so the summary formulas can sum
                // exactly that category's rows.
                int catStartingRow = bomStartingRow;
                foreach(Piece piece in categoryPieces)
                {
                    string bomRowStr = (bomRightRowOffset + bomStartingRow).ToString();
                    // Converts from metric or imperial input into the BOM units chosen by bomKg.
                    UnitConverter converter = new(inputIsMetric, bomKg);

                    // Writing weight and length into summary sheet are summed up at the end.
                    double? convertedWeight = converter.ConvertWeight(piece.Weight);
                    string convertedLength = converter.ConvertDistance(piece.Length.ToString());
                    double convertedQuantity = Convert.ToDouble(piece.Quantity);
                    //Add piece row
                    writeRequest.Add($"BOM!A{bomRowStr}:G{bomRowStr}",
                        bomStartingRow,
                        string.Empty,
                        piece.Mark == null ? string.Empty : piece.Mark,
                        piece.Quantity,
                        piece.ExportDescription,
                        piece.Part,
                        convertedWeight
                        );

                    // A length that parses as a number is written as a number so the summary SUM
                    // counts it; anything else is written as text. TryParse uses the current
                    // culture.
                    if (double.TryParse(convertedLength, out double convertedLengthDouble))
                        writeRequest.Add($"BOM!H{bomRowStr}:H{bomRowStr}", convertedLengthDouble);
                    else
                        writeRequest.Add($"BOM!H{bomRowStr}:H{bomRowStr}", convertedLength);

                    // The total weight per row is left to the sheet as quantity in D times unit
                    // weight in G, so row 4 gets =D4*G4.
                    writeRequest.Formula($"BOM!I{bomRowStr}:I{bomRowStr}", "=D" + bomRowStr + "*G" + bomRowStr);

                    // Column J gets the remarks built with the same converter and mirrorWeb, and K
                    // gets the category name, which lies past the J header column.
                    writeRequest.Add($"BOM!J{bomRowStr}:K{bomRowStr}",
                        piece.Remarks(converter, mirrorWeb),
                        piece.ShipperCategory.ToString()
                        );
                    
                    bomStartingRow++;
                }
 
                // Add BOM row
                string summaryRowStr = summaryRow.ToString();
                writeRequest.Add($"Summary!A{summaryRowStr}:A{summaryRowStr}", 
                    category.ToString());

                if(bomKg)
                {
                    writeRequest.Formula($"Summary!B{summaryRowStr}:C{summaryRowStr}",
                        $"=SUM(BOM!I{catStartingRow+bomRightRowOffset}:I{bomStartingRow+bomRightRowOffset-1})",
                        $"=B{summaryRowStr}*{UnitConversion.KgToLb}"
                        );
                }
                else
                {
                    // In pounds mode, C sums the BOM total weights and B converts that sum to
                    // kilograms; the kg branch above does the reverse.
                    writeRequest.Formula($"Summary!B{summaryRowStr}:C{summaryRowStr}",
                        $"=C{summaryRowStr}*{UnitConversion.LbToKg}",
                        $"=SUM(BOM!I{catStartingRow+bomRightRowOffset}:I{bomStartingRow+bomRightRowOffset-1})"
                        );
                }

                // Sums the quantities over the same rows as the weight sum.
                writeRequest.Formula($"Summary!D{summaryRowStr}:D{summaryRowStr}",
                    $"=SUM(BOM!D{catStartingRow+bomRightRowOffset}:D{bomStartingRow+bomRightRowOffset-1})"
                    );

                // BOM lengths are in inches here, so the summed length is scaled by the
                // inch-to-feet factor to match the ft header.
                writeRequest.Formula($"Summary!E{summaryRowStr}:E{summaryRowStr}",
                    $"=SUM(BOM!H{catStartingRow+bomRightRowOffset}:H{bomStartingRow+bomRightRowOffset-1})*{UnitConversion.InchToFeet}"
                    );

                // Increase offsets
                summaryRow++;
                bomStartingRow++;
            }

            // Format BOM and Summary sheets
            writeRequest.Format(
                "BOM!G:G",
                null, null, null, null,
                "#,##0.00"
            );

            if(bomKg)
            {
                writeRequest.Format(
                    "BOM!H:H",
                    null, null, null, null,
                    "0"
                );
            }
            else
            {
                writeRequest.Format(
                    "BOM!H:H",
                    null, null, null, null,
                    "#,##0.0000"
                );
            }

            writeRequest.Format(
                "BOM!I:I",
                null, null, null, null,
                "#,##0.00"
            );

            writeRequest.Format(
                "Summary!B:C",
                null, null, null, null,
                "#,##0.00"
            );

            // Quantity totals show as whole numbers, and the Summary length shows one decimal in
            // feet or whole numbers in millimetres.
            writeRequest.Format(
                "Summary!D:D",
                null, null, null, null,
                "0"
            );

            if(bomKg)
            {
                writeRequest.Format(
                    "Summary!E:E",
                    null, null, null, null,
                    "0"
                );
            }
            else
            {
                writeRequest.Format(
                    "Summary!E:E",
                    null, null, null, null,
                    "0.0"
                );
            }

            // Write Values
            this.sheets.BatchUpdate(writeRequest);
        }
    }
}
