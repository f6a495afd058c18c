namespace CaltaNia.Models.React;

/// <summary>
/// Which extreme of a load is meant: maximum positive or maximum negative.
/// </summary>
public enum LoadType
{
    MaxPositive,
    MaxNegative
}
