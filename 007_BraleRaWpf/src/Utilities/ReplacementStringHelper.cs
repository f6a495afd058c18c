/*
 * Builds the dictionary of template placeholders, keyed by names such as "_Width", whose values
 * are ReplacementStringEntry objects created or updated through FromDorverio, FromMbs, FromSolrifen or
 * UpdateFromMbs. ConvertToEntries wraps raw strings. ApplyDesCtrlColorValues and
 * ApplyBuildingModelValues then add or update values from the summary and the building model.
 * ApplyColorChoiceValues derives choice and gutter keys from the color keys already present. Apart
 * from ConvertToEntries, each method mutates and returns the same dictionary instance, and returns
 * it untouched when a required argument is null.
 */
using ALTENOR.Common.Services;
using BraleRa.Wpf.Model;
using CaltaNia.Models;

namespace BraleRa.Wpf.Utilities
{
    public class ReplacementStringHelper
    {
        /// <summary>
        /// Null input gives a new empty dictionary. The result uses the default case-sensitive
        /// string comparer, whatever comparer the source had.
        /// </summary>
        public static Dictionary<string, ReplacementStringEntry> ConvertToEntries(Dictionary<string, string> rawStrings)
        {
            if (rawStrings == null)
            {
                return new Dictionary<string, ReplacementStringEntry>();
            }

            return rawStrings.ToDictionary(kvp => kvp.Key, kvp => ReplacementStringEntry.FromDorverio(kvp.Value));
        }

        public static Dictionary<string, ReplacementStringEntry> ApplyDesCtrlColorValues(
            DesCtrlSummary summary,
            Dictionary<string, ReplacementStringEntry> replacementStrings,
            IMbsColorService colorService)
        {
            // Returns the given dictionary, which may itself be null, without changes when any
            // argument is missing.
            if (summary == null || replacementStrings == null || colorService == null)
            {
                return replacementStrings;
            }

            // Apply Desc Ctrl color values from MBS
            // Section 21: Trim Package colors
            TryApplyColorValue(summary, 21, "Wall Color", "_WallColor", replacementStrings, colorService);
            // Section numbers and headers must match the summary exactly; the eave trim header
            // feeds _RoofTrimColor and the jamb trim header feeds _WallTrimColor.
            TryApplyColorValue(summary, 21, "Trim_Color Eave", "_RoofTrimColor", replacementStrings, colorService);
            TryApplyColorValue(summary, 21, "Trim_Color Corner", "_CornerTrimColor", replacementStrings, colorService);
            TryApplyColorValue(summary, 21, "Trim_Color Jamb", "_WallTrimColor", replacementStrings, colorService);

            // Section 22: Roof colors
            TryApplyColorValue(summary, 22, "Roof Color", "_RoofColor", replacementStrings, colorService);

            // Section 30: Gutter and Downspout colors
            TryApplyColorValue(summary, 30, "Color Gutter", "_GutterColor", replacementStrings, colorService);
            // The gutter and downspout colors both come from section 30.
            TryApplyColorValue(summary, 30, "Color Downspout", "_DownspoutsColor", replacementStrings, colorService);

            return replacementStrings;
        }

        /// <summary>
        /// Converts the raw summary value to a color name through the color service. A blank raw
        /// value or blank name leaves any existing entry untouched. An existing entry is updated in
        /// place, otherwise a new MBS entry is added. Any exception is swallowed, so one failed
        /// lookup does not stop the remaining colors.
        /// </summary>
        private static void TryApplyColorValue(
            DesCtrlSummary summary,
            int section,
            string header,
            string replacementKey,
            Dictionary<string, ReplacementStringEntry> replacementStrings,
            IMbsColorService colorService)
        {
            try
            {
                var rawValue = summary.GetString(section, header);
                if (!string.IsNullOrWhiteSpace(rawValue))
                {
                    var colorName = colorService.GetColorNameFromRaw(rawValue);
                    if (!string.IsNullOrWhiteSpace(colorName))
                    {
                        if (replacementStrings.TryGetValue(replacementKey, out var entry))
                        {
                            entry.UpdateFromMbs(colorName);
                        }
                        else
                        {
                            replacementStrings[replacementKey] = ReplacementStringEntry.FromMbs(colorName);
                        }
                    }
                }
            }
            catch
            {
                // Silently ignore if color lookup fails for any reason
            }
        }

