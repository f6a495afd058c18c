using System;
using System.Collections.Generic;
using System.Globalization;
using CaltaNia.Models.Assemblies;
using System.Linq;


namespace CaltaNia.Services.Assemblies
{
	/// <summary>
	/// Collects web punch locations once, at construction, and then answers lookups by part mark.
	/// </summary>
	public class BomGeneratePunches : IBomGeneratePunches
    {
		private Dictionary<string, List<double>> punches;

		public BomGeneratePunches(AssembliesJob iniJob)
		{
            
            this.punches = this.ExtractWebPunches(iniJob);
		}

		public IList<double> Web(string partMark)
		{
			// An unknown mark returns a new empty list rather than null, so callers can always
			// iterate.
			if (!this.punches.ContainsKey(partMark))
			{
				return new List<double>();
			}

			// The stored list itself is returned, so changes made by a caller show up in later
			// lookups.
			return this.punches[partMark];
		}


        /// <summary>
        /// Extract the web punches from the parsed SHIP.INI
        /// 
        /// The punch will be labelled something like this
        /// 
        /// HoleType6               = WB
        /// HoleLoc6_1              = 37.14
        /// HoleLoc6_2              = 473.40
        /// HoleLoc6_3              = 810.00
        /// HoleLoc6_4              = 1146.60
        /// HoleLoc6_5              = 1582.86
        /// HoleLoc6_6              = 1619.64 
        /// </summary>
        /// <param name="iniJob"></param>
        /// <returns></returns>
        private Dictionary<string, List<double>> ExtractWebPunches(AssembliesJob iniJob)
		{
			var punches = new Dictionary<string, List<double>>();
			// The result is keyed by the CZE_FAB entry key, not by each component's own key.
			foreach (var czeFabKey in iniJob.CZE_FAB.Keys)
			{
				foreach (var component in iniJob.CZE_FAB[czeFabKey].Components)
				{
					var properties = component.Value.Properties;
					var memberLocations = new List<double>();
					// Only hole groups whose type value is exactly "WB" are used; the comparison
					// is case-sensitive.
					var holeTypes = properties.Keys.Where(k => k.StartsWith("HoleType") && properties[k] == "WB");
					foreach (var holeType in holeTypes)
					{
						// Need to trim the "HoleType" from propertyName
						var index = holeType.Replace("HoleType", string.Empty);

						// The trailing underscore keeps index 1 from also picking up HoleLoc10_
						// and similar keys.
						var memberLocationProperties = properties.Keys.Where(k => k.StartsWith($"HoleLoc{index}_"));
						foreach (var locationKey in memberLocationProperties)
						{
							// Values that do not parse as numbers are skipped without any error.
							if (double.TryParse(properties[locationKey], NumberStyles.Float, CultureInfo.InvariantCulture, out var location))
							{
								memberLocations.Add(location);
							}
						}
					}

					if (memberLocations.Count > 0)
					{
						// A second component under the same CZE_FAB key adds its web punches to the
						// same list.
						if (punches.TryGetValue(czeFabKey, out var existing))
						{
							existing.AddRange(memberLocations);
						}
						else
						{
							punches.Add(czeFabKey, memberLocations);
						}
					}
				}
			}

			return punches;
		}
	}
}
