/*
 * The signed-in user's session: who the user is, whether a system administrator, and when the
 * session expires (UTC).
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record SessionDto(
    Guid UserLogicalId,
    string UserName,
    DateTime ExpirationTime,
    bool IsSysAdmin);
}
