/*
 * Request to set a folder's owner (lock) or to clear it with null.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record FolderOwnedByDto(
    Guid? OwnedBy);
}
