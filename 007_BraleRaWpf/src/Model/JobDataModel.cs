/*
 * Holds a job's identifying details and the URLs of its three linked spreadsheets, with change
 * notification for binding. The spreadsheet IDs are not stored but derived from the URLs.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;
using SpreadsheetUtil;

namespace BraleRa.Wpf.Model
{
    public partial class JobDataModel // the rest (base FolderModel, status, shipping) is in FolderModel.cs
    {
        private string _dealerCode;
        private string _jobNumber;
        private string _customerName;
        private string _sheetsBomUrl;
        private string _sheetsPoUrl;
        private string _sheetsAsmUrl;
        private string _folderId;

        public string DealerCode
        {
            get { return _dealerCode; }
            set { SetProperty(ref _dealerCode, value); }
        }

        public string JobNumber
        {
            get { return _jobNumber; }
            set { SetProperty(ref _jobNumber, value); }
        }

        public string CustomerName
        {
            get { return _customerName; }
            set { SetProperty(ref _customerName, value); }
        }

        /// <summary>
        /// Derived on every read by passing the BOM URL to Util.GetIdFromUrl. SheetsPoId and
        /// SheetsAsmId below do the same with their own URLs, and none of the three has a setter.
        /// </summary>
        public string SheetsId { get { return Util.GetIdFromUrl(_sheetsBomUrl); } }

        public string SheetsBomUrl
        {
            get { return _sheetsBomUrl; }
            set { SetProperty(ref _sheetsBomUrl, value); }
        }

        public string SheetsPoId { get { return Util.GetIdFromUrl(_sheetsPoUrl); } }

        public string SheetsPoUrl
        {
            get { return _sheetsPoUrl; }
            set { SetProperty(ref _sheetsPoUrl, value); }
        }

        public string SheetsAsmId { get { return Util.GetIdFromUrl(_sheetsAsmUrl); } }

        public string SheetsAsmUrl
        {
            get { return _sheetsAsmUrl; }
            set { SetProperty(ref _sheetsAsmUrl, value); }
        }

        /// <summary>
        /// Kept as a string, unlike the Guid folder IDs on the board model.
        /// </summary>
        public string FolderId
        {
            get { return _folderId; }
            set { SetProperty(ref _folderId, value); }
        }
    }
}
