/*
 * Reads the color values of the design program's job files. A value may be the bare name, or a
 * code and name in the form the BOM.OUT color list uses ("PW - Polar White"), possibly quoted; the
 * name is returned without code, quotes and surrounding blanks.
 */
using System.Text.RegularExpressions;

namespace ALTENOR.Common.Services
{
    public class MbsColorService : IMbsColorService
    {
        private static readonly Regex CodeAndName = new(@"^\w{2}\s+-\s+(?<Name>.+)$");

        public string GetColorNameFromRaw(string rawValue)
        {
            string value = (rawValue ?? string.Empty).Trim().Trim('"', '\'').Trim();
            var match = CodeAndName.Match(value);
            return match.Success ? match.Groups["Name"].Value.Trim() : value;
        }
    }
}
