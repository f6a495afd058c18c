using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using IniParser;
using CaltaNia.Extensions;
using CaltaNia.Models.Ship;

namespace CaltaNia.Services.Ship;

public partial class ShipIniParser
{
    /// <summary>
    /// Section names have a PIECE:RECORDXXX naming structure.
    /// </summary>
#if NET7_0_OR_GREATER
    [GeneratedRegex(@"PIECE:RECORD\d+")]
    private static partial Regex PieceRecordSectionRegex();
#else
    private static Regex PieceRecordSectionRegex() => new(@"PIECE:RECORD\d+");
#endif
    
    /// <summary>
    /// Only sections named PIECE:RECORD followed by digits become pieces; every other section in
    /// the file is ignored.
    /// </summary>
    public Shipper Parse(StreamReader reader)
    {
        var data = new FileIniDataParser();
        var ini = data.ReadData(reader);
        
        var shipper = new Shipper();
        
        foreach (var sectionData in ini.Sections)
        {
            var match = PieceRecordSectionRegex().Match(sectionData.SectionName);
            if (match.Success)
            {
                // Convert IniParser section.Keys to Dictionary<string, string>
                var dictionary = new Dictionary<string, string>();
                foreach (var key in sectionData.Keys)
                {
                    // Key names have "$" stripped before model conversion, so "$Part" and "Part"
                    // map to the same property; if both appear in one section, Add throws on the
                    // duplicate.
                    dictionary.Add(key.KeyName.Replace("$", string.Empty), key.Value);
                }

                var piece = dictionary.ConvertToModel<Piece>();
                shipper.Pieces.Add(piece);
            }
        }

        // Categorization runs after every piece is collected, so each returned piece already has
        // its ShipperCategory set.
        var shipperCategorizationService = new ShipperCategorizationService();
        shipperCategorizationService.CategorizePieces(shipper.Pieces);
        
        return shipper;
    }
}
