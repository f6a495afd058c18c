/*
 * Defines the shipping categories and groups them into import, domestic and uncategorized sets.
 * The two attribute classes carry no data and only mark certain enum members as counted per length
 * or per quantity. The helper class keeps each group as a private list and hands out read-only
 * wrappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CaltaNia.ShipIni.Model
{
    public class PerLengthAttribute : Attribute { }
    public class PerQuantityAttribute : Attribute { }

    /// <summary>
    /// Values are explicit, so adding a member does not renumber the others.
    /// </summary>
    public enum ShipperCategory
    {
        Unassigned = 0,
        FabricatedBuiltup = 10,
        FabricatedHotRolled = 20,
        Endwall = 25,
        CZE12 = 30,
        CZE14 = 40,
        CZE16 = 50,
        RoofPanel = 60,
        WallPanel = 70,
        [PerQuantity]
        RidgePanel = 80,
        LinerPanel = 90,
        PlatesClips = 100,
        FabricatedAngles = 110,
        ColdFormAngles = 115,
        Trim = 120,
        [PerQuantity]
        Cable = 130,
        [PerLength]
        CableHardware = 140,
        [PerQuantity]
        Closures = 150,
        [PerQuantity]
        Sealants = 160,
        Bolts = 170,
        [PerQuantity]
        Fasteners = 180,
        Accessories = 500,
        NotApplicable = 999,
        Unknown = 1000,
    }

    public static class ShipperCategoryHelpers
    {
        /// <summary>
        /// The three lists share no members. NotApplicable appears in none of them.
        /// </summary>
        private static readonly IList<ShipperCategory> importShipperCategories = new List<ShipperCategory>() { 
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

        /// <summary>
        /// Every member here carries a PerQuantity or PerLength marker, and no member outside this
        /// list has one.
        /// </summary>
        private static readonly IList<ShipperCategory> domesticShipperCategories = new List<ShipperCategory>() { 
            ShipperCategory.RidgePanel,
            ShipperCategory.Cable,
            ShipperCategory.CableHardware,
            ShipperCategory.Closures,
            ShipperCategory.Sealants,
            ShipperCategory.Fasteners
        };

        private static readonly IList<ShipperCategory> uncategorizedShipperCategories = new List<ShipperCategory>() {
            ShipperCategory.Unassigned,
            ShipperCategory.Unknown,
            ShipperCategory.Accessories
        };

        /// <summary>
        /// Each call wraps the private list in a new ReadOnlyCollection view. Callers therefore
        /// cannot add to or remove from the underlying list.
        /// </summary>
        public static IReadOnlyCollection<ShipperCategory> ImportShipperCategories() => new ReadOnlyCollection<ShipperCategory>(importShipperCategories);
        public static IReadOnlyCollection<ShipperCategory> DomesticShipperCategories() => new ReadOnlyCollection<ShipperCategory>(domesticShipperCategories);
        public static IReadOnlyCollection<ShipperCategory> UncategorizedShipperCategories() => new ReadOnlyCollection<ShipperCategory>(uncategorizedShipperCategories);
    }
}
