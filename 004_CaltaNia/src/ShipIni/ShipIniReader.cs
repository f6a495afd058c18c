/*
 * Opens ship.ini in the job directory and parses it. The reader is disposed once parsing returns
 * or throws. A missing file makes the StreamReader constructor throw.
 */
using System.IO;

namespace CaltaNia.ShipIni
{
    public class ShipIniReader
    {
        public const string ShipIniFileName = "ship.ini";

        public static Model.Shipper Read(string jobDirectory)
        {
            string fileName = Path.Combine(jobDirectory, ShipIniFileName);
            using (var reader = new StreamReader(fileName))
            {
                var iniParser = new ShipIniParser();
                return iniParser.Parse(reader);
            }
        }

    }
}
