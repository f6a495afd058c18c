/*
 * Partial update of a file's status, issue, review and check-out state.
 */
using System;

namespace ALTENOR.Common.Dto
{
    [Serializable]
    public record FilePatchDto(
    string? Status,
    Guid? IssuedTo,
    Guid? ReviewedBy,
    DateTime? ReviewedOn,
    Guid? CheckedOutBy);
}
