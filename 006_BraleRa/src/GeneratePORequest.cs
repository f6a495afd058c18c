/*
 * Holds in one mutable object the inputs used together for one generation run: configuration, job
 * data and info, a BOM summary and its filtered form, text replacements, a shipper with four
 * shipping lookup tables, punches, and the job's identifying strings.
 */
using CaltaNia.Models.Bom;
using CaltaNia.Models.Ship;
using System.Collections.Generic;

namespace BraleRa {
    public class GeneratePORequest {
        /// <summary>
        /// Config, Summary, Shipper, Punches and the four strings start as null. Every other member
        /// starts as a new, empty instance.
        /// </summary>
        public Config Config { get; set; }
        public JobData JobData { get; set; } = new JobData();
        public BomSummary Summary { get; set; }
        public FilteredSummary FilteredSummary { get; set; } = new FilteredSummary();
        public JobInfo JobInfo { get; set; } = new JobInfo();
        public Dictionary<string, string> ReplacementStrings { get; set; } = new Dictionary<string, string>();

        public Shipper Shipper { get; set; }
        public Dictionary<string, string> ShippingInsulation { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> ShippingBuilding { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> ShippingPortPrime { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> ShippingPortSecondary { get; set; } = new Dictionary<string, string>();
        public CaltaNia.Ini.BomPunches Punches { get; set; }
        public string DealerCode { get; set; }
        public string JobNumber { get; set; }
        public string ProjectName { get; set; }
        public string Destination { get; set; }
    }
}
