/*
 * Read-only edge contract: identity, name, length with calculation text, metadata, generation
 * time.
 */
namespace CaltaNia.Models.Edges;

public interface IEdge
{
    string EdgeID { get; }
    string Name { get; }
    double Length { get; }
    string LengthCalculation { get; }
    Dictionary<string, object> Metadata { get; }
    DateTime Generated { get; }
}
