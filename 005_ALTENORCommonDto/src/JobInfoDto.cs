/*
 * A job's project name, notes and tags (one comma-separated string), with the cloud folder it is
 * kept in and its quote sheet link.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record JobInfoDto
    {
        public Guid JobLogicalId { get; set; }
        public Guid? CloudFolderId { get; set; }
        public string? ProjectName { get; set; }
        public string? ImportantNotes { get; set; }
        public string? PurchaseOrderNotes { get; set; }
        public string? Tags { get; set; }
        public string? JobSheetQuoteUrl { get; set; }
    }
}
