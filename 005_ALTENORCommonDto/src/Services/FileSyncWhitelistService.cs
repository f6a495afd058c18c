/*
 * The job folder's file rules, by name:
 * - synced: the design program's job files (*.IN, *.OUT, *.INI, *.SIZ, *.TXT, e.g. DESCTRL.IN,
 *   BOM.OUT, SHIP.INI, *_FAB.INI, DS_*.SIZ, snow.txt) and the drawings (*.DXF, *.DWG); names
 *   starting with "~" are editors' temporary copies and are never synced;
 * - watched: the synced job files that the job file parsers read (every synced kind but the
 *   drawings);
 * - drawings: *.DXF and *.DWG; approval drawings are the sheets named "A" and a number (A1.dxf,
 *   A2.dxf, ...), erection drawings all the others.
 * Case is ignored throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ALTENOR.Common.Services
{
    public class FileSyncWhitelistService : IFileSyncWhitelistService
    {
        private static readonly HashSet<string> JobFileExtensions = new(StringComparer.OrdinalIgnoreCase)
        {
            ".in", ".out", ".ini", ".siz", ".txt"
        };

        private static readonly HashSet<string> DrawingExtensions = new(StringComparer.OrdinalIgnoreCase)
        {
            ".dxf", ".dwg"
        };

        public bool IsFileWhitelisted(string fileName)
        {
            return !IsTemporary(fileName) && (IsJobFile(fileName) || IsDrawingFile(fileName));
        }

        public bool IsFileApproved(string fileName)
        {
            return IsDrawingFile(fileName) && IsApprovalSheet(fileName);
        }

        public bool IsFileDrawing(string fileName)
        {
            return IsDrawingFile(fileName) && !IsApprovalSheet(fileName);
        }

        public bool IsFileWatchable(string fileName)
        {
            return !IsTemporary(fileName) && IsJobFile(fileName);
        }

        private static bool IsJobFile(string fileName) => JobFileExtensions.Contains(Path.GetExtension(fileName ?? string.Empty));

        private static bool IsDrawingFile(string fileName) => DrawingExtensions.Contains(Path.GetExtension(fileName ?? string.Empty));

        private static bool IsTemporary(string fileName) => Path.GetFileName(fileName ?? string.Empty).StartsWith('~');

        private static bool IsApprovalSheet(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            return name.Length > 1
                   && char.ToUpperInvariant(name[0]) == 'A'
                   && name.Skip(1).All(char.IsDigit);
        }
    }
}
