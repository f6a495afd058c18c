/*
 * Contract for producing a sequence of edges of one IEdge type.
 */
using CaltaNia.Models.Edges;

public interface IEdgeFactory<T> where T : IEdge {
    IEnumerable<T> GenerateEdges();
}
