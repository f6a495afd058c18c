/*
 * Reads a job folder's name, "<dealer code><number>_<customer>" (e.g. "ABC1234_Smith Barn"), into
 * the dealer code, the job number (the dealer code followed by the digits) and the customer name.
 * A name that starts with digits has the default dealer code ICON and the digits alone as number.
 */
using System.Text.RegularExpressions;

namespace ALTENOR.Common.Helpers
{
    public static class JobFolderHelper
    {
        public const string DefaultDealerCode = "ICON";

        private static readonly Regex FolderNameRegex =
            new(@"(?<DealerCode>[a-zA-Z]*)(?<JobNumber>\d+)_?(?<CustomerName>.*)");

        /// <summary>
        /// A name without digits gives empty strings, which no job on the server matches.
        /// </summary>
        public static (string DealerCode, string JobNumber, string CustomerName) Parse(string folderName)
        {
            var match = FolderNameRegex.Match(folderName ?? string.Empty);
            if (!match.Success)
            {
                return (string.Empty, string.Empty, string.Empty);
            }

            string dealerCode = match.Groups["DealerCode"].Value;
            string number = match.Groups["JobNumber"].Value;
            string customerName = match.Groups["CustomerName"].Value.Trim();

            if (string.IsNullOrEmpty(dealerCode))
            {
                return (DefaultDealerCode, number, customerName);
            }

            return (dealerCode, dealerCode + number, customerName);
        }
    }
}
