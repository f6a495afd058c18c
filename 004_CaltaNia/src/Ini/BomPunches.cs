/*
 * Builds a lookup from member key to web hole locations, once, at construction, by scanning every
 * component of every member in iniJob.CZE_FAB. Web then answers from that map. For each component,
 * the properties named HoleType with the value "WB" select hole indexes. The values of the
 * matching HoleLoc keys for each index are parsed as numbers and added to the list. Lists from
 * several components of the same member are joined.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CaltaNia.Ini
{
    public interface IBomPunches
    {
        IList<double> Web(string partMark);
    }

    public class BomPunches : IBomPunches
    {
        private Dictionary<string, List<double>> punches;

        public BomPunches(IniJob iniJob)
        {
            punches = ExtractWebPunches(iniJob);
        }

        /// <summary>
        /// An unknown member gets a new empty list. A known member gets the stored list itself, so
        /// adding to the returned list changes later lookups.
        /// </summary>
        public IList<double> Web(string partMark)
        {
            if (!punches.ContainsKey(partMark))
                return new List<double>();

            return punches[partMark];
        }

        private Dictionary<string, List<double>> ExtractWebPunches(IniJob iniJob)
        {
            var dict = new Dictionary<string, List<double>>();

            foreach(var member in iniJob.CZE_FAB.Keys)
            {
                foreach (var iniComponentPart in iniJob.CZE_FAB[member].Components)
                {
                    var props = iniComponentPart.Value.Properties;

                    var punches = new List<double>();

                    var keys = props.Keys.Where(k => k.StartsWith("HoleType") && props[k] == "WB");
                    foreach(var key in keys)
                    {
                        // The index is what is left of the key once "HoleType" is removed. For
                        // example, "HoleType3" with the value "WB" gives "3", which then selects
                        // "HoleLoc3_1", "HoleLoc3_2" and so on. The trailing underscore keeps
                        // "HoleLoc30_1" from matching index 3.
                        string keyIndex = key.Replace("HoleType", string.Empty);
                        var locKeys = props.Keys.Where(k => k.StartsWith("HoleLoc" + keyIndex + "_"));
                        foreach(string locKey in locKeys)
                        {
                            double x;
                            // A value that does not parse in the invariant culture is skipped
                            // without error.
                            if(double.TryParse(props[locKey], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                            {
                                punches.Add(x);
                            }
                        }
                    }

                    // A component with no web punches adds no entry, so a member whose components
                    // have none is absent from the map.
                    if(punches.Count > 0)
                    {
                        if (dict.ContainsKey(member))
                            dict[member].AddRange(punches);
                        else
                            dict.Add(member, punches);
                    }
                }
            }

            return dict;
        }
    }
}
