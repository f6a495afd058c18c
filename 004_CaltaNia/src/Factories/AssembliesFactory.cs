/*
 * Converts INI assembly sections, read through IniParser key collections, into AssemblyPart and
 * ComponentPart objects. BuildComponentPart first reads the known keys, turning inch values into
 * rounded millimetres and pounds into kilograms, and puts any other non-comment key into the
 * part's Properties. It then derives a description from the Type code and moves flange and plate
 * widths onto standard values. Last, it works out the plate id, revised length, weight and surface
 * area, in that order. The order matters because the revised length is looked up from the plate id
 * text, and weight and area both read the revised length. CalculatePlateId can also overwrite the
 * part's dimensions and set StandardItem or Error on the part it is given.
 */
using IniParser.Model;
using CaltaNia.Models.Assemblies;
using CaltaNia.Services.Assemblies;

namespace CaltaNia.Factories
{
    /// <summary>
    /// Every member is static and the class keeps no state, so parts built from different sections
    /// never affect each other.
    /// </summary>
    public class AssembliesFactory
    {
        #region Methods
        /// <summary>
        /// Uses KeyDataCollection of an Assembly section and converts the data to an AssemblyPart with all the common properties.
        /// </summary>
        /// <param name="id">Id of section (ASSM or BOLT)</param>
        /// <param name="keys">KeyDataCollection from section</param>
        /// <returns>An AssemblyPart</returns>
        public static AssemblyPart BuildAssemblyPart(string id, KeyDataCollection keys)
        {
            var assemblyPart = new AssemblyPart() { Id = id };
            // Keys are read in file order, so a repeated Shape, Detail or Quan key overwrites the
            // value set earlier.
            foreach (KeyData key in keys)
            {
                //Skipping commented data in INI
                if (key.KeyName.StartsWith("#"))
                    continue;

                if (key.KeyName == "Shape")
                {
                    assemblyPart.Shape = key.Value;
                    continue;
                }

                if (key.KeyName == "Detail")
                {
                    assemblyPart.Detail = key.Value!;
                    continue;
                }

                if (key.KeyName == "Quan")
                {
                    // Convert.ToInt32 throws a FormatException on non-numeric text, so a bad Quan
                    // value stops the whole section from being read.
                    assemblyPart.Quantity = Convert.ToInt32(key.Value);
                    continue;
                }

                // Any key not matched above, and not starting with "#", is kept in Properties
                // under its own name with its raw text value.
                PopulateUnknownProperties(assemblyPart, key);
            }

            // A shape that isn't in the fabrication map still gets a value, "UNKNOWN", so
            // FabricationType is set on every path.
            if (AssembliesConverter.FabricationTypes.ContainsKey(assemblyPart.Shape))
            {
                assemblyPart.FabricationType = AssembliesConverter.FabricationTypes[assemblyPart.Shape];
            }
            else
            {
                assemblyPart.FabricationType = "UNKNOWN";
            }

            // MemberType is only assigned when a Detail key was read; otherwise it keeps its
            // default value.
            if (!(assemblyPart.Detail is null))
            {
                if (AssembliesConverter.MemberTypes.ContainsKey(assemblyPart.Detail))
                {
                    assemblyPart.MemberType = AssembliesConverter.MemberTypes[assemblyPart.Detail];
                }
                else
                {
                    assemblyPart.MemberType = "UNKNOWN";
                }
            }

            return assemblyPart;

        }

