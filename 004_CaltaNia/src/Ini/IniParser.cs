using IniParser;
using IniParser.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaltaNia.Ini {
    public class IniJob {
        public string Id { get; set; }
        public string Path { get; set; }

        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();

        public IniJob() {
        }

        public Dictionary<string, IniAssemblyPart> ASM_FAB { get; set; } = new Dictionary<string, IniAssemblyPart>();
        public Dictionary<string, IniAssemblyPart> CZE_FAB { get; set; } = new Dictionary<string, IniAssemblyPart>();
        public Dictionary<string, IniAssemblyPart> INT_FAB { get; set; } = new Dictionary<string, IniAssemblyPart>();
        public Dictionary<string, IniAssemblyPart> WIND_FAB { get; set; } = new Dictionary<string, IniAssemblyPart>();


        public void HarmonizePlates() {

            var mainCount = 2000;
            var duplicateCount = 3000;
            var errorCount = 4000;

            var wmComponents = ASM_FAB.Values.SelectMany(i => i.Components.Values)
                                .Union(CZE_FAB.Values.SelectMany(i => i.Components.Values))
                                .Union(INT_FAB.Values.SelectMany(i => i.Components.Values))
                                .Union(WIND_FAB.Values.SelectMany(i => i.Components.Values))
                                .Where(component => component.Type != "WB" && component.PlateId != "-")
                                .GroupBy(component => component.PlateId);

            foreach (var plateComponents in wmComponents) {
                int plateNumber;
                if (plateComponents.Any(c => !string.IsNullOrEmpty(c.Error))) {
                    plateNumber = errorCount++;
                } else if (plateComponents.Count() > 1) {
                    plateNumber = mainCount++;
                } else {
                    plateNumber = duplicateCount++;
                }
                foreach (var component in plateComponents) {
                    component.PlateNo = string.Format("PL{0}", plateNumber);
                }
            }
        }
    }


    // Older copies of IniAssemblyPart, IniComponentPart and IniPart, left out of the build: the
    // readers use the ones in IniModelClasses.cs, whose RevisedLength falls back to Length.
#if INI_PARSER_PART_COPIES
    public class IniAssemblyPart : IniPart {
        public string Shape { get; set; }
        public string Detail { get; set; }

        public string FabricationType { get; set; }
        public string MemberType { get; set; }


        public Dictionary<string, IniComponentPart> Components { get; set; } = new Dictionary<string, IniComponentPart>();
    }


    public class IniComponentPart : IniPart {
        public string PlateNo { get; set; }
        public string PartId { get; set; }
        public string AssemblyId { get; set; }
        public string Mark { get; set; }
        public string Type { get; set; }
        public double Width { get; set; }
        public double? Width1 { get; set; }
        public double? Width2 { get; set; }
        public double Thickness { get; set; }
        public double Length { get; set; }
        public double WeightKg { get; set; }
        public double HoleDiameter1 { get; set; }
        public double HoleGage1 { get; set; }
        public int? HoleLocation1 { get; set; }
        public string Description { get; set; }
        public string EMark { get; set; }

        public string StandardItem { get; set; }
        public double? RevisedLength { get; set; }
        public double RevisedWeightKg { get; set; }
        public string PlateId { get; set; }
        public double PlateSurfaceArea { get; set; }
    }


    public class IniPart {
        public string Id { get; set; }
        public string Error { get; set; }
        public int Quantity { get; set; }

        public IniPart() {
            Properties = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Properties { get; set; }
    }
#endif


    public class IniConverter {
        public static readonly Dictionary<string, string> FabricationTypes = new Dictionary<string, string>() {
            { "W", "BUILT-UP MEMBER" },
            { "T", "TUBE MEMBER" },
            { "P", "PIPE MEMBER" },
            { "R", "HOT ROLLED MEMBER" },
            { "C", "CEE MEMBER" },
            { "Z", "ZEE MEMBER" },
            { "D", "BACK TO BACK CEE MEMBER" },
            { "O", "OPEN CHANNEL" }
        };

        public static readonly Dictionary<string, string> MemberTypes = new Dictionary<string, string>() {
            { "C", "COLUMN" },
            { "R", "RAFTER" }
        };

        public static readonly Dictionary<string, string> BasePlateStandardItems = new Dictionary<string, string>() {
            { "PL200BP150T12", "BP200" },
            { "PL250BP150T12", "BP250" },
            { "PL300BP150T12", "BP300" },
            { "PL350BP150T12", "BP350" },
            { "PL400BP150T12", "BP400" },
            { "PL450BP150T12", "BP450" },
            { "PL500BP150T12", "BP500" },
            { "PL550BP150T12", "BP550" },
            { "PL600BP150T12", "BP600" }
        };

        public static double AdjustWidthToStandardValues(double width, int[] standardValues) {
            foreach (var value in standardValues) {
                if (Math.Abs(value - width) <= 1) {
                    return value;
                }
            }
            return width;
        }

        public static string BasePlateStandardItem(string plateId) {
            if (plateId == null)
                return null;

            if (BasePlateStandardItems.ContainsKey(plateId)) {
                return BasePlateStandardItems[plateId];
            }

            return null;
        }
    }


    public class IniFactory {
        public static IniAssemblyPart BuildAssemblyPart(string id, KeyDataCollection keys) {
            var assemblyPart = new IniAssemblyPart { Id = id };
            foreach (var key in keys) {
                if (key.KeyName.StartsWith("#"))
                    continue;

                if (key.KeyName == "Shape") {
                    assemblyPart.Shape = key.Value;

                } else if (key.KeyName == "Detail") {
                    assemblyPart.Detail = key.Value;

                } else if (key.KeyName == "Quan") {
                    assemblyPart.Quantity = Convert.ToInt32(key.Value);

                } else {
                    PopulateUnknownProperties(assemblyPart, key);
                }
            }

            if (assemblyPart.Shape != null && IniConverter.FabricationTypes.ContainsKey(assemblyPart.Shape)) {
                assemblyPart.FabricationType = IniConverter.FabricationTypes[assemblyPart.Shape];
            } else {
                assemblyPart.FabricationType = "UNKNOWN";
            }

            if (assemblyPart.Detail != null) {
                if (IniConverter.MemberTypes.ContainsKey(assemblyPart.Detail)) {
                    assemblyPart.MemberType = IniConverter.MemberTypes[assemblyPart.Detail];
                } else {
                    assemblyPart.MemberType = "UNKNOWN";
                }
            }
            return assemblyPart;
        }

        public static IniComponentPart BuildComponentPart(string id, string assembly, KeyDataCollection keys) {
            var componentPart = new IniComponentPart { PartId = id, AssemblyId = assembly };

            foreach (var key in keys) {
                if (key.KeyName == "#HoleLoc1" && Int32.TryParse(key.Value, out var value)) {
                    componentPart.HoleLocation1 = value;
                } else if (key.KeyName.StartsWith("#")) {
                    continue;
                } else if (key.KeyName == "Mark") {
                    componentPart.Mark = key.Value;
                } else if (key.KeyName == "Quan") {
                    componentPart.Quantity = Convert.ToInt32(key.Value);
                } else if (key.KeyName == "Type") {
                    componentPart.Type = key.Value;
                } else if (key.KeyName == "Width" && Double.TryParse(key.Value, out var widthValue)) {
                    componentPart.Width = Math.Round(widthValue * 25.4);
                } else if (key.KeyName == "Width1" && Double.TryParse(key.Value, out var width1Value)) {
                    componentPart.Width1 = Math.Round(width1Value * 25.4);
                } else if (key.KeyName == "Width2" && Double.TryParse(key.Value, out var width2Value)) {
                    componentPart.Width2 = Math.Round(width2Value * 25.4);
                } else if (key.KeyName == "Thick" && Double.TryParse(key.Value, out var thicknessValue)) {
                    componentPart.Thickness = Math.Round(thicknessValue * 25.4);
                } else if (key.KeyName == "Length" && Double.TryParse(key.Value, out var lengthValue)) {
                    componentPart.Length = Math.Round(lengthValue * 25.4);
                } else if (key.KeyName == "Weight") {
                    componentPart.WeightKg = Convert.ToDouble(key.Value) * 0.45359237;
                } else if (key.KeyName == "HoleDia1") {
                    componentPart.HoleDiameter1 = Math.Round(Convert.ToDouble(key.Value) * 25.4);
                } else if (key.KeyName == "HoleGage1") {
                    componentPart.HoleGage1 = Math.Round(Convert.ToDouble(key.Value) * 25.4);
                } else if (key.KeyName == "EMark") {
                    componentPart.EMark = key.Value;
                } else {
                    PopulateUnknownProperties(componentPart, key);
                }
            }
            componentPart.Description = GetDescriptionFromType(componentPart.Type, componentPart.Width, componentPart.Width1, componentPart.Width2, componentPart.HoleLocation1);
            if (componentPart.Description == "FLANGE") {
                componentPart.Width = IniConverter.AdjustWidthToStandardValues(componentPart.Width, new int[] { 100, 125, 150, 175, 200, 225, 250, 275, 300 });
            } else if (componentPart.Description == "END PLATE" || componentPart.Description == "BASE PLATE" || componentPart.Description == "SPLICE PLATE") {
                componentPart.Width = IniConverter.AdjustWidthToStandardValues(componentPart.Width, new int[] { 150, 175, 200, 225, 250, 275, 300});
            }
            componentPart.PlateId = CalculatePlateId(componentPart);
            componentPart.RevisedLength = CalculateRevisedLength(componentPart);
            componentPart.RevisedWeightKg = CalculateRevisedWeight(componentPart);
            componentPart.PlateSurfaceArea = CalculatePlateSurfaceArea(componentPart);

            return componentPart;
        }


        static double CalculatePlateSurfaceArea(IniComponentPart component) {
            if (component.Type == "WB")
                return 0;

            return Math.Round(
                  (2 * component.Width * component.Thickness
                  + 2 * component.RevisedLength.Value * component.Thickness
                  + 2 * component.RevisedLength.Value * component.Width) / 1000000, 2);

        }

        public static double? CalculateRevisedLength(IniComponentPart component) {
            if (component.Type == "WB")
                return null;

            if (component.Description == "BASE PLATE") {
                var baseplateSizes = new Dictionary<string, double> {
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
                foreach (var size in baseplateSizes.Keys) {
                    if (component.PlateId.Contains(size)) {
                        return baseplateSizes[size];
                    }
                }

            } else if (component.Description == "SPLICE PLATE") {
                var spliceSizes = new Dictionary<string, double> {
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
                    { "1000SP", 1185 },
                };
                foreach (var size in spliceSizes.Keys) {
                    if (component.PlateId.Contains(size)) {
                        return spliceSizes[size];
                    }
                }
            }
            return null;
        }


        static double CalculateRevisedWeight(IniComponentPart component) {
            if (component.Type == "WB")
                return 0;

            var weightConstant = 0.000007850;
            return Math.Round(component.Width * component.Thickness * component.RevisedLength.Value * weightConstant, 2);
        }


        private static void PopulateUnknownProperties(IniPart part, KeyData keyData) {
            part.Properties.Add(keyData.KeyName, keyData.Value);
        }

        public static string GetDescriptionFromType(string type, double width, double? width1, double? width2, int? holeLocation1) {
            if (type == "WB") {
                if ((width1 != null && width != width1.Value) || (width2 != null && width != width2.Value))
                    return "TAPERED WEB";
                return "WEB";
            }
            switch (type) {
                case "BO":
                case "BI":
                case "OF":
                case "IF":
                    return "FLANGE";
                case "EP":
                    if (holeLocation1 == 2)
                        return "BASE PLATE";
                    if (holeLocation1 >= 4)
                        return "SPLICE PLATE";
                    return "END PLATE";
                case "BP":
                case "BE":
                    return "END PLATE";
                case "BW":
                    return "WEB";
                case "ST":
                    return "WEB STIFFENER";
                case "SS":
                    return "SPLICE STIFFENER";
                case "C":
                    return "CAP PLATE";
                case "FBC":
                    return "FB CLIP";
                case "SLR":
                    return "SLOT BRACE";
                case "GC":
                    return "GIRT CLIP";
                case "PC":
                    return "PURLIN CLIP";
                case "BC":
                    return "BRACE CLIP";
                case "IC":
                    return "IF CLIP";
                case "EC":
                    return "ES CLIP";
                case "ES":
                    return "ES STIFF";
                case "SC":
                    return "SPL PLT CLIP";
                case "WR":
                    return "SLOT BRACE";
                default:
                    return "UNKNOWN";
            }
        }


        public static string CalculatePlateId(IniComponentPart component) {
            var noId = "-";
            var plateId = noId;

            if (component.Description == "TAPERED WEB" || component.Description == "WEB") {
                plateId = $"PL{component.Width}{component.Width1}{component.Width2}{component.Length}{component.Thickness}";
            } else if (component.Description == "SPLICE STIFFENER") {
                plateId = $"PL{component.Width}ST{component.Length}T{component.Thickness}{component.PartId}";
            } else if (component.Description == "FLANGE") {
                plateId = $"PL{component.Width}FL{component.Length}T{component.Thickness}";
            } else if (component.Description == "GIRT CLIP") {
                plateId = $"PL{component.Width}GC{component.Length}T{component.Thickness}";
            } else if (component.Description == "END PLATE") {
                plateId = $"PL{component.Width}{component.Type}{component.Length}T{component.Thickness}";
            } else if (component.Description == "BASE PLATE") {
                var lengths = new [] { 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700 };
                var widths = new[] { 150, 175, 200, 225, 250, 300 };
                for (int i = 0; i < lengths.Length; i++) {
                    if (component.Length >= lengths[i] && component.Length <= (lengths[i] + 35)) {
                        foreach (var width in widths) { 
                            if (component.Width == width) {
                                plateId = $"PL{lengths[i]}BP{width}T{component.Thickness}";
                                component.StandardItem = IniConverter.BasePlateStandardItem(plateId);
                                break;
                            }
                        }
                    }
                }
                if (plateId == noId) {
                    plateId = $"PL{component.Length}XBP{component.Width}T{component.Thickness}";
                    component.Error = "Plate does not match standard size.";
                }

            } else if (component.Description == "SPLICE PLATE") {
                var lengths = new[] { 385, 435, 485, 535, 585, 635, 685, 735, 785, 835, 885, 935, 985, 1035, 1085, 1135, 1185 };
                var names = new[] { "200", "250", "300", "350", "400", "450", "500", "550", "600", "650", "700", "750", "800", "850", "900", "950", "1000" };
                var lengthTolerance = 3;
                var lengthPlusTolerance = 5;
                for (int i = 0; i < lengths.Length; i++) {
                    if ((component.Length >= lengths[i] - lengthTolerance && component.Length <= lengths[i] + lengthTolerance)
                        || (component.Length >= lengths[i] && component.Length <= lengths[i] + lengthPlusTolerance)) {
                        component.StandardItem = $"SP{names[i]}-{component.Thickness}A";
                        plateId = $"PL{names[i]}SP{component.Width}T{component.Thickness}H{component.HoleDiameter1}";
                        break;
                    }
                }
                if (plateId == noId) {
                    plateId = $"PL{component.Length}XSP{component.Width}T{component.Thickness}";
                    component.Error = "Plate does not match standard size.";
                }
            } else if (component.Description == "BRACE CLIP") {
                component.Width = 75;
                component.Length = 75;
                component.Thickness = 6;
                component.StandardItem = "BC1";
                plateId = $"PL{component.Width}CL{component.Length}T{component.Thickness}";
            } else if (component.Description == "SLOT BRACE") {
                component.Width = 100;
                component.Length = 100;
                component.Thickness = 10;
                component.StandardItem = "WR1";
                plateId = $"PL{component.Width}WR{component.Length}T{component.Thickness}";
            } else if (component.Description == "WEB STIFFENER") {
                var stiffenerNames = new List<int> { 50, 65, 75 };
                if (stiffenerNames.Contains(Convert.ToInt32(component.Width))) {
                    plateId = $"PL{component.Width}ST{component.Length}T{component.Thickness}";
                }
            }

            return plateId;
        }
    }
}
