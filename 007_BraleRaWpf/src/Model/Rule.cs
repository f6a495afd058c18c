/*
 * Describes one validation rule: its severity, ID, user-facing texts, free-text conditions and
 * lookups for when it applies and when it passes, and a version number.
 */
namespace BraleRa.Wpf.Model
{
    public class Rule
    {
        public RuleSeverity RuleSeverity { get; set; }
        public string Id { get; set; }
        public string? Description { get; set; }
        public string? Explanation { get; set; } 
        public string? RecommendedFix { get; set; }
        public string? ApplicabilityCondition { get; set; }
        public string? ApplicabilityLookup { get; set; } 
        public string? ValidityCondition { get; set; }
        public string? ValidityLookup { get; set; }

        public int Version { get; set; }
    }
}