        /// <summary>
        /// Uses KeyDataCollection of an Assembly section and converts the data to an ComponentPart with all the common properties.
        /// </summary>
        /// <param name="id">id of Assembly section of the converted component part (row)</param>
        /// <param name="keys">KeyDataCollection from section</param>
        /// <returns>A ComponentPart</returns>
        public static ComponentPart BuildComponentPart(string id, string assembly, KeyDataCollection keys)
        {
            var componentPart = new ComponentPart() { PartId = id, AssemblyId = assembly };
            foreach (KeyData key in keys)
            {
                // This one commented key is read before the general "#" skip below. If its value
                // isn't an integer, it falls through to that skip and is ignored.
                if (key.KeyName == "#HoleLoc1" && int.TryParse(key.Value, out int holeLoc1))
                {
                    componentPart.HoleLocation1 = holeLoc1;
                    continue;
                }

                //Skipping commented data in INI
                if (key.KeyName.StartsWith("#"))
                    continue;

                //Known properties
                if (key.KeyName == "Mark")
                {
                    componentPart.Mark = key.Value!;
                    continue;
                }

                if (key.KeyName == "Quan")
                {
                    componentPart.Quantity = Convert.ToInt32(key.Value);
                    continue;
                }

                if (key.KeyName == "Type")
                {
                    componentPart.Type = key.Value!;
                    continue;
                }

                // Inches to millimetres, rounded: 8 in × 25.4 = 203.2, which rounds to 203. If the
                // text fails to parse, the key falls through to Properties, so Width stays unset.
                if (key.KeyName == "Width" && double.TryParse(key.Value, out double width))
                {
                    componentPart.Width = Math.Round(width * 25.4);
                    continue;
                }

                if (key.KeyName == "Width1" && double.TryParse(key.Value, out double width1))
                {
                    componentPart.Width1 = Math.Round(width1 * 25.4);
                    continue;
                }

                if (key.KeyName == "Width2" && double.TryParse(key.Value, out double width2))
                {
                    componentPart.Width2 = Math.Round(width2 * 25.4);
                    continue;
                }

                if (key.KeyName == "Thick" && double.TryParse(key.Value, out double thickness))
                {
                    componentPart.Thickness = Math.Round(thickness * 25.4);
                    continue;
                }

                if (key.KeyName == "Length" && double.TryParse(key.Value, out double length))
                {
                    componentPart.Length = Math.Round(length * 25.4);
                    continue;
                }

                if (key.KeyName == "Weight")
                {
                    // Pounds to kilograms, not rounded: 10 lb × 0.45359237 = 4.5359237 kg. Unlike
                    // the dimension keys, bad text here throws instead of falling through.
                    componentPart.WeightKg = Convert.ToDouble(key.Value) * .45359237;
                    continue;
                }

                if (key.KeyName == "HoleDia1")
                {
                    componentPart.HoleDiameter1 = Math.Round(Convert.ToDouble(key.Value) * 25.4);
                    continue;
                }

                if (key.KeyName == "HoleGage1")
                {
                    componentPart.HoleGage1 = Math.Round(Convert.ToDouble(key.Value) * 25.4);
                    continue;
                }

                if (key.KeyName == "EMark")
                {
                    componentPart.EMark = key.Value!;
                    continue;
                }

                PopulateUnknownProperties(componentPart, key);
            }

            // Width must have been parsed by this point, because casting a null double? to double
            // throws InvalidOperationException.
            componentPart.Description = GetDescriptionFromType(componentPart.Type!, (double)componentPart.Width!, componentPart.Width1, componentPart.Width2, componentPart.HoleLocation1);

            //Width needs to be rounded to the nearest standard.
            if (componentPart.Description == "FLANGE")
            {
                //Adjust width based on flange type
                componentPart.Width = AssembliesConverter.AdjustWidthToStandardValues((double)componentPart.Width, new[] { 100, 125, 150, 175, 200, 225, 250, 275, 300 });
            }
            else if (componentPart.Description == "END PLATE" || componentPart.Description == "BASE PLATE" || componentPart.Description == "SPLICE PLATE")
            {
                // End, base and splice plates use a grid from 150 to 300 mm, while flanges use a
                // wider grid that starts at 100 mm.
                componentPart.Width = AssembliesConverter.AdjustWidthToStandardValues((double)componentPart.Width, new[] { 150, 175, 200, 225, 250, 275, 300 });
            }

            // PlateId must come first, since CalculateRevisedLength matches substrings of it.
            // RevisedLength must be set before the weight and area steps, which dereference it.
            componentPart.PlateId = CalculatePlateId(componentPart);
            componentPart.RevisedLength = CalculateRevisedLength(componentPart);
            componentPart.RevisedWeightKg = CalculateRevisedWeight(componentPart);
            componentPart.PlateSurfaceArea = CalculatePlateSurfaceArea(componentPart);

            return componentPart;
        }

