namespace CaltaNia.Models.Bom
{
    /// <summary>Filter item configuration</summary>
    public class ConfigBomSummaryFilter
    {

        /// <summary>Gets or sets the page.</summary>
        public string Page { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string[] Description { get; set; }

        /// <summary>Gets or sets the part. Leave blank for any</summary>
        public string[] Part { get; set; }

        /// <summary>Gets or sets the output.</summary>
        public string Output { get; set; }
    }
}
