/*
 * Assembly record with identifying fields, a quantity and components keyed by string, on a base
 * that holds free-form string properties.
 */
namespace CaltaNia.Models.Assemblies
{
    using IniParser.Exceptions;
    using System.Collections.Generic;

    public class AssemblyPart : AssemblyPartBase
    {
        public string Id { get; set; }

        public string Shape { get; set; }

        public string Detail { get; set; }

        public string FabricationType { get; set; }

        /// <summary>
        /// Only code in the same compiled assembly can set this.
        /// </summary>
        public int Quantity { get; internal set; }

        public Dictionary<string, ComponentPart> Components { get; set; } = new();

        public string MemberType { get; set; }
    }

    public class AssemblyPartBase
    {
        public Dictionary<string, string> Properties { get; set; } = new();
    }
}