        /// <summary>
        /// Area in m² is (2·Width·Thickness + 2·RevisedLength·Thickness + 2·RevisedLength·Width) /
        /// 1,000,000. Example with Width 200, Thickness 20 and RevisedLength 235: 8000 + 9400 +
        /// 94000 = 111400 mm², which gives 0.1114 and rounds to 0.11.
        /// </summary>
        private static double CalculatePlateSurfaceArea(ComponentPart component)
        {
            double? surfaceArea = 0;
            double? webSA = 0;
            double? flangeSA = 0;

            // A web returns zero area without reading any dimension.
            if (component.Type == "WB")
            {
                //webs do not have a plate attached to them.
                return 0;
            }

            var frontBackWidth = 2 * component.Width;
            var frontBackSurfaceArea = frontBackWidth * component.Thickness;

            // RevisedLength is only set for base and splice plates; for other parts its getter
            // falls back to Length.
            var sidesWidth = 2 * component.RevisedLength!.Value;
            var sidesSurfaceArea = sidesWidth * component.Thickness;

            webSA = frontBackSurfaceArea + sidesSurfaceArea;

            var flangesWidth = 2 * component.RevisedLength!.Value;
            var flangesSurfaceArea = flangesWidth * component.Width;

            flangeSA = flangesSurfaceArea;

            double mmConversion = 1000000.00;

            //we want the surface area in m^2.
            surfaceArea = (webSA + flangeSA) / mmConversion;

            // The area is rounded to two decimal places, in square metres.
            return Math.Round((double)surfaceArea!, 2);
        }

        /// <summary>
        /// Looks up the revised length of base and splice plates from their plate id.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static double? CalculateRevisedLength(ComponentPart component)
        {
            double? revisedLength = null;

            if (component.Type == "WB")
            {
                //webs do not have a revised length.
                return revisedLength;
            }

            // Each base plate lookup value is its nominal depth plus 35, which is the upper end of
            // the depth range that CalculatePlateId accepts. For example, "PL250BP200T20" contains
            // "250BP" and so gets 285.
            if (component.Description == "BASE PLATE")
            {
                //Dictionary to find the range of the revised length:
                var map = new Dictionary<string, double>
                {
                    { "200BP", 235 },
                    { "250BP", 285 },
                    { "300BP", 335 },
                    { "350BP", 385 },
                    { "400BP", 435 },
                    { "450BP", 485 },
                    { "500BP", 535 },
                    { "550BP", 585 },
                    { "600BP", 635 },
                    { "650BP", 685 },
                    { "700BP", 735 }
                };

                foreach (string key in map.Keys)
                {
                    // Ids built for non-standard plates put an "X" before "BP" or "SP", so none of
                    // these keys match them and the result stays null.
                    if (component.PlateId!.Contains(key))
                    {
                        revisedLength = map[key];
                        break; //to keep the first match and not override it.
                    }
                }
            }
            else
            if (component.Description == "SPLICE PLATE")
            {
                //Dictionary to find the range of the revised length:
                var map = new Dictionary<string, double>
                {
                    { "200SP", 385 },
                    { "250SP", 435 },
                    { "300SP", 485 },
                    { "350SP", 535 },
                    { "400SP", 585 },
                    { "450SP", 635 },
                    { "500SP", 685 },
                    { "550SP", 735 },
                    { "600SP", 785 },
                    { "650SP", 835 },
                    { "700SP", 885 },
                    { "750SP", 935 },
                    { "800SP", 985 },
                    { "850SP", 1035 },
                    { "900SP", 1085 },
                    { "950SP", 1135 },
                    { "1000SP", 1185 }
                };

                // Each splice plate value is its nominal depth plus 185, the same values as the
                // length table in CalculatePlateId. For example, "PL300SP…" gives 485.
                foreach (string key in map.Keys)
                {
                    if (component.PlateId!.Contains(key))
                    {
                        revisedLength = map[key];
                        break; //to keep the first match and not override it.
                    }
                }
            }

            return revisedLength;
        }

