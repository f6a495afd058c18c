/*
 * Sorts every ShipperCategory member into exactly one of three fixed groups: fourteen import, six
 * domestic and three uncategorized. Each group is exposed through a method that wraps its private
 * list in a new ReadOnlyCollection on every call.
 */
namespace CaltaNia.Models.Ship;

public static class ShipperCategoryHelpers
{
    /// <summary>
    /// Together the three lists cover all 23 enum members with no overlap. A member added to
    /// ShipperCategory belongs to no group until it is listed in one of them.
    /// </summary>
    private static readonly IList<ShipperCategory> importShipperCategories =
        new List<ShipperCategory>
        {
            ShipperCategory.FabricatedBuiltup,
            ShipperCategory.FabricatedHotRolled,
            ShipperCategory.Endwall,
            ShipperCategory.CZE12,
            ShipperCategory.CZE14,
            ShipperCategory.CZE16,
            ShipperCategory.RoofPanel,
            ShipperCategory.WallPanel,
            ShipperCategory.LinerPanel,
            ShipperCategory.PlatesClips,
            ShipperCategory.FabricatedAngles,
            ShipperCategory.ColdFormAngles,
            ShipperCategory.Trim,
            ShipperCategory.Bolts,
        };

    private static readonly IList<ShipperCategory> domesticShipperCategories =
        new List<ShipperCategory>
        {
            ShipperCategory.RidgePanel,
            ShipperCategory.Cable,
            ShipperCategory.CableHardware,
            ShipperCategory.Closures,
            ShipperCategory.Sealants,
            ShipperCategory.Fasteners,
        };

    private static readonly IList<ShipperCategory> uncategorizedShipperCategories =
        new List<ShipperCategory>
        {
            ShipperCategory.Unassigned,
            ShipperCategory.Unknown,
            ShipperCategory.Accessories,
        };

    /// <summary>
    /// The wrapper blocks changes through the returned collection but views the same list, so no
    /// copy is made. The backing lists are never changed after initialization in this class.
    /// </summary>
    public static IReadOnlyCollection<ShipperCategory> ImportShipperCategories()
    {
        return new System.Collections.ObjectModel.ReadOnlyCollection<ShipperCategory>(importShipperCategories);
    }
    public static IReadOnlyCollection<ShipperCategory> DomesticShipperCategories()
    {
        return new System.Collections.ObjectModel.ReadOnlyCollection<ShipperCategory>(domesticShipperCategories);
    }
    public static IReadOnlyCollection<ShipperCategory> UncategorizedShipperCategories()
    {
        return new System.Collections.ObjectModel.ReadOnlyCollection<ShipperCategory>(uncategorizedShipperCategories);
    }
}
