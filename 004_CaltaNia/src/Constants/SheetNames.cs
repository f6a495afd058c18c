/*
 * Worksheet name strings in two groups, a legacy set and a PO template set; both groups use
 * "Summary" for their summary sheet.
 */
namespace CaltaNia.Constants;

public class SheetNames
{
    // Legacy names
    public const string JobSheet = "Job Details";
    public const string BomSheet = "BOM Tracker";
    public const string SummarySheet = "Summary";
    
    // PO template names (per spreadsheet configuration)
    public const string POJobInfoSheet = "JobInfo";
    public const string POBomSheet = "BOM";
    public const string POSummarySheet = "Summary";
    public const string POStringsSheet = "Strings";
    public const string POShippingSheet = "ShipData";
}
