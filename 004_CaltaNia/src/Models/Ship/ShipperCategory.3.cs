namespace CaltaNia.Models.Ship;

/// <summary>
/// Number values are spaced apart so new categories can be added between them; Unassigned is 0 and
/// is what ParseEnum returns for text it cannot match.
/// </summary>
public enum ShipperCategory
{
    Unassigned = 0, // default

    FabricatedBuiltup = 10, // BTC
    FabricatedHotRolled = 20, // HRC

    Endwall = 25, // End
    CZE12 = 30, // Z12
    CZE14 = 40, // Z14
    CZE16 = 50, // Z16

    RoofPanel = 60, // Roof
    WallPanel = 70, // Wall
    /// <summary>
    /// Items marked PerQuantity or PerLength are told apart by the attribute, which HasAttribute
    /// can test.
    /// </summary>
    [PerQuantity]
    RidgePanel = 80, // Rid
    LinerPanel = 90, // Lnr

    PlatesClips = 100, // Plc
    FabricatedAngles = 110, // Ang
    ColdFormAngles = 115, // Ang
    Trim = 120, // Tri

    [PerQuantity]
    Cable = 130, // Cbl
    [PerLength]
    CableHardware = 140,

    [PerQuantity]
    Closures = 150,

    [PerQuantity]
    Sealants = 160, // Sea

    Bolts = 170, // Bol
    [PerQuantity]
    Fasteners = 180, // Faa

    Sheeting = 190,
    CrippleBundle = 200,
    ClosuresBundle = 210,
    FillerBundle = 220,

    Headwall = 230,
    Railing = 240,
    SupportAssembly = 250,
    Parapet = 260,

    Accessories = 500, // Acc

    NotApplicable = 999, // XXX

    Unknown = 1000 // anything else - not defined
}
