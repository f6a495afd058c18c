/*
 * Keys for the parameter collection that a dialog's opener fills in and the dialog reads back.
 * Most keys use nameof, so each of those keys equals its own constant name. Two constants hold
 * title text rather than a key.
 */
namespace BraleRa.Wpf.Services.PrismDialogService
{
    public static class DialogParameterKeys
    {
        /// <summary>
        /// nameof makes this key the string "HttpResponse", so renaming the constant also renames
        /// the key that is stored and looked up.
        /// </summary>
        public const string HttpResponse = nameof(HttpResponse);
        /// <summary>
        /// Title, AllowResize and VendorType are literals that match their constant names, so they
        /// behave the same as the nameof keys.
        /// </summary>
        public const string Title = "Title";
        public const string AllowResize = "AllowResize";
        public const string JobFolder = nameof(JobFolder);
        public const string DrawingFiles = nameof(DrawingFiles);
        public const string DefaultDrawingFile = nameof(DefaultDrawingFile);
        public const string JobBoardLogList = nameof(JobBoardLogList);
        public const string JobBoardModel = nameof(JobBoardModel);
        public const string CategoryStatus = nameof(CategoryStatus);
        public const string CurrentTask = nameof(CurrentTask);
        public const string SelectedRule = nameof(SelectedRule);
        public const string ConfirmDialogMessage = nameof(ConfirmDialogMessage);
        public const string ConfirmDialogButtons = nameof(ConfirmDialogButtons);
        /// <summary>
        /// The size keys come in pairs: minimum height and width, then height and width.
        /// </summary>
        public const string MinDialogHeight = nameof(MinDialogHeight);
        public const string MinDialogWidth = nameof(MinDialogWidth);
        public const string DialogHeight = nameof(DialogHeight);
        public const string DialogWidth = nameof(DialogWidth);
        public const string ShipperCategory = nameof(ShipperCategory);
        public const string Piece = nameof(Piece);
        public const string IniComponentPart = nameof(IniComponentPart);
        public const string SizLibraryModel = nameof(SizLibraryModel);
        public const string UserFriendlyErrorMessage = nameof(UserFriendlyErrorMessage);
        public const string ErrorException = nameof(ErrorException);
        /// <summary>
        /// These two hold dialog title text with spaces rather than key names, so their values
        /// differ from their constant names.
        /// </summary>
        public const string AddFrameBuiltUpTitle = "Add Frame";
        public const string EditFrameBuiltUpTitle = "Edit Component";
        /// <summary>
        /// One key for each kind of model, from StructuralModel through BoltsFastenersModel; each
        /// key equals its constant name.
        /// </summary>
        public const string StructuralModel = nameof(StructuralModel);
        public const string SecondaryModel = nameof(SecondaryModel);
        public const string SheetingModel = nameof(SheetingModel);
        public const string TrimModel = nameof(TrimModel);
        public const string PlatesModel = nameof(PlatesModel);
        public const string FramesComponentsModel = nameof(FramesComponentsModel);
        public const string FabricatedAnglesModel = nameof(FabricatedAnglesModel);
        public const string ColdFormAnglesModel = nameof(ColdFormAnglesModel);
        public const string CablesModel = nameof(CablesModel);
        public const string SealantsClosuresModel = nameof(SealantsClosuresModel);
        public const string BoltsFastenersModel = nameof(BoltsFastenersModel);
        public const string VendorType = "VendorType";
    }
}