        /// <summary>
        /// Calculates the steel weight in kg from width, thickness and revised length.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        private static double CalculateRevisedWeight(ComponentPart component)
        {
            double? revisedWeightKg = null;

            if (component.Type == "WB")
            {
                //webs do not have a revised weight.
                return 0;
            }

            // Steel density is 7.85e-6 kg/mm³. For 200 × 20 × 235 mm, the volume is 940000 mm³,
            // which gives 7.379 kg and rounds to 7.38.
            double kgmm3 = 0.000007850;

            var flatArea = component.Width! * component.Thickness!;

            var volume = flatArea * component.RevisedLength!.Value;

            var angle = kgmm3;
            revisedWeightKg = volume * angle;

            return Math.Round((double)revisedWeightKg!, 2);
        }

        /// <summary>
        /// Populates the AssemblyPart's Properties dictionary with a KeyData value.
        /// </summary>
        /// <param name="part">Part to populate.</param>
        /// <param name="keyData">The KeyData to transfer to the Properties dictionary</param>
        private static void PopulateUnknownProperties(AssemblyPartBase part, KeyData keyData)
        {
            // The key name is stored exactly as written in the INI file, with no normalisation.
            part.Properties.Add(keyData.KeyName, keyData.Value!);
        }

        /// <summary>
        /// For webs, &amp;&amp; binds tighter than ||, so a web is tapered when either Width1 or
        /// Width2 is present and differs from Width. For example, widths 300, 300 and 450 give
        /// "TAPERED WEB". For EP parts, hole location 2 means a base plate, 4 or more means a
        /// splice plate, and anything else, including null, means an end plate.
        /// </summary>
        public static string GetDescriptionFromType(string type, double width, double? width1, double? width2, int? holeLocation1)
        {
            if (type == "WB")
            {
                if (width1.HasValue && width != width1.Value || width2.HasValue && width != width2.Value)
                    return "TAPERED WEB";
                return "WEB";
            }
            
            return type switch
            {
                "BO" => "FLANGE",
                "BI" => "FLANGE",
                "OF" => "FLANGE",
                "IF" => "FLANGE",
                "EP" => holeLocation1 switch
                {
                    2 => "BASE PLATE",
                    >= 4 => "SPLICE PLATE",
                    _ => "END PLATE",
                },
                "BP" => "END PLATE",
                "BE" => "END PLATE",
                "BW" => "WEB",
                "ST" => "WEB STIFFENER",
                "SS" => "SPLICE STIFFENER",
                "C" => "CAP PLATE",
                "FBC" => "FB CLIP",
                "SLR" => "SLOT BRACE",
                "GC" => "GIRT CLIP",
                "PC" => "PURLIN CLIP",
                "BC" => "BRACE CLIP",
                "IC" => "IF CLIP",
                "EC" => "ES CLIP",
                "ES" => "ES STIFF",
                "SC" => "SPL PLT CLIP",
                "WR" => "SLOT BRACE",
                _ => "UNKNOWN",
            };
        }

