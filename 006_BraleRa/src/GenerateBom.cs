/*
 * Lets a user turn a job's bill of materials into a new spreadsheet from a small dialog. The
 * caller fills a GenerateBomRequest and opens the form; the constructor only reports whether the
 * job already has a sheet id, and all the work happens in the Generate click handler. That handler
 * re-reads the BOM from the job directory, may fetch job details through PortalApi, creates the
 * spreadsheet and may move it, then passes everything to SheetsBomWriter. After a successful run
 * the sheet's id and URL are in SheetsId and SheetsUrl and the dialog closes with OK, so callers
 * should read them only on that result.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CaltaNia.Models.Bom;
using CaltaNia.Services.Bom;
using SpreadsheetUtil;

namespace BraleRa
{
    /// <summary>
    /// The click handler replaces Summary on this same object, so after the dialog closes the
    /// caller's request holds the re-read summary.
    /// </summary>
    public class GenerateBomRequest
    {
        public JobData JobData { get; set; }
        public BomSummary Summary { get; set; }
        public string DealerCode { get; internal set; }
        public string JobNumber { get; set; }
        public string ProjectName { get; set; }
    }

    public class GenerateBom : Form
    {
        private readonly GenerateBomRequest request;

        private CheckBox cbMirrorPunch;
        private Button btnGenerate;
        private Label lbStatus;
        private ProgressBar progressBar1;

        private IContainer components = null;

        /// <summary>
        /// Set only near the end of a completed run; both stay null if the user declines to
        /// continue without job info.
        /// </summary>
        public string SheetsId { get; private set; }
        public string SheetsUrl { get; private set; }

        public GenerateBom(GenerateBomRequest request)
        {
            InitializeComponent();

            this.request = request;

            // An existing id only turns the label red as a warning; it does not stop a second
            // sheet from being created.
            if (!string.IsNullOrEmpty(this.request.JobData.SheetsId))
            {
                lbStatus.ForeColor = Color.DarkRed;
                lbStatus.Text = "A sheet was previously created for this job.";
            }
            else
            {
                lbStatus.Text = "No previous sheets detected for this job.";
            }
        }

        private async void btnGenerate_Click(object sender, EventArgs e)
        {
            btnGenerate.Enabled = false;
            btnGenerate.Visible = false;
            progressBar1.Visible = true;            

            // A new BomSummary for the same job directory replaces the one passed in, and
            // BomReader.Read then works on that new instance.
            request.Summary = new BomSummary(request.Summary.JobDirectory);
            BomReader.Read(request.Summary);

            // With no job number the portal is skipped, and this empty JobInfo, with blank
            // addresses and no accessories, is written instead.
            JobInfo jobInfo = new JobInfo();
            if (!string.IsNullOrEmpty(request.JobNumber))
            {
                try
                {
                    jobInfo = await PortalApi.RunAsync(request.DealerCode, request.JobNumber);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    // Setting null here lets an exception share the prompt below with a
                    // non-success response, which RunAsync also reports as null.
                    jobInfo = null;
                }

                if (jobInfo == null)
                {
                    DialogResult continueWithoutJobInfo = MessageBox.Show("Unable to load job info from Portal. Continue?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                    if (continueWithoutJobInfo == DialogResult.Yes)
                    {
                        jobInfo = new JobInfo();
                    }
                    else
                    {
                        // Declining puts the button back and hides the progress bar, so the user
                        // can try again.
                        btnGenerate.Enabled = true;
                        btnGenerate.Visible = true;
                        progressBar1.Visible = false;
                        return;
                    }
                }
            }


            Sheets sheets =  await SpreadsheetUtil.Sheets.Create(Properties.Resources.ResourceManager.GetString("Credentials"));

            // Each optional part gets a leading dash only when present, e.g. job 1234 and project
            // "Main Shop" give the title "BOM-1234-MainShop"; with neither, the title is just
            // "BOM".
            string jobNumberValue = string.IsNullOrEmpty(request.JobNumber) ? string.Empty : "-" + request.JobNumber;
            string projectNameValue = string.IsNullOrEmpty(request.ProjectName) ? string.Empty : "-" + request.ProjectName.Replace(" ", string.Empty);
            sheets.CreateSpreadsheet(
                "BOM" + jobNumberValue + projectNameValue,
                new string[] { "Job Details", "BOM Tracker", "Summary" });

            // With no folder id configured, the spreadsheet is not moved after Create.
            var parentFolderId = ConfigurationManager.AppSettings["GoogleDriveBomFolderId"];
            if (!string.IsNullOrEmpty(parentFolderId))
            {
                await sheets.MoveSpreadsheet(parentFolderId, Properties.Resources.ResourceManager.GetString("Credentials"));
            }

            var bomWriter = new SheetsBomWriter(sheets, request.Summary);
            // Job info is written before the BOM, and the checkbox state is passed through to the
            // BOM writer.
            bomWriter.WriteJobInfo(jobInfo);
            bomWriter.WriteBom(jobInfo, cbMirrorPunch.Checked);

            SheetsId = sheets.Id;
            SheetsUrl = sheets.Url;

            btnGenerate.Visible = true;
            progressBar1.Visible = false;
            MessageBox.Show("BOM creation complete.");
            // Setting DialogResult tells a ShowDialog caller that SheetsId and SheetsUrl are now
            // filled.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbMirrorPunch = new System.Windows.Forms.CheckBox();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // cbMirrorPunch
            // 
            this.cbMirrorPunch.AutoSize = true;
            this.cbMirrorPunch.Checked = true;
            this.cbMirrorPunch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMirrorPunch.Location = new System.Drawing.Point(13, 41);
            this.cbMirrorPunch.Name = "cbMirrorPunch";
            this.cbMirrorPunch.Size = new System.Drawing.Size(97, 17);
            this.cbMirrorPunch.TabIndex = 0;
            this.cbMirrorPunch.Text = "Mirror Punches";
            this.cbMirrorPunch.UseVisualStyleBackColor = true;
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(12, 64);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(251, 23);
            this.btnGenerate.TabIndex = 1;
            this.btnGenerate.Text = "Generate BOM";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(13, 13);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(35, 13);
            this.lbStatus.TabIndex = 2;
            this.lbStatus.Text = "label1";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(13, 64);
            this.progressBar1.MarqueeAnimationSpeed = 25;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(251, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Visible = false;
            // 
            // GenerateBom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(275, 99);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.cbMirrorPunch);
            this.Name = "GenerateBom";
            this.Text = "Generate BOM";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
