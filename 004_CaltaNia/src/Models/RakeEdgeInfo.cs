namespace CaltaNia.Models;

/// <summary>
/// Record RakeEdgeInfo.
/// Implements the <see cref="IEquatable{T}" />
/// </summary>
/// <param name="WallId">The wall identifier.</param>
/// <param name="SurfaceId">The surface identifier.</param>
/// <param name="Length">The length.</param>
/// <param name="Name">The name.</param>
/// <seealso cref="System.IEquatable{T}" />
public record RakeEdgeInfo(string WallId, int SurfaceId, double Length, string Name);
