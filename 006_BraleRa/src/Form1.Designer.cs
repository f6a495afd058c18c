namespace BraleRa
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.lbJobFolder = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatePOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openPOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateBOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openBOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatePlatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbBuildingInfo = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbJobNumber = new System.Windows.Forms.TextBox();
            this.tbProjectName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dgBom = new System.Windows.Forms.DataGridView();
            this.BOMPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WeightImperial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgFiltered = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Length = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbDealerCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiltered)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Job Folder";
            // 
            // lbJobFolder
            // 
            this.lbJobFolder.AutoSize = true;
            this.lbJobFolder.Location = new System.Drawing.Point(12, 57);
            this.lbJobFolder.Name = "lbJobFolder";
            this.lbJobFolder.Size = new System.Drawing.Size(129, 13);
            this.lbJobFolder.TabIndex = 3;
            this.lbJobFolder.Text = "Current Working Directory";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.actionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(768, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFolderToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.openFolderToolStripMenuItem.Text = "Open Folder";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generatePOToolStripMenuItem,
            this.openPOToolStripMenuItem,
            this.generateBOMToolStripMenuItem,
            this.openBOMToolStripMenuItem,
            this.generatePlatesToolStripMenuItem});
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.actionsToolStripMenuItem.Text = "Actions";
            // 
            // generatePOToolStripMenuItem
            // 
            this.generatePOToolStripMenuItem.Name = "generatePOToolStripMenuItem";
            this.generatePOToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.generatePOToolStripMenuItem.Text = "Generate PO";
            this.generatePOToolStripMenuItem.Click += new System.EventHandler(this.generatePOToolStripMenuItem_Click);
            // 
            // openPOToolStripMenuItem
            // 
            this.openPOToolStripMenuItem.Name = "openPOToolStripMenuItem";
            this.openPOToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.openPOToolStripMenuItem.Text = "Open PO";
            this.openPOToolStripMenuItem.Click += new System.EventHandler(this.openPOToolStripMenuItem_Click);
            // 
            // generateBOMToolStripMenuItem
            // 
            this.generateBOMToolStripMenuItem.Name = "generateBOMToolStripMenuItem";
            this.generateBOMToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.generateBOMToolStripMenuItem.Text = "Generate BOM";
            this.generateBOMToolStripMenuItem.Click += new System.EventHandler(this.generateBOMToolStripMenuItem_Click);
            // 
            // openBOMToolStripMenuItem
            // 
            this.openBOMToolStripMenuItem.Name = "openBOMToolStripMenuItem";
            this.openBOMToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.openBOMToolStripMenuItem.Text = "Open BOM";
            this.openBOMToolStripMenuItem.Click += new System.EventHandler(this.openBOMToolStripMenuItem_Click);
            // 
            // generatePlatesToolStripMenuItem
            // 
            this.generatePlatesToolStripMenuItem.Name = "generatePlatesToolStripMenuItem";
            this.generatePlatesToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.generatePlatesToolStripMenuItem.Text = "Generate Assembly";
            this.generatePlatesToolStripMenuItem.Click += new System.EventHandler(this.generatePlatesToolStripMenuItem_Click);
            // 
            // lbBuildingInfo
            // 
            this.lbBuildingInfo.AutoSize = true;
            this.lbBuildingInfo.Location = new System.Drawing.Point(175, 57);
            this.lbBuildingInfo.Name = "lbBuildingInfo";
            this.lbBuildingInfo.Size = new System.Drawing.Size(65, 13);
            this.lbBuildingInfo.TabIndex = 6;
            this.lbBuildingInfo.Text = "Building Info";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(175, 37);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Building Info";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(460, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Job Number";
            // 
            // tbJobNumber
            // 
            this.tbJobNumber.Location = new System.Drawing.Point(463, 54);
            this.tbJobNumber.Name = "tbJobNumber";
            this.tbJobNumber.Size = new System.Drawing.Size(108, 20);
            this.tbJobNumber.TabIndex = 8;
            this.tbJobNumber.TextChanged += new System.EventHandler(this.tbJobNumber_TextChanged);
            // 
            // tbProjectName
            // 
            this.tbProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProjectName.Location = new System.Drawing.Point(577, 54);
            this.tbProjectName.Name = "tbProjectName";
            this.tbProjectName.Size = new System.Drawing.Size(178, 20);
            this.tbProjectName.TabIndex = 10;
            this.tbProjectName.TextChanged += new System.EventHandler(this.tbProjectName_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(574, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Project Name";
            // 
            // dgBom
            // 
            this.dgBom.AllowUserToAddRows = false;
            this.dgBom.AllowUserToDeleteRows = false;
            this.dgBom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgBom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgBom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgBom.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BOMPage,
            this.Cost,
            this.WeightImperial});
            this.dgBom.Location = new System.Drawing.Point(12, 97);
            this.dgBom.Name = "dgBom";
            this.dgBom.ShowEditingIcon = false;
            this.dgBom.Size = new System.Drawing.Size(340, 356);
            this.dgBom.TabIndex = 11;
            // 
            // BOMPage
            // 
            this.BOMPage.DataPropertyName = "Name";
            this.BOMPage.Frozen = true;
            this.BOMPage.HeaderText = "BOM Page";
            this.BOMPage.Name = "BOMPage";
            this.BOMPage.ReadOnly = true;
            this.BOMPage.Width = 84;
            // 
            // Cost
            // 
            this.Cost.DataPropertyName = "TotalCost";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle1.Format = "C";
            this.Cost.DefaultCellStyle = dataGridViewCellStyle1;
            this.Cost.HeaderText = "Cost";
            this.Cost.Name = "Cost";
            this.Cost.Width = 53;
            // 
            // WeightImperial
            // 
            this.WeightImperial.DataPropertyName = "TotalWeight";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle2.Format = "#,##0.0";
            this.WeightImperial.DefaultCellStyle = dataGridViewCellStyle2;
            this.WeightImperial.HeaderText = "Weight";
            this.WeightImperial.Name = "WeightImperial";
            this.WeightImperial.ReadOnly = true;
            this.WeightImperial.Width = 66;
            // 
            // dgFiltered
            // 
            this.dgFiltered.AllowUserToAddRows = false;
            this.dgFiltered.AllowUserToDeleteRows = false;
            this.dgFiltered.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgFiltered.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgFiltered.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFiltered.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn3,
            this.Quantity,
            this.Length});
            this.dgFiltered.Location = new System.Drawing.Point(372, 97);
            this.dgFiltered.Name = "dgFiltered";
            this.dgFiltered.ShowEditingIcon = false;
            this.dgFiltered.Size = new System.Drawing.Size(386, 356);
            this.dgFiltered.TabIndex = 12;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Category";
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "BOM Category";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 101;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Weight";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle3.Format = "#,##0.0";
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn3.HeaderText = "Weight";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 66;
            // 
            // Quantity
            // 
            this.Quantity.DataPropertyName = "Quantity";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle4.Format = "#,##0";
            this.Quantity.DefaultCellStyle = dataGridViewCellStyle4;
            this.Quantity.HeaderText = "Quantity";
            this.Quantity.Name = "Quantity";
            this.Quantity.Width = 71;
            // 
            // Length
            // 
            this.Length.DataPropertyName = "LengthStandardized";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle5.Format = "#,##0.0";
            this.Length.DefaultCellStyle = dataGridViewCellStyle5;
            this.Length.HeaderText = "Length";
            this.Length.Name = "Length";
            this.Length.Width = 65;
            // 
            // tbDealerCode
            // 
            this.tbDealerCode.Location = new System.Drawing.Point(372, 54);
            this.tbDealerCode.Name = "tbDealerCode";
            this.tbDealerCode.Size = new System.Drawing.Size(85, 20);
            this.tbDealerCode.TabIndex = 14;
            this.tbDealerCode.TextChanged += new System.EventHandler(this.tbDealerCode_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(369, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Dealer Code";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 464);
            this.Controls.Add(this.tbDealerCode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dgFiltered);
            this.Controls.Add(this.dgBom);
            this.Controls.Add(this.tbProjectName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbJobNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbBuildingInfo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbJobFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Form1";
            this.Text = "DORVERIO Detailer";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgBom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgFiltered)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbJobFolder;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Label lbBuildingInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripMenuItem actionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateBOMToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbJobNumber;
        private System.Windows.Forms.TextBox tbProjectName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridView dgBom;
        private System.Windows.Forms.DataGridView dgFiltered;
        private System.Windows.Forms.ToolStripMenuItem openBOMToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn BOMPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cost;
        private System.Windows.Forms.DataGridViewTextBoxColumn WeightImperial;
        private System.Windows.Forms.ToolStripMenuItem generatePOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openPOToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Quantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn Length;
        private System.Windows.Forms.TextBox tbDealerCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripMenuItem generatePlatesToolStripMenuItem;
    }
}
