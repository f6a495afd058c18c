namespace CaltaNia.Models.React;

/// <summary>
/// Which extreme of a load is meant: maximum positive or maximum negative; A to F are the load
/// type designations.
/// </summary>
public enum LoadType
{
    MaxPositive,
    MaxNegative,
    A,
    B,
    C,
    D,
    E,
    F
}
