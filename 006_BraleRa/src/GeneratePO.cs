/*
 * A Windows Forms dialog that builds a purchase-order spreadsheet for a job, or refreshes an
 * existing one, from a shared GeneratePORequest. The constructor seeds the PO id, URL and template
 * box from the job data, and picks the create option from whether a PO already exists. Clicking
 * Generate reloads the BOM, ship and job ini data, fetches portal job info and replacement
 * strings, and computes mileage from the ship-to zip to fixed sites and ports. It then copies a
 * template or clears the existing sheet's data tabs, writes through SheetsPOWriter, and posts a
 * tab link back to the portal. On success the dialog closes with DialogResult.OK, so the caller
 * can read the updated Sheets properties.
 */
namespace BraleRa
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Newtonsoft.Json;
    using System.Collections.Generic;
    using SpreadsheetUtil;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.IO;
    using System.Net.Http;
    using CaltaNia.Services.Ship;
    using CaltaNia.Models.Ship;
    using CaltaNia.Models.Bom;
    using CaltaNia.Services.Bom;
    using CaltaNia.Ini;
    using BraleRa.Wpf;

    public class GeneratePO : Form
    {
        /// <summary>
        /// Shared, mutable state: the Generate handler replaces several of its members and fills
        /// the rest, and SheetsPOWriter later reads the whole object.
        /// </summary>
        private readonly GeneratePORequest request;

        private CheckBox cbMirrorPunch;
        private Button btnGenerate;
        private Label lbStatus;
        private ProgressBar progressBar1;
        private Label label1;
        private TextBox tbTemplateUrl;
        private ComboBox cbCreateOption;

        private IContainer components = null;

        /// <summary>
        /// These start from the job data and are overwritten only after a successful generation, so
        /// the caller should read them only when the dialog returns OK.
        /// </summary>
        public string SheetsPOId { get; private set; }
        public string SheetsPOUrl { get; private set; }
        public string SheetsTemplatePOUrl { get; private set; }

        /// <summary>
        /// Maps a port zip code to its display label; the keys are sent for distance lookup and
        /// used to pick port rows out of the results, and the labels become the keys of
        /// ShippingPortPrime.
        /// </summary>
        private readonly Dictionary<string, string> portsPrime = new Dictionary<string, string>
        {
            { "77029", "HOUSTON (USHOU) - Texas (TX)" },
            { "33316", "PORT EVERGLADES (USPEF) - Florida (FL)" },
            { "90815", "LONG BEACH (USLGB) - California (CA)" },
            { "23510", "NORFOLK (USORF) - Virginia (VA)" },
            { "21222", "BALTIMORE (USBAL) - Maryland (MD)" },
            { "10007", "NEW YORK (USNYC) - New York (NY)" },
            { "94607", "OAKLAND (USOAK) - California (CA)" },
            { "97218", "PORTLAND, OR (USPDX) - Oregon (OR)" },
            { "31408", "SAVANNAH (USSAV) - Georgia (GA)" },
            { "98121", "SEATTLE (USSEA) - Washington (WA)" }
        };

        /// <summary>
        /// Same shape as portsPrime, but feeds ShippingPortSecondary; a zip must not appear in both
        /// maps, or its result would be listed twice.
        /// </summary>
        private readonly Dictionary<string, string> portsSecondary = new Dictionary<string, string>
        {
            { "02127", "BOSTON (USBOS) - Massachusetts (MA)" },
            { "29401", "CHARLESTON (USCHS) - South Carolina (SC)" },
            { "39501", "GULFPORT (USGPT) - Mississippi (MS)" },
            { "32206", "JACKSONVILLE (USJAX) - Florida (FL)" },
            { "90731", "LOS ANGELES (USLAX) - California (CA)" },
            { "33132", "MIAMI (USMIA) - Florida (FL)" },
            { "36602", "MOBILE (USMOB) - Alabama (AL)" },
            { "70130", "NEW ORLEANS (USMSY) - Louisiana (LA)" },
            { "19134", "PHILADELPHIA (USPHL) - Pennsylvania (PA)" },
            { "93041", "PORT HUENEME (USNTD) - California (CA)" },
            { "23704", "PORTSMOUTH (USPTM) - Virginia (VA)" },
            { "98421", "TACOMA (USTIW) - Washington (WA)" },
            { "33602", "TAMPA (USTPA) - Florida (FL)" },
            { "19801", "WILMINGTON, DE (USILG) - Delaware (DE)" },
            { "28412", "WILMINGTON, NC (USILM) - North Carolina (NC)" }
        };

        public GeneratePO(GeneratePORequest request)
        {
            this.InitializeComponent();

            this.request = request;

            this.SheetsPOId = request.JobData.SheetsPOId;
            this.SheetsPOUrl = request.JobData.SheetsPOUrl;

            // Falls back to the configured default template when the job has never recorded one.
            this.tbTemplateUrl.Text = !string.IsNullOrEmpty(request.JobData.SheetsTemplatePOUrl) ? request.JobData.SheetsTemplatePOUrl : request.Config.DefaultPOTemplate;

            // The combo index drives the branch in the Generate handler: 0 copies a template, 1
            // overwrites the existing PO.
            if (string.IsNullOrEmpty(this.request.JobData.SheetsPOId))
            {
                this.lbStatus.Text = "No previous POs detected for this job.";
                this.cbCreateOption.SelectedIndex = 0;
            }
            else
            {
                this.lbStatus.Text = "A PO was previously created for this job.";
                this.cbCreateOption.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Runs as async void on the UI thread; every early return restores the button and hides
        /// the marquee bar so the user can retry.
        /// </summary>
        private async void btnGenerate_Click(object sender, EventArgs e)
        {
            this.btnGenerate.Enabled = false;
            this.btnGenerate.Visible = false;
            this.progressBar1.Visible = true;

            // Fresh collections on each click matter because the shipping dictionaries are filled
            // with Add, which would throw on a second run if old keys remained.
            this.request.Summary = new BomSummary(this.request.Summary.JobDirectory);
            this.request.FilteredSummary = new FilteredSummary();
            this.request.ShippingBuilding = new Dictionary<string, string>();
            this.request.ShippingPortPrime = new Dictionary<string, string>();
            this.request.ShippingPortSecondary = new Dictionary<string, string>();
            // Reads from the job directory carried over into the new summary, so that directory
            // must be set before the click.
            this.request.Shipper = ShipIniReader.Read(this.request.Summary.JobDirectory);

            var iniJob = IniReader.Read(this.request.Summary);
            this.request.Punches = new BomPunches(iniJob);

            BomReader.Read(this.request.Summary, this.request.FilteredSummary, this.request.Config);

            // Portal data is fetched only when a job number is set; otherwise JobInfo,
            // ReplacementStrings and ShippingInsulation keep whatever the request already held.
            if (!string.IsNullOrEmpty(this.request.JobNumber))
            {
                try
                {
                    this.request.JobInfo = await PortalApi.RunAsync(this.request.DealerCode, this.request.JobNumber);
                }
                catch (Exception ex)
                {
                    // The error is shown but the handler does not return here; the null check
                    // below decides whether to abort.
                    MessageBox.Show(ex.ToString());
                }

                if (this.request.JobInfo == null || string.IsNullOrEmpty(this.request.JobInfo.JobNumber))
                {
                    MessageBox.Show("Unable to load job info from Portal.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.btnGenerate.Enabled = true;
                    this.btnGenerate.Visible = true;
                    this.progressBar1.Visible = false;
                    return;
                }

                // A failure here aborts the run, because the replacement strings supply the
                // ship-to zip and destination used below.
                try
                {
                    this.request.ReplacementStrings = await PortalApi.RunReplacementStringsAsync(this.request.DealerCode, this.request.JobNumber);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    this.btnGenerate.Enabled = true;
                    this.btnGenerate.Visible = true;
                    this.progressBar1.Visible = false;
                    return;
                }

                // Missing insulation is only reported; generation continues without it.
                try
                {
                    this.request.ShippingInsulation = await PortalApi.RunInsulationAsync(this.request.DealerCode, this.request.JobNumber);
                    if (this.request.ShippingInsulation == null)
                        throw new Exception("Unable to load insulation for this job. Check server's event viewer for logs.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            // The two fixed zips are read back below as SeguinMiles and HoustonMiles, and the port
            // zips follow them in a single lookup request.
            var zipCodes = new List<string> { "78155", "77060" };
            zipCodes.AddRange(this.portsPrime.Keys);
            zipCodes.AddRange(this.portsSecondary.Keys);

            try
            {
                // A missing key or a null strings dictionary throws here, and the catch below
                // aborts the run.
                var destinationZip = this.request.ReplacementStrings["_ShipToZip"];
                this.request.Destination = this.request.ReplacementStrings["_ShipToStreetCityZip"];
                var zipCodeResults = await PortalApi.RunZipCodesAsync(destinationZip, zipCodes);

                // Distance is nullable, so a site with no distance throws on .Value and aborts the
                // run; "0.0" rounds to one decimal, e.g. 12.36 becomes "12.4".
                this.request.ShippingBuilding.Add("SeguinMiles", zipCodeResults["78155"].Distance.Value.ToString("0.0"));
                this.request.ShippingBuilding.Add("HoustonMiles", zipCodeResults["77060"].Distance.Value.ToString("0.0"));

                // Results are filtered to this port set and sorted ascending, so the dictionary
                // receives ports nearest-first, e.g. 3.2 miles before 40.0.
                var portsPrimeSorted = zipCodeResults
                    .Where(x => this.portsPrime.Keys.Contains(x.Key))
                    .OrderBy(x => x.Value.Distance);

                foreach (var portPrime in portsPrimeSorted)
                {
                    this.request.ShippingPortPrime.Add(this.portsPrime[portPrime.Key], portPrime.Value.Distance.Value.ToString("0.0"));
                }

                var portsSecondarySorted = zipCodeResults
                    .Where(x => this.portsSecondary.Keys.Contains(x.Key))
                    .OrderBy(x => x.Value.Distance);

                foreach (var portSecondary in portsSecondarySorted)
                {
                    this.request.ShippingPortSecondary.Add(this.portsSecondary[portSecondary.Key], portSecondary.Value.Distance.Value.ToString("0.0"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                this.btnGenerate.Enabled = true;
                this.btnGenerate.Visible = true;
                this.progressBar1.Visible = false;
                return;
            }

            // The Sheets client is created only after all job and shipping data has loaded, so
            // earlier failures touch no spreadsheet.
            var sheets = await Sheets.Create(Properties.Resources.Credentials);

            // Each part gets a leading dash and project spaces are removed, e.g. job 123 and
            // project "Main St" give "PO-123-MainSt"; with both empty the name is just "PO".
            var jobNumberValue = string.IsNullOrEmpty(this.request.JobNumber) ? string.Empty : "-" + this.request.JobNumber;
            var projectNameValue = string.IsNullOrEmpty(this.request.ProjectName) ? string.Empty : "-" + this.request.ProjectName.Replace(" ", string.Empty);

            // Option 0 copies the template URL into the Drive folder named in app settings; option
            // 1 reuses the recorded PO id.
            if (this.cbCreateOption.SelectedIndex == 0)
            {
                if (string.IsNullOrEmpty(this.tbTemplateUrl.Text))
                {
                    MessageBox.Show("Copy and Paste the URL from a Google Sheet.");
                    this.btnGenerate.Enabled = true;
                    this.btnGenerate.Visible = true;
                    this.progressBar1.Visible = false;
                    return;
                }
                else
                {
                    var templateId = sheets.GetIdFromUrl(tbTemplateUrl.Text);
                    var credentials = Properties.Resources.Credentials;
                    await sheets.DuplicateSpreadsheet(templateId, "PO" + jobNumberValue + projectNameValue, credentials, ConfigurationManager.AppSettings["GoogleDriveQuotesFolderId"].ToString());
                }
            }
            else
            {
                if (string.IsNullOrEmpty(this.SheetsPOId))
                {
                    MessageBox.Show("Must use template, no PO detected.");
                    this.btnGenerate.Enabled = true;
                    this.btnGenerate.Visible = true;
                    this.progressBar1.Visible = false;
                    return;
                }
                else
                {
                    await sheets.LoadSpreadsheet(this.SheetsPOId);
                    // Clears these tabs so the rewrite below starts from empty data tabs in the
                    // existing spreadsheet.
                    await sheets.ClearSpreadsheetAsync(this.SheetsPOId, new[] { "JobInfo", "Summary", "Strings", "ShipData", "BOM" });
                }
            }

            // The writer works on whichever spreadsheet the client now holds, the new copy or the
            // reloaded PO; the mirror checkbox is passed only to WriteBom.
            var poWriter = new SheetsPOWriter(sheets, this.request);

            poWriter.WriteJobInfo();
            poWriter.WriteReplacementStrings();
            poWriter.WriteShipping();
            poWriter.WriteBom(this.cbMirrorPunch.Checked);

            // Taken from the client, so the id and URL point to the new copy when a template was
            // used.
            this.SheetsPOId = sheets.Id;
            this.SheetsPOUrl = sheets.Url;
            this.SheetsTemplatePOUrl = tbTemplateUrl.Text;

            var sheetTitles = sheets.GetSheetTitles();
            // Prefers the first tab whose title starts with the dealer code and otherwise uses the
            // first tab.
            var dealerSheetTitle = sheetTitles.FirstOrDefault(t => t.StartsWith(request.DealerCode)) ?? sheetTitles.First();
            var dealerSheetId = sheets.GetSheetId(dealerSheetTitle);

            // Drops the query and sets the fragment to the tab id, e.g. ".../edit?usp=x" with tab
            // 42 becomes ".../edit#gid=42", so the link opens the dealer tab.
            var quoteUrl = new UriBuilder(this.SheetsPOUrl)
            {
                Query = string.Empty,
                Fragment = string.Format("gid={0}", dealerSheetId)
            };

            await PortalApi.RunQuoteUrlAsync(this.request.DealerCode, this.request.JobNumber, quoteUrl.Uri.AbsoluteUri);

            this.btnGenerate.Visible = true;
            this.progressBar1.Visible = false;

            MessageBox.Show("PO creation complete.");

            // Setting OK tells the caller that the Sheets properties now hold the generated PO.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Releases designer components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the marquee bar sits almost exactly where the Generate button is, so
        /// the handler swaps their visibility, and Mirror Punches starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbMirrorPunch = new CheckBox();
            this.btnGenerate = new Button();
            this.lbStatus = new Label();
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.tbTemplateUrl = new TextBox();
            this.cbCreateOption = new ComboBox();
            this.SuspendLayout();
            //
            // cbMirrorPunch
            //
            this.cbMirrorPunch.AutoSize = true;
            this.cbMirrorPunch.Checked = true;
            this.cbMirrorPunch.CheckState = CheckState.Checked;
            this.cbMirrorPunch.Location = new Point(11, 88);
            this.cbMirrorPunch.Name = "cbMirrorPunch";
            this.cbMirrorPunch.Size = new Size(97, 17);
            this.cbMirrorPunch.TabIndex = 0;
            this.cbMirrorPunch.Text = "Mirror Punches";
            this.cbMirrorPunch.UseVisualStyleBackColor = true;
            //
            // btnGenerate
            //
            this.btnGenerate.Location = new Point(11, 144);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new Size(251, 23);
            this.btnGenerate.TabIndex = 1;
            this.btnGenerate.Text = "Generate PO";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new EventHandler(this.btnGenerate_Click);
            //
            // lbStatus
            //
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new Point(13, 13);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new Size(35, 13);
            this.lbStatus.TabIndex = 2;
            this.lbStatus.Text = "label1";
            //
            // progressBar1
            //
            this.progressBar1.Location = new Point(12, 144);
            this.progressBar1.MarqueeAnimationSpeed = 25;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(251, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Visible = false;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new Size(376, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Template Url (copy and paste URL of sheet from browser to use as a template)";
            //
            // tbTemplateUrl
            //
            this.tbTemplateUrl.Location = new Point(11, 52);
            this.tbTemplateUrl.Name = "tbTemplateUrl";
            this.tbTemplateUrl.Size = new Size(659, 20);
            this.tbTemplateUrl.TabIndex = 5;
            //
            // cbCreateOption
            //
            this.cbCreateOption.FormattingEnabled = true;
            this.cbCreateOption.Items.AddRange(new object[]
            {
                "Generate new PO from template",
                "Overwrite PO data sheets"
            });
            this.cbCreateOption.Location = new Point(11, 113);
            this.cbCreateOption.Name = "cbCreateOption";
            this.cbCreateOption.Size = new Size(252, 21);
            this.cbCreateOption.TabIndex = 6;
            //
            // GeneratePO
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(682, 182);
            this.Controls.Add(this.cbCreateOption);
            this.Controls.Add(this.tbTemplateUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.cbMirrorPunch);
            this.Name = "GeneratePO";
            this.Text = "Generate PO";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
