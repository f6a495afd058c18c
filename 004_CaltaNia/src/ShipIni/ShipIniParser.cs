/*
 * Reads INI data from the given reader and keeps only the sections whose name contains
 * PIECE:RECORD followed by digits. Each section's keys, with "$" removed, go into a dictionary
 * that is converted into a Piece. Once all sections are read, every piece is categorized, so no
 * returned piece is left Unassigned unless categorization throws.
 */
using IniParser;
using IniParser.Model;
using CaltaNia.ShipIni.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace CaltaNia.ShipIni
{
    public class ShipIniParser
    {
        public Shipper Parse(StreamReader reader)
        {
            var shipper = new Shipper();

            FileIniDataParser sciParser = new FileIniDataParser();

            IniData iniData = sciParser.ReadData(reader);

            foreach (SectionData sectionData in iniData.Sections)
            {
                string sectionName = sectionData.SectionName;

                // The pattern is unanchored, so any section name containing, for example,
                // "PIECE:RECORD12" matches.
                var m = Regex.Match(sectionName, @"PIECE:RECORD\d+");

                if (!m.Success)
                    continue;

                var dict = new Dictionary<string, string>();
                foreach(var key in sectionData.Keys)
                {
                    // Add throws if two keys become equal once "$" is removed, such as "$Mark" and
                    // "Mark".
                    dict.Add(key.KeyName.Replace("$", string.Empty), key.Value);
                }

                Piece p = Extensions.ConvertDictionaryToModel.ConvertToModel<Piece>(dict);

                shipper.Pieces.Add(p);
            }

            var cs = new ShipperCategorizationService();
            cs.CategorizePieces(shipper.Pieces);

            return shipper;
        }
    }
}