        /// <summary>
        /// Writes size, area, pitch and eave-height placeholders derived from the model, updating
        /// existing entries in place and adding missing ones.
        /// </summary>
        public static Dictionary<string, ReplacementStringEntry> ApplyBuildingModelValues(
            BuildingModel model,
            Dictionary<string, ReplacementStringEntry> replacementStrings)
        {
            // Helper functions for formatting
            string Ft(double value) => $"{value:0.#}'";
            // Ft(40) gives "40'" and Ft(12.5) gives "12.5'"; SqFt(40, 60) gives "2400 sq ft";
            // SizeShort truncates, so (40.9, 60, 14) gives "40x60x14"; Pitch(4) gives "4 : 12".
            string SqFt(double w, double r) => $"{w * r:0} sq ft";
            string SizeShort(double w, double t, double v) => $"{(int)w}x{(int)t}x{(int)v}";
            string Pitch(double slope) => $"{slope:0.#} : 12";

            // Both single-slope kinds read "Single slope"; any other roof kind falls back to
            // BuildingType, or "Gable" when that is blank.
            string GetBuildingTypeDisplay(BuildingModel m)
            {
                // Based on RoofType, return a more descriptive string used in the original summary
                return m.RoofType switch
                {
                    RoofKind.SymGable => "Gable",
                    RoofKind.AsymGable => "Asymmetrical",
                    RoofKind.SingleSlopeLeft => "Single slope",
                    RoofKind.SingleSlopeRight => "Single slope",
                    _ => string.IsNullOrWhiteSpace(m.BuildingType) ? "Gable" : m.BuildingType
                };
            }

            double GetMaxEaveHeight(BuildingModel m) => Math.Max(m.LeftEaveHeight, m.RightEaveHeight);

            // The right slope wins unless it is exactly zero.
            double GetSlope(BuildingModel m)
                => m.RightRoofSlope != 0
                   ? m.RightRoofSlope
                   : m.LeftRoofSlope;

            // Width 40, length 60, eaves 14 and 16 and right slope 1 on a gable give "Gable, 40' x
            // 60' x 16' - 1 : 12".
            string BuildingSummary(BuildingModel m)
                => $"{GetBuildingTypeDisplay(m)}, {Ft(m.BuildingWidth)} x {Ft(m.BuildingLength)} x {Ft(GetMaxEaveHeight(m))} - {Pitch(GetSlope(m))}";

            // The local functions above run only when called, so this check still comes before any
            // use of the model.
            if (model == null || replacementStrings == null)
            {
                return replacementStrings;
            }

            double w = model.BuildingWidth;
            double l = model.BuildingLength;

            // Backward compatibility:
            // The original php file use the _EaveHeight replacement string for imported MBS files,
            // and it seems the intent is use the highest level of these heights for the building models.
            // As a compromise, we will set _EaveHeight to the maximum of the two, but also provide the individual heights.
            double eaveHeightLeft = model.LeftEaveHeight;
            // The right eave feeds _BackEaveHeight and the left feeds _FrontEaveHeight.
            double eaveHeightRight = model.RightEaveHeight;
            double height = Math.Max(eaveHeightLeft, eaveHeightRight);

            // Same rule as GetSlope, so _Pitch always agrees with the pitch inside
            // _BuildingSummary.
            double slope = model.RightRoofSlope != 0
                               ? model.RightRoofSlope
                               : model.LeftRoofSlope;

            // Build replacement strings with updated logic
            var updates = new Dictionary<string, string>
            {
                ["_BuildingSummary"] = BuildingSummary(model),
                ["_BuildingSizeShort"] = SizeShort(w, l, height),
                ["_Width"] = Ft(w),
                ["_Length"] = Ft(l),
                ["_SqFt"] = SqFt(w, l),
                ["_Pitch"] = Pitch(slope),
                ["_BackEaveHeight"] = Ft(eaveHeightRight),
                ["_FrontEaveHeight"] = Ft(eaveHeightLeft),
                ["_EaveHeight"] = Ft(height)
            };

            // Update existing entries or create new ones
            foreach (var kvp in updates)
            {
                // Matching keys keep their existing entry object and only change through
                // UpdateFromMbs.
                if (replacementStrings.TryGetValue(kvp.Key, out var entry))
                {
                    entry.UpdateFromMbs(kvp.Value);
                }
                else
                {
                    replacementStrings[kvp.Key] = ReplacementStringEntry.FromMbs(kvp.Value);
                }
            }

            return replacementStrings;
        }

