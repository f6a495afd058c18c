/*
 * Scans the DT_METHD.SIZ file in a folder for option lines and reports whether option 21 holds the
 * value 5.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using static System.Convert;

namespace CaltaNia.Services.Siz;

public class DtMethodReader
{
    public const string DtMethodFileName = "DT_METHD.SIZ";
    
    public static bool ReadIsMetric(string folderPath)
    {
        var filename = Path.Combine(folderPath, DtMethodFileName);
        // A matching line starts with a space, a quoted value and two dots, then the option
        // number. For example, " '5' .. 21" gives key 21 with value 5.
        var regEx = new Regex(@"^ '(?<Value>.+)' \.\.\W*(?<Option>\d+).*$", RegexOptions.IgnoreCase);
        var dict = new Dictionary<int, string>();

        if (!File.Exists(filename))
        {
            throw new ApplicationException($"MBS file {filename} not found.");
        }

        using (var r = new StreamReader(filename))
        {
            string line;
            while ((line = r.ReadLine()) != null)
            {
                var match = regEx.Match(line);
                if (match.Success)
                {
                    var key = ToInt32(match.Groups["Option"].Captures[0].Value.Trim());
                    // A repeated option number throws rather than keeping either value.
                    if (dict.ContainsKey(key))
                    {
                        throw new ApplicationException($"MBS file {filename} contains duplicate key {key}.");
                    }
                    dict.Add(key, match.Groups["Value"].Captures[0].Value.Trim());
                }
            }
        }
        
        // A missing option 21, or any value other than exactly 5 after trimming, returns false.
        if (dict.ContainsKey(21) && dict[21] == "5")
        {
            return true;
        }
        
        return false;
    }
}
