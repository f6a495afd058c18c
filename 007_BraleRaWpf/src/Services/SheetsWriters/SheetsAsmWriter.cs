/*
 * Lays out an assemblies job as four spreadsheet tabs, one per fabrication group of the job, and
 * sends each tab through the shared Sheets client as its own batch request. WriteJob awaits the
 * tabs one after another in a fixed order. Each request starts with a two-row job header. Below
 * it, each assembly gets a block: a summary row, a quantity row, a column-title row, one row per
 * component, and then a blank spacer row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CaltaNia.Models;
using CaltaNia.Models.Assemblies;
using SpreadsheetUtil;

namespace BraleRa.Wpf.Services.SheetsWriters
{
    public class SheetsAsmWriter
    {
        private Sheets sheets { get; set; }
        public SheetsAsmWriter(Sheets sheets)
        {
            this.sheets = sheets;
        }
        public async Task WriteJob(AssembliesJob job)
        {
            await this.WriteDataToSheets(job.Id, job.ASM_FAB.Values.ToArray(), "ASMFAB");
            await this.WriteDataToSheets(job.Id, job.CZE_FAB.Values.ToArray(), "CZEFAB");
            await this.WriteDataToSheets(job.Id, job.INT_FAB.Values.ToArray(), "INTFAB");
            await this.WriteDataToSheets(job.Id, job.WIND_FAB.Values.ToArray(), "WINDFAB");
        }
        private async Task WriteDataToSheets(string jobId, IEnumerable<AssemblyPart> assemblies, string sheetName)
        {
            var request = new SheeetsBatchUpdateRequest();
            request.Add($"{sheetName}!A1:B2", new List<object>(){"Job Number", jobId},
                new List<object>(){"Plates Cut List Link", ""});
            request.Format($"{sheetName}!A1:J2", backgroundColor: SheetsColor.Gray, bold: true);
            // rowCount is the next free row, and assemblies start at row 4, which leaves row 3
            // empty. For an assembly with two components, row 4 is the summary, 5 the quantity, 6
            // the titles, 7 and 8 the components, and 9 stays blank, so the next assembly begins
            // at row 10.
            var rowCount = 4;

            foreach (var assembly in assemblies)
            {
                // Shades the three heading rows of the block, e.g. A4:J6 for the first assembly.
                request.Format($"{sheetName}!A{rowCount}:J{rowCount + 2}", backgroundColor: SheetsColor.LightGray, bold: true);
                request.Add($"{sheetName}!A{rowCount}:J{rowCount}", new List<object>(){
                    "Assembly", assembly.Id, "Member Type", assembly.MemberType, "Fabrication Type", assembly.FabricationType, "Shape", assembly.Shape, "Detail", assembly.Detail
                });
                rowCount++;
                request.Add($"{sheetName}!A{rowCount}:B{rowCount}", new List<object>(){
                    "Quantity", assembly.Quantity
                });
                rowCount++;
                request.Add($"{sheetName}!A{rowCount}:J{rowCount}", new List<object>(){
                    "asmQuan", "Mark", "Plate No", "Standard Item", "Description", "Width", "Thick", "Length", "UnitWt", "TotalWt"
                });
                rowCount++;
                foreach (var part in assembly.Components.Values)
                {
                    var quantity = part.Quantity;
                    var weight = part.RevisedWeightKg;
                    // Total weight is unit weight times component quantity, rounded to two
                    // decimals: 12.346 kg × 2 = 24.692, written as 24.69.
                    var totalWeight = weight * quantity;
                    var value = System.Math.Round((double)totalWeight, 2);
                    request.Add($"{sheetName}!A{rowCount}:J{rowCount}", new List<object>(){ 
                        quantity, part.Mark, part.PlateNo, part.StandardItem, part.Description, part.Width, part.Thickness, part.RevisedLength.Value,
                         part.RevisedWeightKg, value
                        
                    });
                    rowCount++;
                }
                rowCount++;
            }
            request.Format($"{sheetName}!I1:J{rowCount}", numberFormat:"#,##0.00");
            await this.sheets.BatchUpdateAsync(request);
        }
    }
}
