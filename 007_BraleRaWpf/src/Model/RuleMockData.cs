/*
 * Supplies a fixed list of four sample validation rules, built in the constructor. It covers each
 * severity with one Error, two Warning and one Information rule, all at version 1 with placeholder
 * explanation text. The condition and lookup strings are free text that nothing in this class
 * evaluates.
 */
namespace BraleRa.Wpf.Model
{
    public class RuleMockData
    {
        /// <summary>
        /// Declared nullable, but the constructor always fills it, so it is null only if a caller
        /// sets it so.
        /// </summary>
        public List<Rule>? Rules { get; set; }

        public RuleMockData()
        {
            // A fresh list is built for each instance, so changing one instance's rules does not
            // affect another.
            Rules = new List<Rule>
            {
                new ()
                {
                    // Inch marks are escaped double quotes inside the literals, and foot marks use
                    // a typographic apostrophe. Two of the four rules leave RecommendedFix null
                    // and ApplicabilityLookup empty with an "Always" condition, so consumers see
                    // null and empty values there.
                    RuleSeverity = RuleSeverity.Error,
                    Id = "G1001",
                    Description = "Buildings 130’ wide must have flanges >5\".",
                    Explanation = "Example placeholder text... If a building is over 130’ wide, then it must have flanges that are over 5\". Either adjust the flange widths manually or remove the 5\" flange inventory from the files.",
                    RecommendedFix = "Remove 5\" flanges from inventory.",
                    ApplicabilityCondition = "Width >= 130’",
                    ApplicabilityLookup = "DESCTRL Page 6 Line 7",
                    ValidityCondition = "Flange <= 5\"",
                    ValidityLookup = "DESCTRL Page 2 Line 2",
                    Version = 1
                },
                new ()
                {
                    RuleSeverity = RuleSeverity.Warning,
                    Id = "G1002",
                    Description = "Domestic frames should be hot rolled.",
                    Explanation = "Example placeholder text... Example placeholder text... Example placeholder text...",
                    RecommendedFix = "Switch to hot rolled frames.",
                    ApplicabilityCondition = "Vendor is Domestic’",
                    ApplicabilityLookup = "JobCtrl Vendor",
                    ValidityCondition = "Frame Type is not Hot Rolled",
                    ValidityLookup = "DESCTRL Page 14 Line 1-4",
                    Version = 1
                },
                new ()
                {
                    RuleSeverity = RuleSeverity.Information,
                    Id = "S1938",
                    Description = "Rerun job on DESCTRL change.",
                    Explanation = "Example placeholder text... Example placeholder text... Example placeholder text...",
                    RecommendedFix = null,
                    ApplicabilityCondition = "Always",
                    ApplicabilityLookup = string.Empty,
                    ValidityCondition = "JobCtrl.LastRun < DesCtrl.LastModified\"",
                    ValidityLookup = "JobCtrl and DesCtrl",
                    Version = 1
                },
                new ()
                {
                    RuleSeverity = RuleSeverity.Warning,
                    Id = "F1089",
                    Description = "Number of wall fasteners exceeds variance.",
                    Explanation = "Example placeholder text... Example placeholder text... Example placeholder text... Example placeholder text... Example placeholder text... Example placeholder text... Example placeholder text... Example placeholder text... Example placeholder text...",
                    RecommendedFix = null,
                    ApplicabilityCondition = "Always",
                    ApplicabilityLookup = string.Empty,
                    ValidityCondition = "Fastener Count > Calculated Fastener Count x 20%",
                    ValidityLookup = "BOM Fasteners Count Summation",
                    Version = 1
                }
            };
        }
    }
}
