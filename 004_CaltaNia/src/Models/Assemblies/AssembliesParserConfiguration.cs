/*
 * INI parser settings with an extra flag that allows combined quantities.
 */
namespace CaltaNia.Models.Assemblies
{
    using IniParser.Model.Configuration;

    public class AssembliesParserConfiguration : IniParserConfiguration
    {
        public bool AllowQuantityCombined { get; set; }
    }
}
