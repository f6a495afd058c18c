/*
 * Main window that links a job folder on disk to BOM, PO and plate spreadsheet actions. The
 * constructor loads the JSON config, builds a FileWatcher bound to both grids, then opens a
 * starting folder. SetJobFolder is the hub: it reloads bralera.ini from the folder into jobData,
 * parses dealer code, job number and project name from the folder name into the text boxes, shows
 * building size read from DesCtrl.IN, and restarts the watcher. Text box edits and accepted
 * Generate dialogs write jobData back to bralera.ini in whatever folder lbJobFolder currently
 * shows.
 */
using CaltaNia.Models;
using CaltaNia.Models.Bom;
using CaltaNia.Services;
using CaltaNia.Library;
using CaltaNia.Ini;
using CaltaNia.Models.Ship;
using Newtonsoft.Json;
using SpreadsheetUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BraleRa {
    public partial class Form1 : Form {
        /// <summary>
        /// Deserialized from config-bom-summary.json before anything else, then shared with the
        /// FileWatcher and each PO request.
        /// </summary>
        Config config;
        /// <summary>
        /// Built once in the constructor, pointed at a new folder by each SetJobFolder call, and
        /// disposed when the form closes.
        /// </summary>
        private readonly FileWatcher fw;
        /// <summary>
        /// Replaced with a fresh instance by LoadJobData on every folder switch; the Generate
        /// dialogs receive this same instance in their requests.
        /// </summary>
        private JobData jobData = new JobData();

        public Form1() {
            InitializeComponent();
            // Must run before the FileWatcher is built because the watcher takes config; a missing
            // or unparsable file throws out of the constructor.
            LoadConfig();
            fw = new FileWatcher(config, dgBom, dgFiltered);

            // Off so the grids show only the designer columns, which bind through DataPropertyName
            // (Name, TotalCost, Category, LengthStandardized and so on).
            dgBom.AutoGenerateColumns = false;
            dgFiltered.AutoGenerateColumns = false;

            // Runs last because SetJobFolder calls fw.Start.
            SetJobFolder(GetFolderName());
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);
            fw.Dispose();
        }

        private void LoadConfig() {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config-bom-summary.json");
            string jsonString = File.ReadAllText(fileName);
            config = JsonConvert.DeserializeObject<Config>(jsonString);
        }

        /// <summary>
        /// Order matters: the label is set first because LoadJobData builds the ini path from
        /// lbJobFolder.Text.
        /// </summary>
        private void SetJobFolder(string folder) {
            lbJobFolder.Text = folder;
            LoadJobData();
            DirectoryInfo dir = new DirectoryInfo(folder);
            string name = dir.Name;

            // Regex.Match searches anywhere in the name, so it succeeds whenever the name contains
            // a digit. "ABC1234_Shop" gives "ABC", "1234", "Shop"; ProjectName stops at
            // whitespace, so "1234_New Shop" gives project "New".
            Match m = Regex.Match(name, @"(?<DealerCode>[a-zA-Z]*)(?<JobNumber>\d+)_?(?<ProjectName>\S*)");
            if (m.Success) {
                string dealerCodeValue = m.Groups["DealerCode"].Value;
                string jobNumberValue = m.Groups["JobNumber"].Value;
                string projectNameValue = m.Groups["ProjectName"].Value;

                // With no letter prefix a fixed dealer code is filled in and the job number is the
                // digits alone; with a prefix the job number keeps it, e.g. "ABC1234".
                if (string.IsNullOrEmpty(dealerCodeValue)) {
                    tbDealerCode.Text = "ICON";
                    tbJobNumber.Text = jobNumberValue;
                }
                else {
                    tbDealerCode.Text = dealerCodeValue;
                    tbJobNumber.Text = dealerCodeValue + jobNumberValue;
                }

                // Each of these assignments fires TextChanged when the text differs, and each
                // handler saves, so bralera.ini's Project values are replaced by the ones parsed
                // from the folder name.
                tbProjectName.Text = projectNameValue;
            }
            else {
                tbDealerCode.Text = string.Empty;
                tbJobNumber.Text = string.Empty;
                tbProjectName.Text = string.Empty;
            }

            DesCtrlSummary summary = new DesCtrlSummary(folder);
            if (summary.FileExists()) {
                try {
                    DesCtrlReader.Read(summary);
                    // The same first argument is used for all four lookups; any exception while
                    // reading or looking up is caught below and shown as a status message instead.
                    string width = summary.GetValue(9, "Build Width");
                    string length = summary.GetValue(9, "Build Length");
                    string height = summary.GetValue(9, "L_Eave Height");
                    string pitch = summary.GetValue(9, "L_Roof Slope");

                    double temp = 0;
                    // Reformats a numeric pitch through double, e.g. "4.000" becomes "4", giving a
                    // label such as "50 x 100 x 16 4:12"; an unparsable pitch is shown unchanged.
                    if (double.TryParse(pitch, out temp)) {
                        pitch = temp.ToString();
                    }

                    lbBuildingInfo.Text = width + " x " + length + " x " + height + " " + pitch + ":12";
                } catch(Exception) {
                    lbBuildingInfo.Text = "Error reading DesCtrl.IN";
                }
            }
            else {
                lbBuildingInfo.Text = "DesCtrl.IN not detected";
            }

            // Started after the labels and text boxes are updated.
            fw.Start(folder);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // Element 0 is the executable path, so args[1] is the first user argument.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1) {
                LoadFile(args[1]);
            }
        }

        /// <summary>
        /// Returns the working directory when it differs from the executable's folder, otherwise
        /// the executable's folder. GetDirectoryName strips the trailing separator from
        /// BaseDirectory, and appending a separator to the working directory lets the same call
        /// normalize it, so both sides compare without trailing separators.
        /// </summary>
        private static string GetFolderName() {
            string fileDirectory = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
            string currentWorkingDirectory = Directory.GetCurrentDirectory();
            if (fileDirectory != Path.GetDirectoryName(currentWorkingDirectory + Path.DirectorySeparatorChar)) {
                return Directory.GetCurrentDirectory();
            }
            else {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        public void LoadFile(string v) {
            // Minimizing then restoring brings the window forward before the message box shows the
            // passed path.
            WindowState = FormWindowState.Minimized;
            Show();
            WindowState = FormWindowState.Normal;
            MessageBox.Show(v);
        }

        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e) {
            string selectedPath = GetFolderName();
            FolderBrowserDialogEx fbd = new FolderBrowserDialogEx {
                Description = "Select a folder to choose DXF and DWG files.",
                ShowNewFolderButton = false,
                ShowEditBox = true,
                SelectedPath = selectedPath,
                ShowFullPathInEditBox = false,
            };
            fbd.RootFolder = Environment.SpecialFolder.MyComputer;

            DialogResult result = fbd.ShowDialog();
            if (result == DialogResult.OK) {
                selectedPath = fbd.SelectedPath;
                SetJobFolder(selectedPath);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Close();
        }

        private void generateBOMToolStripMenuItem_Click(object sender, EventArgs e) {
            // The folder path comes from the label text, the same value SetJobFolder stored.
            BomSummary summary = new BomSummary(lbJobFolder.Text);
            if (!summary.FileExists()) {
                MessageBox.Show("Could not open BOM.OUT in Job Folder.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else {
                GenerateBomRequest req = new GenerateBomRequest {
                    JobData = jobData,
                    Summary = summary,
                    DealerCode = tbDealerCode.Text,
                    JobNumber = tbJobNumber.Text,
                    ProjectName = tbProjectName.Text
                };

                // The using block disposes the dialog; only an OK result copies the new
                // spreadsheet id and URL into jobData and persists them.
                using (GenerateBom g = new GenerateBom(req))
                {
                    if (g.ShowDialog() == DialogResult.OK)
                    {
                        jobData.SheetsId = g.SheetsId;
                        jobData.SheetsUrl = g.SheetsUrl;
                        SaveJobData();
                    }
                }
            }
        }

        /// <summary>
        /// Read-modify-write: an existing file is parsed first so keys and sections not set here
        /// survive; otherwise a new file is created. Written to the folder currently in
        /// lbJobFolder.
        /// </summary>
        private void SaveJobData() {
            string path = Path.Combine(lbJobFolder.Text, "bralera.ini");
            var parser = new IniParser.FileIniDataParser();
            IniParser.Model.IniData iniData;
            if (File.Exists(path)) {
                iniData = parser.ReadFile(path);
            } else {
                iniData = new IniParser.Model.IniData();
            }

            iniData["Project"]["Dealer Code"] = jobData.DealerCode;
            iniData["Project"]["Job Number"] = jobData.JobNumber;
            iniData["Project"]["Project Name"] = jobData.ProjectName;

            iniData["BOM"]["Sheets Id"] = jobData.SheetsId;
            iniData["BOM"]["Sheets Url"] = jobData.SheetsUrl;

            iniData["PO"]["Sheets PO Id"] = jobData.SheetsPOId;
            iniData["PO"]["Sheets PO Url"] = jobData.SheetsPOUrl;
            iniData["PO"]["Sheets Template PO Url"] = jobData.SheetsTemplatePOUrl;

            parser.WriteFile(path, iniData);
        }

        private void LoadJobData() {
            string path = Path.Combine(lbJobFolder.Text, "bralera.ini");
            var parser = new IniParser.FileIniDataParser();
            // A fresh instance keeps values from the previous folder from carrying over when the
            // new folder has no bralera.ini.
            jobData = new JobData();
            if (File.Exists(path)) {
                IniParser.Model.IniData iniData = parser.ReadFile(path);
                jobData.DealerCode = iniData["Project"]["Dealer Code"];
                jobData.JobNumber = iniData["Project"]["Job Number"];
                jobData.ProjectName = iniData["Project"]["Project Name"];

                jobData.SheetsId = iniData["BOM"]["Sheets Id"];
                jobData.SheetsUrl = iniData["BOM"]["Sheets Url"];

                jobData.SheetsPOId = iniData["PO"]["Sheets PO Id"];
                jobData.SheetsPOUrl = iniData["PO"]["Sheets PO Url"];
                jobData.SheetsTemplatePOUrl = iniData["PO"]["Sheets Template PO Url"];
            }
        }

        private void openBOMToolStripMenuItem_Click(object sender, EventArgs e) {
            // The URL is the one saved after a successful Generate BOM, or loaded from
            // bralera.ini.
            if (!string.IsNullOrEmpty(jobData.SheetsUrl)) {
                Process.Start(jobData.SheetsUrl);
            } else {
                MessageBox.Show("BOM Speadsheet not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tbDealerCode_TextChanged(object sender, EventArgs e) {
            jobData.DealerCode = tbDealerCode.Text;
            SaveJobData();
        }

        private void tbJobNumber_TextChanged(object sender, EventArgs e) {
            jobData.JobNumber = tbJobNumber.Text;
            SaveJobData();
        }

        private void tbProjectName_TextChanged(object sender, EventArgs e) {
            jobData.ProjectName = tbProjectName.Text;
            SaveJobData();
        }

        private void generatePOToolStripMenuItem_Click(object sender, EventArgs e) {
            BomSummary summary = new BomSummary(lbJobFolder.Text);
            if (!summary.FileExists()) {
                MessageBox.Show("Could not open BOM.OUT in Job Folder.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else {
                GeneratePORequest req = new GeneratePORequest {
                    Config = config,
                    JobData = jobData,
                    Summary = summary,
                    DealerCode = tbDealerCode.Text,
                    JobNumber = tbJobNumber.Text,
                    ProjectName = tbProjectName.Text
                };

                using (GeneratePO g = new GeneratePO(req))
                {
                    if (g.ShowDialog() == DialogResult.OK)
                    {
                        // All three PO values are replaced together and saved, mirroring the BOM
                        // handler.
                        jobData.SheetsPOId = g.SheetsPOId;
                        jobData.SheetsPOUrl = g.SheetsPOUrl;
                        jobData.SheetsTemplatePOUrl = g.SheetsTemplatePOUrl;
                        SaveJobData();
                    }
                }
            }
        }

        private void openPOToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(jobData.SheetsPOUrl)) {
                Process.Start(jobData.SheetsPOUrl);
            } else {
                MessageBox.Show("PO Speadsheet not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a spreadsheet named from jobData rather than the text boxes: job "ABC1234" and
        /// project "New Shop" give "PLTBOM-ABC1234-NewShop", and an empty value drops its dash
        /// segment. The sheet gets four named tabs, the job parsed from the BOM summary is written
        /// into it, and its URL is opened.
        /// </summary>
        private async void generatePlatesToolStripMenuItem_Click(object sender, EventArgs e) {
            BomSummary summary = new BomSummary(lbJobFolder.Text);
            if (!summary.FileExists()) {
                MessageBox.Show("Could not open BOM.OUT in Job Folder.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Sheets sheets = await Sheets.Create(Properties.Resources.Credentials);
            string jobNumberValue = string.IsNullOrEmpty(jobData.JobNumber) ? string.Empty : "-" + jobData.JobNumber;
            string projectNameValue = string.IsNullOrEmpty(jobData.ProjectName) ? string.Empty : "-" + jobData.ProjectName.Replace(" ", string.Empty);
            sheets.CreateSpreadsheet("PLTBOM" + jobNumberValue + projectNameValue, new string[] { "ASMFAB", "CZEFAB", "INTFAB", "WINDFAB" });

            // The job structure is parsed from the same BomSummary whose file was checked above,
            // then handed to a writer holding both the spreadsheet and the summary.
            IniJob iniJob = IniReader.Read(summary);
            IniWriterSheets writer = new IniWriterSheets(sheets, summary);
            await writer.WriteJob(iniJob);

            MessageBox.Show("Plates Sheet creation complete.");
            Process.Start(sheets.Url);
        }
    }
}
