namespace BraleRa.Wpf.Enums
{
    /// <summary>
    /// Width and height of a paper size in inches.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PaperSizeAttribute(float width, float height) : Attribute
    {
        public float Width { get; } = width;
        public float Height { get; } = height;
    }
}
