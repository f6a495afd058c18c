/*
 * Parsed INI data, built from an existing IniData, plus an initially empty list of duplicate
 * section names.
 */
namespace CaltaNia.Models.Assemblies
{
    using IniParser.Model;
    using System.Collections.Generic;

    public class AssembliesData : IniData
    {
        public AssembliesData(IniData ori) : base(ori)
        {
            this.DuplicateSectionNames = new List<string>();
        }

        public IList<string> DuplicateSectionNames { get; set; }
    }

}
