/*
 * Two canopy type values, Type29 = 0 and Type44 = 1.
 */
namespace CaltaNia.Core.Models.Edges;

public enum CanopyType
{
    Type29,
    Type44
}
