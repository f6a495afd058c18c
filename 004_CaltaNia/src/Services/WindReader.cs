using System.Collections.Generic;
using System.IO;
using IniParser;
using IniParser.Model;

namespace CaltaNia.Services
{
    /// <summary>
    /// Reads any INI file into a section-to-key-to-value map using the ini-parser library, without
    /// mapping it to a model.
    /// </summary>
    public class WindReader
    {
        public static Dictionary<string, Dictionary<string, string>> Read(string windFilePath)
        {
            var parser = new FileIniDataParser();
            var output = new Dictionary<string, Dictionary<string, string>>();

            // Returns null when the file name does not contain "wind" in any case, but returns an
            // empty map when the name matches and the file does not exist; callers have to handle
            // both results.
            if (!Path.GetFileName(windFilePath).ToLower().Contains("wind".ToLower()))
                return null;

            if (File.Exists(windFilePath))
            {
                // Parse the file as a whole.
                var data = parser.ReadFile(windFilePath);

                // Sections represent the CategoryKeys.

                // Keys represent components.

                // Values represent the correct number we'll need to use in other operations.

                // Iterate through the sections (these are the categories)
                foreach (var section in data.Sections)
                {
                    // Create the dictionary for this section.
                    Dictionary<string, string> sectionDataDict = [];

                    // Iterate through the keys (everything in each category)
                    foreach (var key in section.Keys)
                    {
                        // Add this pairing to the section dictionary.
                        sectionDataDict[key.KeyName] = key.Value;
                    }

                    output[section.SectionName] = sectionDataDict;
                }
            }

            // Return this
            return output;
        }
    }
}
