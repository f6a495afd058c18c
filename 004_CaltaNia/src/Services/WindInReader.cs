/*
 * Turns a Wind.In style INI text file into a WindInModel. ReadWindIn first reads the whole file
 * into a map of section names to key/value pairs with its own line parser. It then hands that map
 * to one parser per part of the model; none of them changes the map, so their order does not
 * matter. The DESIGN and VALUE sections fill typed objects, and LABEL and FORMULA are copied as
 * raw text. Sections named with the prefixes COMPDES:, EWDES-, RFDES-, ROOFDES:, SWDES- and
 * PARTDES: become dictionaries keyed by section name, and missing sections or keys give empty or
 * zero values rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CaltaNia.Models;
using IniParser;
using IniParser.Model;

namespace CaltaNia.Services
{
    public class WindInReader
    {
        /// <summary>
        /// Any failure, including a missing or unreadable file, is rethrown as
        /// InvalidOperationException with the original exception kept as the inner one, so callers
        /// see a single exception type.
        /// </summary>
        public WindInModel ReadWindIn(string filePath)
        {
            var result = new WindInModel();

            try
            {
                // Parse the INI file
                var parsedData = ParseIniFile(filePath);

                // Parse each section
                result.Design = ParseDesignSection(parsedData);
                result.MainValues = ParseValueSection(parsedData);
                result.Labels = ParseLabelSection(parsedData);
                result.Formulas = ParseFormulaSection(parsedData);
                result.ComponentDesign = ParseComponentDesignSections(parsedData);
                result.EndWallDesign = ParseEndWallDesignSections(parsedData);
                result.RoofDesign = ParseRoofDesignSections(parsedData);
                result.SideWallDesign = ParseSideWallDesignSections(parsedData);
                result.PartDesign = ParsePartDesignSections(parsedData);
                result.RoofComponentDesign = ParseRoofComponentDesignSections(parsedData);

                return result;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Error reading Wind.In file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Without a DESIGN section an empty WindDesignInfo is returned. YEAR goes through
        /// GetIntValue, so non-integer text such as "2.5" gives 0.
        /// </summary>
        private WindDesignInfo ParseDesignSection(Dictionary<string, Dictionary<string, string>> sections)
        {
            if (!sections.ContainsKey("DESIGN"))
                return new WindDesignInfo();

            var data = sections["DESIGN"];
            return new WindDesignInfo
            {
                Name = GetValue(data, "NAME"),
                Year = GetIntValue(data, "YEAR"),
                DeflectionLoadRatio = GetDoubleValue(data, "Deflection_Load_Ratio")
            };
        }

        /// <summary>
        /// Section and key names are case-sensitive, so a key written "cpi_p" would not be found
        /// and CpiPositive would stay 0.
        /// </summary>
        private WindMainValues ParseValueSection(Dictionary<string, Dictionary<string, string>> sections)
        {
            if (!sections.ContainsKey("VALUE"))
                return new WindMainValues();

            var data = sections["VALUE"];
            return new WindMainValues
            {
                CpiPositive = GetDoubleValue(data, "Cpi_P"),
                CpiNegative = GetDoubleValue(data, "Cpi_S"),
                ImportanceFactor = GetDoubleValue(data, "I"),
                Slope = GetDoubleValue(data, "Slope"),
                ExposureCategory = GetValue(data, "Exposure"),
                EnclosureClassification = GetValue(data, "Closure"),
                Height = GetDoubleValue(data, "h"),
                VelocityPressureCoefficient = GetDoubleValue(data, "Kh"),
                DirectionalityFactor = GetDoubleValue(data, "Kd"),
                GustEffectFactor = GetDoubleValue(data, "G"),
                BasicWindSpeed = GetDoubleValue(data, "V"),
                ServiceabilityWindSpeed = GetDoubleValue(data, "Vasd"),
                BasicWindPressure = GetDoubleValue(data, "Basic")
            };
        }

        /// <summary>
        /// Returns a copy, so changes by the caller do not reach the parsed map. A missing LABEL
        /// section gives an empty dictionary, never null.
        /// </summary>
        private Dictionary<string, string> ParseLabelSection(Dictionary<string, Dictionary<string, string>> sections)
        {
            return sections.ContainsKey("LABEL") ? new Dictionary<string, string>(sections["LABEL"]) : new Dictionary<string, string>();
        }

        /// <summary>
        /// Same copy rule as the label section, applied to FORMULA.
        /// </summary>
        private Dictionary<string, string> ParseFormulaSection(Dictionary<string, Dictionary<string, string>> sections)
        {
            return sections.ContainsKey("FORMULA") ? new Dictionary<string, string>(sections["FORMULA"]) : new Dictionary<string, string>();
        }

        /// <summary>
        /// The key is the text after "COMPDES:", so section [COMPDES:GIRT] is stored under "GIRT".
        /// A bare [COMPDES:] would be stored under an empty key.
        /// </summary>
        private Dictionary<string, ComponentDesignData> ParseComponentDesignSections(Dictionary<string, Dictionary<string, string>> sections)
        {
            var result = new Dictionary<string, ComponentDesignData>();

            foreach (var section in sections.Where(s => s.Key.StartsWith("COMPDES:")))
            {
                var componentType = section.Key.Substring("COMPDES:".Length);
                result[componentType] = new ComponentDesignData
                {
                    BasicPressure = GetDoubleValue(section.Value, "Basic"),
                    DesignPressure = GetDoubleValue(section.Value, "Press"),
                    DesignSuction = GetDoubleValue(section.Value, "Suct")
                };
            }

            return result;
        }

        /// <summary>
        /// Only names with exactly one colon are kept, so [EWDES-1] and [EWDES-1:A:B] are skipped.
        /// The key rebuilt from the two parts equals the section name: [EWDES-1:GIRT] is stored
        /// under "EWDES-1:GIRT" with component type GIRT.
        /// </summary>
        private Dictionary<string, EndWallDesignData> ParseEndWallDesignSections(Dictionary<string, Dictionary<string, string>> sections)
        {
            var result = new Dictionary<string, EndWallDesignData>();

            foreach (var section in sections.Where(s => s.Key.StartsWith("EWDES-")))
            {
                var parts = section.Key.Split(':');
                if (parts.Length == 2)
                {
                    var endWall = parts[0];
                    var componentType = parts[1];
                    var key = $"{endWall}:{componentType}";

                    result[key] = ParseEndWallComponent(section.Value, componentType);
                }
            }

            return result;
        }

        /// <summary>
        /// Basic, Press and Suct are read for every type. A type not listed in the switch, or one
        /// written in a different letter case, gets only those three and leaves the other members
        /// unset.
        /// </summary>
        private EndWallDesignData ParseEndWallComponent(Dictionary<string, string> data, string componentType)
        {
            var result = new EndWallDesignData
            {
                ComponentType = componentType,
                BasicPressure = GetDoubleValue(data, "Basic"),
                DesignPressure = GetDoubleValue(data, "Press"),
                DesignSuction = GetDoubleValue(data, "Suct")
            };

            // COLUMN, GIRT, JAMB and PANEL read the same two edge keys. WIND gets the CpCg and
            // Cpi_ coefficients, and the brace and numbered wind types get the Surf, End and Start
            // pressures.
            switch (componentType)
            {
                case "COLUMN":
                case "GIRT":
                case "JAMB":
                    result.EdgeSuction = GetDoubleValue(data, "Edge_Suct");
                    result.EdgeSuctionRatio = GetDoubleValue(data, "Edge_Suct_Ratio");
                    break;

                case "PANEL":
                    result.EdgeSuction = GetDoubleValue(data, "Edge_Suct");
                    result.EdgeSuctionRatio = GetDoubleValue(data, "Edge_Suct_Ratio");
                    break;

                case "WIND":
                    result.PressureCoefficients = ParsePressureCoefficients(data);
                    break;

                case "BRACE_WIND_L":
                case "BRACE_WIND_R":
                case "WIND_1_L":
                case "WIND_1_R":
                case "WIND_2_L":
                case "WIND_2_R":
                    result.SurfacePressures = ParseSurfacePressures(data);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Follows the same name rule as end walls, but every roof section gets both surface
        /// pressures and coefficients. MinimumLateralWind is true only for the exact value "Y";
        /// "y", "Yes" or a missing key give false.
        /// </summary>
        private Dictionary<string, RoofDesignData> ParseRoofDesignSections(Dictionary<string, Dictionary<string, string>> sections)
        {
            var result = new Dictionary<string, RoofDesignData>();

            foreach (var section in sections.Where(s => s.Key.StartsWith("RFDES-")))
            {
                var parts = section.Key.Split(':');
                if (parts.Length == 2)
                {
                    var roofType = parts[0];
                    var componentType = parts[1];
                    var key = $"{roofType}:{componentType}";

                    result[key] = new RoofDesignData
                    {
                        ComponentType = componentType,
                        BasicPressure = GetDoubleValue(section.Value, "Basic"),
                        SurfacePressures = ParseSurfacePressures(section.Value),
                        PressureCoefficients = ParsePressureCoefficients(section.Value),
                        MinimumLateralWind = GetValue(section.Value, "MinLatWind") == "Y"
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// Keyed by the text after "ROOFDES:", which is also stored as ComponentType. The Roof key
        /// is read as an extra pressure.
        /// </summary>
        private Dictionary<string, RoofComponentDesignData> ParseRoofComponentDesignSections(Dictionary<string, Dictionary<string, string>> sections)
        {
            var result = new Dictionary<string, RoofComponentDesignData>();

            foreach (var section in sections.Where(s => s.Key.StartsWith("ROOFDES:")))
            {
                var componentType = section.Key.Substring("ROOFDES:".Length);
                result[componentType] = new RoofComponentDesignData
                {
                    ComponentType = componentType,
                    BasicPressure = GetDoubleValue(section.Value, "Basic"),
                    DesignPressure = GetDoubleValue(section.Value, "Press"),
                    DesignSuction = GetDoubleValue(section.Value, "Suct"),
                    RoofPressure = GetDoubleValue(section.Value, "Roof")
                };
            }

            return result;
        }

        /// <summary>
        /// Follows the same two-part name rule as end walls. Every side wall section reads the edge
        /// suction keys as well, whatever its component type.
        /// </summary>
        private Dictionary<string, SideWallDesignData> ParseSideWallDesignSections(Dictionary<string, Dictionary<string, string>> sections)
        {
            var result = new Dictionary<string, SideWallDesignData>();

            foreach (var section in sections.Where(s => s.Key.StartsWith("SWDES-")))
            {
                var parts = section.Key.Split(':');
                if (parts.Length == 2)
                {
                    var wallType = parts[0];
                    var componentType = parts[1];
                    var key = $"{wallType}:{componentType}";

                    result[key] = new SideWallDesignData
                    {
                        ComponentType = componentType,
                        BasicPressure = GetDoubleValue(section.Value, "Basic"),
                        DesignPressure = GetDoubleValue(section.Value, "Press"),
                        DesignSuction = GetDoubleValue(section.Value, "Suct"),
                        EdgeSuction = GetDoubleValue(section.Value, "Edge_Suct"),
                        EdgeSuctionRatio = GetDoubleValue(section.Value, "Edge_Suct_Ratio")
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// Keyed by the text after "PARTDES:", as for component sections.
        /// </summary>
        private Dictionary<string, PartDesignData> ParsePartDesignSections(Dictionary<string, Dictionary<string, string>> sections)
        {
            var result = new Dictionary<string, PartDesignData>();

            foreach (var section in sections.Where(s => s.Key.StartsWith("PARTDES:")))
            {
                var partType = section.Key.Substring("PARTDES:".Length);
                result[partType] = new PartDesignData
                {
                    ComponentType = partType,
                    BasicPressure = GetDoubleValue(section.Value, "Basic"),
                    DesignPressure = GetDoubleValue(section.Value, "Press"),
                    DesignSuction = GetDoubleValue(section.Value, "Suct")
                };
            }

            return result;
        }

        /// <summary>
        /// Collects every key beginning with CpCg or Cpi_, matched case-sensitively, under its own
        /// name. For example, "CpCg_1=0.18" gives an entry of 0.18, and a value that will not parse
        /// is kept as 0.
        /// </summary>
        private Dictionary<string, double> ParsePressureCoefficients(Dictionary<string, string> data)
        {
            var coeffs = new Dictionary<string, double>();

            foreach (var key in data.Keys.Where(k => k.StartsWith("CpCg") || k.StartsWith("Cpi_")))
            {
                coeffs[key] = GetDoubleValue(data, key);
            }

            return coeffs;
        }

        /// <summary>
        /// Collects every key beginning with Surf, End or Start, matched case-sensitively. Values
        /// that will not parse are stored as 0.
        /// </summary>
        private Dictionary<string, double> ParseSurfacePressures(Dictionary<string, string> data)
        {
            var pressures = new Dictionary<string, double>();

            foreach (var key in data.Keys.Where(k => k.StartsWith("Surf") || k.StartsWith("End") || k.StartsWith("Start")))
            {
                pressures[key] = GetDoubleValue(data, key);
            }

            return pressures;
        }

        /// <summary>
        /// Reads the whole file at once. Blank lines and lines starting with ";" are skipped, a
        /// bracketed line opens a section, and key=value lines are stored in the open section.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> ParseIniFile(string filePath)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            var currentSection = "";

            foreach (var line in File.ReadAllLines(filePath))
            {
                var trimmedLine = line.Trim();

                if (string.IsNullOrEmpty(trimmedLine) || trimmedLine.StartsWith(";"))
                    continue;

                // A section that appears twice is merged into the first, with later keys
                // overwriting earlier ones of the same name. A "[]" line gives an empty section
                // name, so the lines after it are ignored until the next header.
                if (trimmedLine.StartsWith("[") && trimmedLine.EndsWith("]"))
                {
                    currentSection = trimmedLine.Substring(1, trimmedLine.Length - 2);
                    if (!result.ContainsKey(currentSection))
                        result[currentSection] = new Dictionary<string, string>();
                }
                else if (trimmedLine.Contains("=") && !string.IsNullOrEmpty(currentSection))
                {
                    // Splits on the first "=" only, so "F=a=b" gives key F and value "a=b".
                    // Key=value lines before any section header are dropped by the test above.
                    var parts = trimmedLine.Split(new[] { '=' }, 2);
                    if (parts.Length == 2)
                    {
                        var key = parts[0].Trim();
                        var value = parts[1].Trim();
                        result[currentSection][key] = value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A missing key gives the empty string unless another default is passed.
        /// </summary>
        private string GetValue(Dictionary<string, string> dict, string key, string defaultValue = "")
        {
            return dict.ContainsKey(key) ? dict[key] : defaultValue;
        }

        private double GetDoubleValue(Dictionary<string, string> dict, string key, double defaultValue = 0.0)
        {
            // A key that is missing or whose value does not parse as a number gives the default of
            // 0.0, so a zero may mean absent. TryParse uses the invariant culture, so the point is
            // always the decimal separator whatever the machine's culture.
            return dict.ContainsKey(key) && double.TryParse(dict[key], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        /// <summary>
        /// int.TryParse here uses the current culture and accepts only whole numbers, so "12.0" or
        /// a missing key gives 0.
        /// </summary>
        private int GetIntValue(Dictionary<string, string> dict, string key, int defaultValue = 0)
        {
            return dict.ContainsKey(key) && int.TryParse(dict[key], out var result) ? result : defaultValue;
        }
    }
}
