/*
 * Reads a desload INI file with IniParser into a map from section name to that section's key/value
 * pairs.
 */
using IniParser;
using IniParser.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CaltaNia.Services
{
    public class DesLoadReader
    {
        public static Dictionary<string, Dictionary<string, string>> Read(string desLoadIniPath)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            // The check is case-insensitive and looks only at the file name. For example,
            // "Job1_DesLoad.ini" passes, while a name without "desload" returns null instead of an
            // empty dictionary.
            var filename = Path.GetFileName(desLoadIniPath).ToLower();
            if (!filename.Contains("desload".ToLower()))
            {
                return null;
            }

            // A matching name whose file does not exist yields an empty dictionary.
            if (File.Exists(desLoadIniPath))
            {
                var parser = new FileIniDataParser();
                IniData data = parser.ReadFile(desLoadIniPath);
                foreach (SectionData section in data.Sections)
                {
                    var inner = new Dictionary<string, string>();
                    foreach (KeyData key in section.Keys)
                    {
                        // Uses the indexer, so a repeated key replaces the earlier value.
                        inner[key.KeyName] = key.Value;
                    }
                    result[section.SectionName] = inner;
                }
            }

            return result;
        }
    }
}
