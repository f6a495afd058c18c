/*
 * Shared constants: the DXF extension including its dot, fixed absolute folder paths on drive C,
 * and the settings file name.
 */
namespace BraleRa.Wpf.Infrastructure
{
    public static class Constants
    {
        public const string DxfFileExtension = ".dxf";
        public const string RaldemexEstimating = @"C:\RALDEMEX_ESTIMATING";
        public const string RaldemexSold = @"C:\RALDEMEX_SOLD";
        public const string DefaultHiddenFolder = @"C:\MBS\.solrifen";
        public const string SolrifenSettingsFileName = "SolrifenSettings.json";
    }
}
