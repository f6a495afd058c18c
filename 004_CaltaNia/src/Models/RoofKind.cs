/*
 * Roof shape choices; Unknown is value 0, the default for unset fields.
 */
namespace CaltaNia.Models;

public enum RoofKind
{
    Unknown,
    SingleSlopeLeft,
    SingleSlopeRight,
    SymGable,
    AsymGable
}
