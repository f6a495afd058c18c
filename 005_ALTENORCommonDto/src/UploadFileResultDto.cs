/*
 * Answer to a multi-file upload: one outcome per file sent.
 */
using System.Collections.Generic;

namespace ALTENOR.Common.Dto
{
    public record UploadFileResultDto(
    List<UploadFileDto> Files);
}
