/*
 * Carries one minimum depth setting; a new instance starts with the depth at zero.
 */
namespace CaltaNia.Models.Siz
{
    public class DsDgirtSettings
    {
        public double MinDepth { get; set; }
    }
}
