/*
 * Holds four include flags, one each for gages 22, 24, 26 and 28; a new instance has all four set
 * to true.
 */
namespace CaltaNia.Models.Siz
{
    public class DsPanelSettings
    {
        public bool IncludeGage22 { get; set; } = true;
        public bool IncludeGage24 { get; set; } = true;
        public bool IncludeGage26 { get; set; } = true;
        public bool IncludeGage28 { get; set; } = true;
    }
}
