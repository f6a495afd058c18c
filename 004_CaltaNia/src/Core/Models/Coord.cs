namespace CaltaNia.Core.Models;

/// <summary>
/// One point of a part outline, in millimetres.
/// </summary>
public readonly record struct Coord(double X, double Y);
