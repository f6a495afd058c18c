/*
 * Holds one job's properties, a path and its assemblies split over four dictionaries, and gives
 * their components plate numbers. HarmonizePlates should run once all four dictionaries and their
 * components are filled, because it numbers only what is present then and overwrites PlateNo on
 * each included component.
 */
namespace CaltaNia.Models.Assemblies
{
    using System.Collections.Generic;
    using System.Linq;

    public class AssembliesJob
    {
        public string Id { get; set; }

        public Dictionary<string, string> Properties { get; set; } = new();

        public Dictionary<string, AssemblyPart> ASM_FAB { get; set; } = new();

        public Dictionary<string, AssemblyPart> CZE_FAB { get; set; } = new();

        public Dictionary<string, AssemblyPart> INT_FAB { get; set; } = new();

        public Dictionary<string, AssemblyPart> WIND_FAB { get; set; } = new();

        public string Path { get; set; }

        public void HarmonizePlates()
        {
            // Three separate counters: plates shared by several components start at PL2000, lone
            // plates at PL3000, and plates with any error at PL4000.
            int stPlateNo = 2000;
            int ngPlateNo = 3000;
            int errorNo = 4000;

            int plateNo;
            foreach (var component in this.ASM_FAB.Values
                .SelectMany(i => i.Components.Values)
                .Union(this.CZE_FAB.Values.SelectMany(i => i.Components.Values))
                .Union(this.INT_FAB.Values.SelectMany(i => i.Components.Values))
                .Union(this.WIND_FAB.Values.SelectMany(i => i.Components.Values))
                .Where(component => component.Type != "WB" && component.PlateId != "-")
                .GroupBy(component => component.PlateId))
            {
                // An error outranks sharing. For example, three components on one PlateId, one of
                // them with an Error, all get PL4000, while two clean components sharing a PlateId
                // get PL2000.
                if (component.Any(c => !string.IsNullOrEmpty(c.Error)))
                    plateNo = errorNo++;
                else if (component.Count() > 1)
                    plateNo = stPlateNo++;
                else
                    plateNo = ngPlateNo++;

                foreach (var c in component)
                {
                    c.PlateNo = $"PL{plateNo}";
                }
            }
        }
    }
}