        public static string CalculatePlateId(ComponentPart component)
        {
            string dash = "-";
            string plateId = dash;

            if (component.Description == "TAPERED WEB" || component.Description == "WEB")
            {
                // The dimensions are joined with no separators, and any null width adds nothing to
                // the id.
                plateId = $"PL{component.Width}{component.Width1}{component.Width2}{component.Length}{component.Thickness}";
            }

            else if (component.Description == "SPLICE STIFFENER")
            {
                plateId = $"PL{component.Width}ST{component.Length}T{component.Thickness}{component.PartId}";
            }

            else if (component.Description == "FLANGE")
            {
                plateId = $"PL{component.Width}FL{component.Length}T{component.Thickness}";
            }

            else if (component.Description == "GIRT CLIP")
            {
                plateId = $"PL{component.Width}GC{component.Length}T{component.Thickness}";
            }

            else if (component.Description == "END PLATE")
            {
                plateId = $"PL{component.Width}{component.Type}{component.Length}T{component.Thickness}";
            }

            else if (component.Description == "BASE PLATE")
            {
                // A base plate is standard when its Length is within [depth, depth+35] and its
                // Width exactly equals one of the listed widths. For example, Length 235 and Width
                // 200 match depth 200 and give "PL200BP200T20". The depth ranges don't overlap, so
                // at most one depth can match.
                int[] depths = [200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700];
                int[] widths = [150, 175, 200, 225, 250, 300];

                for (int i = 0; i < depths.Length; i++)
                {
                    //"235 matches for depth range in 200BP with tolerance of 35mm"
                    if (component.Length >= depths[i] && component.Length <= (depths[i] + 35))
                    {
                        foreach (int width in widths)
                        {
                            //matches width exactly
                            if (component.Width == width)
                            {
                                plateId = $"PL{depths[i]}BP{width}T{component.Thickness}";
                                component.StandardItem = AssembliesConverter.BasePlateStandardItem(plateId);
                                // This break only leaves the width loop; the depth loop goes on
                                // but can't match again.
                                break;
                            }
                        }
                    }
                }
                // When nothing matched, the id keeps the actual length with an "X" marker, Error
                // is set, and StandardItem is left unchanged.
                if (plateId == dash)
                {
                    plateId = $"PL{component.Length}XBP{component.Width}T{component.Thickness}";
                    component.Error = "Plate does not match standard size.";
                }
            }

            else if (component.Description == "SPLICE PLATE")
            {
                int[] lengths = [385, 435, 485, 535, 585, 635, 685, 735, 785, 835, 885, 935, 985, 1035, 1085, 1135, 1185];
                string[] depthsName = ["200", "250", "300", "350", "400", "450", "500", "550", "600", "650", "700", "750", "800", "850", "900", "950", "1000"];
                // Together, the two conditions below accept lengths from 3 mm under to 5 mm over
                // each table value. For example, Length 488 falls in 482–490, so it matches 485
                // and depth "300". With Thickness 20, StandardItem becomes "SP300-20A".
                int marginTop = 3;
                int marginBottom = 5;

                for (int i = 0; i < lengths.Length; i++)
                {
                    //"385 matches for depth range in 200SP with tolerance of 3mm"
                    if (component.Length >= lengths[i] - marginTop && component.Length <= lengths[i] + marginTop
                        || (component.Length >= lengths[i] && component.Length <= lengths[i] + marginBottom))
                    {
                        //matches width exactly
                        component.StandardItem = $"SP{depthsName[i]}-{component.Thickness}A";
                        plateId = $"PL{depthsName[i]}SP{component.Width}T{component.Thickness}H{component.HoleDiameter1}";
                        // The first matching row wins. The windows are 50 mm apart, so no length
                        // can fall in two of them.
                        break;
                    }
                }

                if (plateId == dash)
                {
                    plateId = $"PL{component.Length}XSP{component.Width}T{component.Thickness}";
                    component.Error = "Plate does not match standard size.";
                }
            }

            else if (component.Description == "BRACE CLIP")
            {
                // Brace clips always get fixed 75 × 75 × 6 dimensions, which replace the parsed
                // values on the part itself, not just in the id.
                component.Width = 75;
                component.Length = 75;
                component.Thickness = 6;
                component.StandardItem = "BC1";
                plateId = $"PL{component.Width}CL{component.Length}T{component.Thickness}";
            }

            else if (component.Description == "SLOT BRACE")
            {
                // Slot braces are also forced to a fixed size, 100 × 100 × 10, and the part's own
                // fields are overwritten.
                component.Width = 100;
                component.Length = 100;
                component.Thickness = 10;
                component.StandardItem = "WR1";
                plateId = $"PL{component.Width}WR{component.Length}T{component.Thickness}";
            }

            else if (component.Description == "WEB STIFFENER")
            {
                //this calculation is only true for W and WeB sections.  Default is that member is W unless otherwise noted.
                var widthList = new List<int> { 50, 65, 75 };
                // Convert.ToInt32 rounds the width, so only widths that round to 50, 65 or 75 get
                // an id. Other web stiffeners keep "-".
                if (widthList.Contains(Convert.ToInt32(component.Width)))
                {
                    plateId = $"PL{component.Width}ST{component.Length}T{component.Thickness}";
                }
            }

            // Descriptions with no branch above, such as CAP PLATE or UNKNOWN, return the plain
            // "-" placeholder.
            return plateId;
        }
        #endregion 
    }
}
