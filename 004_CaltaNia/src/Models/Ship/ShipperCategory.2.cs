/*
 * Lists the categories that Piece formatting and ShipperCategoryHelpers' grouping switch on.
 */
namespace CaltaNia.Models.Ship
{
    public enum ShipperCategory
    {
        /// <summary>
        /// Unassigned is the first member, value 0, so unset category fields hold it.
        /// </summary>
        Unassigned,
        Unknown,
        FabricatedBuiltup,
        FabricatedHotRolled,
        Endwall,
        CZE12,
        CZE14,
        CZE16,
        RoofPanel,
        WallPanel,
        LinerPanel,
        PlatesClips,
        FabricatedAngles,
        ColdFormAngles,
        Trim,
        Bolts,
        RidgePanel,
        Cable,
        CableHardware,
        Closures,
        Sealants,
        Fasteners,
        Accessories
    }
}
