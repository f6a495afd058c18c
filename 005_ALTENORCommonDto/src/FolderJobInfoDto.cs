/*
 * One entry of the folder list: the folder's name, owner and sale type, its file count and
 * whether it holds drawings, its last change and building description, and the job's info.
 */
using System;
using ALTENOR.Common.Enums;

namespace ALTENOR.Common.Dto
{
    public record FolderJobInfoDto
    {
        public string Name { get; set; } = string.Empty;
        public Guid? OwnedBy { get; set; }
        public SoldType SoldType { get; set; }
        public int FileCount { get; set; }
        public bool HasDxfFile { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public string LastBuildingDescription { get; set; } = string.Empty;
        public JobInfoDto? JobInfoDto { get; set; }
    }
}
