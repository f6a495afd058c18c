/*
 * A job folder found by a scan of the office machines: where it is and when it last changed.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record JobFolderScanDto
    {
        public string MachineName { get; set; } = string.Empty;
        public string FolderName { get; set; } = string.Empty;
        public string FolderPath { get; set; } = string.Empty;
        public DateTime LastModified { get; set; }
    }
}
