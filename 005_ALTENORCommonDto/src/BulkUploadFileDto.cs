/*
 * One local file of a multi-file upload: the cloud file id (empty for a new file), the local path
 * whose content is sent, and the folder it goes into.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record BulkUploadFileDto(
    Guid Id,
    string Path,
    Guid FolderId);
}
