/*
 * String identifiers for the BOM editor: tab control names, display labels for the structural,
 * secondary and panel categories, key names derived from those labels, and two component tab
 * closing modes.
 */
namespace BraleRa.Wpf.Model
{
    public static class BOMEditorIDs
    {
        public const string DragaBlzControl = "BOMEditorDragaTab";
        public const string CustomExportedWindowClosableTabablzControl = "CustomExportedWindowClosableTabablzControl";
        public const string CustomExportedWindowTabablzControl = "CustomExportedWindowTabablzControl";

        /// <summary>
        /// Display labels contain spaces; each has a matching Name constant further down.
        /// </summary>
        public const string StructuralFabricatedBuiltUp = "Structural Fabricated Built Up";
        public const string StructuralFabricatedHotRolled = "Structural Fabricated Hot Rolled";
        public const string SecondaryMembers = "Secondary Members";
        public const string SecondaryEndwall = "Secondary Endwall";
        public const string RoofPanel = "Roof Panel";
        public const string WallPanel = "Wall Panel";
        public const string RidgePanel = "Ridge Panel";
        public const string LinerPanel = "Liner Panel";

        /// <summary>
        /// nameof yields the constant's identifier, not its value, so
        /// StructuralFabricatedBuiltUpName is "StructuralFabricatedBuiltUp", without spaces.
        /// Renaming a label constant renames its key too.
        /// </summary>
        public const string StructuralFabricatedBuiltUpName = nameof(StructuralFabricatedBuiltUp);
        public const string StructuralFabricatedHotRolledName = nameof(StructuralFabricatedHotRolled);
        public const string SecondaryMembersName = nameof(SecondaryMembers);
        public const string SecondaryEndwallName = nameof(SecondaryEndwall);
        public const string RoofPanelName = nameof(RoofPanel);
        public const string WallPanelName = nameof(WallPanel);
        public const string RidgePanelName = nameof(RidgePanel);
        public const string LinerPanelName = nameof(LinerPanel);
        /// <summary>
        /// A plain literal with no label constant to pair with.
        /// </summary>
        public const string ComponentsName = "Components";

        public const string FullClosingOfComponentTab = "FullClosing";
        public const string RegularClosingOfComponentTab = "RegularClosing";
    }
}
