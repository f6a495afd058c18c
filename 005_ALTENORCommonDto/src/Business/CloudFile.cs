/*
 * A file kept in a cloud folder: its details and its review, issue and check-out state. FileDto
 * copies each of these properties.
 */
using System;

namespace ALTENOR.Data.Business
{
    public class CloudFile
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime ModifiedOn { get; set; }
        public Guid ModifiedBy { get; set; }
        public string Status { get; set; } = string.Empty;
        public Guid? IssuedTo { get; set; }
        public Guid? ReviewedBy { get; set; }
        public DateTime? ReviewedOn { get; set; }
        public Guid? CheckedOutBy { get; set; }
        public string Md5 { get; set; } = string.Empty;
        public DateTime? Deleted { get; set; }
        public Guid? FolderId { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
