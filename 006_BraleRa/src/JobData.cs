/*
 * Holds a job's identifiers together with the ids and URLs of spreadsheets tied to it; GenerateBom
 * reads SheetsId to warn when a sheet already exists.
 */
using CaltaNia.Models.Bom;

namespace BraleRa
{
    public class JobData
    {
        public string DealerCode { get; internal set; }
        public string JobNumber { get; set; }
        public string ProjectName { get; set; }
        public string SheetsId { get; set; }
        public string SheetsUrl { get; set; }
        public string SheetsPOId { get; set; }
        public string SheetsPOUrl { get; set; }
        public string SheetsTemplatePOUrl { get; set; }
    }
}
