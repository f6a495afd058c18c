/*
 * Pairs a parsed job with a map from file name to that file's duplicate section names, and can
 * render that map as text.
 */
namespace CaltaNia.Models.Assemblies
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class AssembliesJobParseData
    {
        public AssembliesJobParseData(AssembliesJob iniJob, Dictionary<string, IList<string>> duplicateSections)
        {
            AssembliesJob = iniJob;
            DuplicateFileSections = duplicateSections;
        }

        public AssembliesJob AssembliesJob { get; }

        public Dictionary<string, IList<string>> DuplicateFileSections { get; }

        public string GetDuplicateFileSectionsString()
        {
            // A null or empty map gives an empty string; otherwise each file becomes one line,
            // such as "File: a.ini - X, Y".
            if (this.DuplicateFileSections is null || !this.DuplicateFileSections.Any()) return string.Empty;

            StringBuilder sb = new();
            foreach (KeyValuePair<string, IList<string>> i in this.DuplicateFileSections)
                sb.AppendLine($"File: {i.Key} - {string.Join(", ", i.Value)}");
            return sb.ToString();
        }
    }
}
