/*
 * Configuration holding a default template name and a set of summary filters, each with a page,
 * description and part lists, and an output value.
 */
namespace CaltaNia.Config
{
	public class ConfigBomSummaryFilter
	{
		public string Page { get; set; }
		public string[] Description { get; set; }
		public string[] Part { get; set; }
		public string Output { get; set; }
	}

	public class Config
	{
		public string DefaultPOTemplate { get; set; }
		public ConfigBomSummaryFilter[] Filters { get; set; }
	}
}
