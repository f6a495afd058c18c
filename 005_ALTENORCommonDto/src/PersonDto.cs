/*
 * An employee that files, tasks and job boards can be issued or assigned to.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record PersonDto
    {
        public Guid LogicalId { get; set; }
        public string FullName { get; set; } = string.Empty;
    }
}
