/*
 * Stores window position and size, defaulting to 50,50 and 1150 by 800.
 */
namespace BraleRa.Wpf.Model
{
    public class WindowSetting
    {
        public double Top { get; set; } = 50;
        public double Left { get; set; } = 50;
        public double Width { get; set; } = 1150;
        public double Height { get; set; } = 800;
    }
}
