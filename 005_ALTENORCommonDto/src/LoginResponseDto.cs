/*
 * Answer to a sign-in: the new session and the company's employees.
 */
using System.Collections.Generic;

namespace ALTENOR.Common.Dto
{
    public record LoginResponseDto(
    SessionDto Session,
    List<PersonDto> Employees);
}
