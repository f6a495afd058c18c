/*
 * A job's cloud folder with its files, its owner (the user holding the lock, null when free), its
 * last change and the links of the spreadsheets made for the job.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record FolderDto(
    Guid Id,
    string Name,
    FileDto[] Files,
    Guid? OwnedBy,
    DateTime LastModifiedOn,
    Guid? LastModifiedBy,
    string? AssemblyUrl,
    string? BomUrl,
    string? JobSheetQuoteUrl);
}
