/*
 * Turns a color value as the design program writes it into the color's name.
 */
namespace ALTENOR.Common.Services
{
    public interface IMbsColorService
    {
        /// <summary>
        /// The color's name, or an empty string when the value names no color.
        /// </summary>
        string GetColorNameFromRaw(string rawValue);
    }
}
