/*
 * Request to create a named folder under a job.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record FolderCreateDto(
    string Name,
    Guid JobLogicalId);
}