        /// <summary>
        /// Finalizes selector-derived values using already parsed D&amp;C-Ctrl color values.
        /// This is intended to be called after Desc Ctrl colors are parsed.
        /// </summary>
        public static Dictionary<string, ReplacementStringEntry> ApplyColorChoiceValues(
            DesCtrlSummary summary,
            Dictionary<string, ReplacementStringEntry> replacementStrings)
        {
            // The summary may be null here, in which case HasGutters treats the building as having
            // no gutters.
            if (replacementStrings == null)
            {
                return replacementStrings;
            }

            // Null or empty becomes "Need Color", and any casing of "need color" is normalized to
            // that exact text. Whitespace-only values pass through unchanged.
            static string Normalize(string colorValue)
            {
                if (string.IsNullOrEmpty(colorValue) || colorValue.Length <= 0)
                {
                    return "Need Color";
                }

                return colorValue.Equals("Need Color", StringComparison.OrdinalIgnoreCase)
                    ? "Need Color"
                    : colorValue;
            }

            // A missing key yields null, which Normalize turns into "Need Color".
            string GetColorValue(string key)
                => replacementStrings.TryGetValue(key, out ReplacementStringEntry? entry) ? entry.Value : null;

            var roofColor = Normalize(GetColorValue("_RoofColor"));
            var wallColor = Normalize(GetColorValue("_WallColor"));
            var roofTrimColor = Normalize(GetColorValue("_RoofTrimColor"));
            var wallTrimColor = Normalize(GetColorValue("_WallTrimColor"));
            var cornerTrimColor = Normalize(GetColorValue("_CornerTrimColor"));
            var downspoutsColor = Normalize(GetColorValue("_DownspoutsColor"));

            // Choice keys are always replaced with new SOLRIFEN entries rather than updated in place.
            // _GutterColorChoice copies the roof trim color and does not read _GutterColor.
            replacementStrings["_RoofColorChoice"] = ReplacementStringEntry.FromSolrifen(roofColor);
            replacementStrings["_WallColorChoice"] = ReplacementStringEntry.FromSolrifen(wallColor);
            replacementStrings["_RoofTrimColorChoice"] = ReplacementStringEntry.FromSolrifen(roofTrimColor);
            replacementStrings["_WallTrimColorChoice"] = ReplacementStringEntry.FromSolrifen(wallTrimColor);
            replacementStrings["_CornerTrimColorChoice"] = ReplacementStringEntry.FromSolrifen(cornerTrimColor);
            replacementStrings["_GutterColorChoice"] = ReplacementStringEntry.FromSolrifen(roofTrimColor);
            replacementStrings["_DownspoutsColorChoice"] = ReplacementStringEntry.FromSolrifen(downspoutsColor);

            var hasGutters = HasGutters(summary);

            // Without gutters, both NA keys read "N/A" instead of a color.
            if (hasGutters)
            {
                replacementStrings["_GutterColorChoiceNA"] = ReplacementStringEntry.FromSolrifen(roofTrimColor);
                replacementStrings["_DownspoutsColorChoiceNA"] = ReplacementStringEntry.FromSolrifen(downspoutsColor);
            }
            else
            {
                replacementStrings["_GutterColorChoiceNA"] = ReplacementStringEntry.FromSolrifen("N/A");
                replacementStrings["_DownspoutsColorChoiceNA"] = ReplacementStringEntry.FromSolrifen("N/A");
            }

            // With gutters the six values are Included, included, Included, included, Yes and
            // Included. Without them they are empty, empty, Not Included, not included, No and
            // Optional. Downspout keys reuse the same values.
            var gutterIncludedValue = hasGutters ? "Included" : string.Empty;
            var gutterIncludedLower = hasGutters ? "included" : string.Empty;
            var gutterIncludedNot = hasGutters ? "Included" : "Not Included";
            var gutterIncludedNotLower = hasGutters ? "included" : "not included";
            var gutterYesNo = hasGutters ? "Yes" : "No";
            var gutterOptionalIncluded = hasGutters ? "Included" : "Optional";

            replacementStrings["_GutterIncluded"] = ReplacementStringEntry.FromMbs(gutterIncludedValue);
            // Keys that differ only by case stay separate entries only because the dictionary
            // compares case-sensitively; with a case-insensitive comparer the later write would
            // replace the earlier one.
            replacementStrings["_Gutterincluded"] = ReplacementStringEntry.FromMbs(gutterIncludedLower);
            replacementStrings["_GutterIncludedNot"] = ReplacementStringEntry.FromMbs(gutterIncludedNot);
            replacementStrings["_Gutterincludednot"] = ReplacementStringEntry.FromMbs(gutterIncludedNotLower);
            replacementStrings["_GutterYN"] = ReplacementStringEntry.FromMbs(gutterYesNo);
            replacementStrings["_GutterIncludedOptional"] = ReplacementStringEntry.FromMbs(gutterOptionalIncluded);

            replacementStrings["_DownspoutsIncluded"] = ReplacementStringEntry.FromMbs(gutterIncludedValue);
            replacementStrings["_Downspoutsincluded"] = ReplacementStringEntry.FromMbs(gutterIncludedLower);
            replacementStrings["_DownspoutsIncludedNot"] = ReplacementStringEntry.FromMbs(gutterIncludedNot);
            replacementStrings["_Downspoutsincludednot"] = ReplacementStringEntry.FromMbs(gutterIncludedNotLower);
            replacementStrings["_DownspoutsYN"] = ReplacementStringEntry.FromMbs(gutterYesNo);
            replacementStrings["_DownspoutsIncludedOptional"] = ReplacementStringEntry.FromMbs(gutterOptionalIncluded);

            // The base trim choice is a fixed value, independent of the summary.
            replacementStrings["_BaseTrimColorChoice"] = ReplacementStringEntry.FromSolrifen("Typical");

            // Compares the raw roof color before normalization, ignoring case; a missing key
            // counts as not Galvalume.
            var isGalvalume = string.Equals(GetColorValue("_RoofColor"), "Galvalume", StringComparison.OrdinalIgnoreCase);

            replacementStrings["_RoofColorIncluded"] = ReplacementStringEntry.FromSolrifen(isGalvalume ? string.Empty : "Included");
            // Galvalume roofs get "Galvalume" and an empty _RoofColorIncluded. Any other roof gets
            // a line of underscores as a blank and "Included".
            replacementStrings["_RoofGalvalumeBlank"] = ReplacementStringEntry.FromSolrifen(isGalvalume ? "Galvalume" : "_______________________________________");

            return replacementStrings;
        }

        /// <summary>
        /// True when the front and back side-wall gutter lengths in section 30 sum to more than
        /// zero: 60 and 0 give true, 0 and 0 give false. A null summary or any read error gives
        /// false.
        /// </summary>
        private static bool HasGutters(DesCtrlSummary summary)
        {
            if (summary == null)
            {
                return false;
            }

            try
            {
                var frontSW = summary.GetDouble(30, "Gutter_Length Front_SW");
                var backSW = summary.GetDouble(30, "Gutter_Length Back_SW");
                return (frontSW + backSW) > 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
