namespace CaltaNia.Models.Bom
{
    /// <summary>Configuration settings</summary>
    public class Config
    {
        /// <summary>Gets or sets the default purchase order template.</summary>
        public string DefaultPOTemplate { get; set; }

        /// <summary>Gets or sets the filters configuration.</summary>
        public ConfigBomSummaryFilter[] Filters { get; set; }
    }
}
