/*
 * Describes the currently opened job folder by name, folder id and sold type.
 */
using ALTENOR.Common.Enums;

namespace BraleRa.Wpf.Model
{
    public class CurrentOpenedJobFolder
    {
        public string? Name { get; set; }
        public Guid FolderId { get; set; }
        public SoldType SoldType { get; set; }
    }
}
