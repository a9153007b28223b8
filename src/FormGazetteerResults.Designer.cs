namespace RoutesToSchool
{
    partial class FormGazetteerResults
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGazetteerResults));
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.dataGridViewResults = new System.Windows.Forms.DataGridView();
            this.groupBoxMapSheet = new System.Windows.Forms.GroupBox();
            this.textBoxNorthing = new System.Windows.Forms.TextBox();
            this.labelNorthing = new System.Windows.Forms.Label();
            this.textBoxEasting = new System.Windows.Forms.TextBox();
            this.labelEasting = new System.Windows.Forms.Label();
            this.groupBoxMapView = new System.Windows.Forms.GroupBox();
            this.comboBoxScale = new System.Windows.Forms.ComboBox();
            this.comboBoxSize = new System.Windows.Forms.ComboBox();
            this.radioButtonScale = new System.Windows.Forms.RadioButton();
            this.radioButtonSize = new System.Windows.Forms.RadioButton();
            this.labelRowCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).BeginInit();
            this.groupBoxMapSheet.SuspendLayout();
            this.groupBoxMapView.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSelect.Enabled = false;
            this.buttonSelect.Location = new System.Drawing.Point(223, 291);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(75, 23);
            this.buttonSelect.TabIndex = 5;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(304, 291);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // dataGridViewResults
            // 
            this.dataGridViewResults.AllowUserToAddRows = false;
            this.dataGridViewResults.AllowUserToDeleteRows = false;
            this.dataGridViewResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResults.Location = new System.Drawing.Point(12, 103);
            this.dataGridViewResults.MultiSelect = false;
            this.dataGridViewResults.Name = "dataGridViewResults";
            this.dataGridViewResults.ReadOnly = true;
            this.dataGridViewResults.RowHeadersVisible = false;
            this.dataGridViewResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewResults.Size = new System.Drawing.Size(367, 182);
            this.dataGridViewResults.TabIndex = 6;
            this.dataGridViewResults.SelectionChanged += new System.EventHandler(this.dataGridViewResults_SelectionChanged);
            // 
            // groupBoxMapSheet
            // 
            this.groupBoxMapSheet.Controls.Add(this.textBoxNorthing);
            this.groupBoxMapSheet.Controls.Add(this.labelNorthing);
            this.groupBoxMapSheet.Controls.Add(this.textBoxEasting);
            this.groupBoxMapSheet.Controls.Add(this.labelEasting);
            this.groupBoxMapSheet.Location = new System.Drawing.Point(17, 12);
            this.groupBoxMapSheet.Name = "groupBoxMapSheet";
            this.groupBoxMapSheet.Size = new System.Drawing.Size(153, 85);
            this.groupBoxMapSheet.TabIndex = 7;
            this.groupBoxMapSheet.TabStop = false;
            this.groupBoxMapSheet.Text = "OS Map Sheet:";
            // 
            // textBoxNorthing
            // 
            this.textBoxNorthing.Location = new System.Drawing.Point(59, 55);
            this.textBoxNorthing.Name = "textBoxNorthing";
            this.textBoxNorthing.ReadOnly = true;
            this.textBoxNorthing.Size = new System.Drawing.Size(76, 20);
            this.textBoxNorthing.TabIndex = 3;
            this.textBoxNorthing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelNorthing
            // 
            this.labelNorthing.AutoSize = true;
            this.labelNorthing.Location = new System.Drawing.Point(6, 58);
            this.labelNorthing.Name = "labelNorthing";
            this.labelNorthing.Size = new System.Drawing.Size(47, 13);
            this.labelNorthing.TabIndex = 2;
            this.labelNorthing.Text = "Northing";
            // 
            // textBoxEasting
            // 
            this.textBoxEasting.Location = new System.Drawing.Point(59, 25);
            this.textBoxEasting.Name = "textBoxEasting";
            this.textBoxEasting.ReadOnly = true;
            this.textBoxEasting.Size = new System.Drawing.Size(76, 20);
            this.textBoxEasting.TabIndex = 1;
            this.textBoxEasting.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEasting
            // 
            this.labelEasting.AutoSize = true;
            this.labelEasting.Location = new System.Drawing.Point(6, 28);
            this.labelEasting.Name = "labelEasting";
            this.labelEasting.Size = new System.Drawing.Size(42, 13);
            this.labelEasting.TabIndex = 0;
            this.labelEasting.Text = "Easting";
            // 
            // groupBoxMapView
            // 
            this.groupBoxMapView.Controls.Add(this.comboBoxScale);
            this.groupBoxMapView.Controls.Add(this.comboBoxSize);
            this.groupBoxMapView.Controls.Add(this.radioButtonScale);
            this.groupBoxMapView.Controls.Add(this.radioButtonSize);
            this.groupBoxMapView.Location = new System.Drawing.Point(176, 12);
            this.groupBoxMapView.Name = "groupBoxMapView";
            this.groupBoxMapView.Size = new System.Drawing.Size(202, 84);
            this.groupBoxMapView.TabIndex = 8;
            this.groupBoxMapView.TabStop = false;
            this.groupBoxMapView.Text = "Map View";
            // 
            // comboBoxScale
            // 
            this.comboBoxScale.FormattingEnabled = true;
            this.comboBoxScale.Items.AddRange(new object[] {
            "200",
            "500",
            "1250",
            "2500",
            "5000",
            "10000"});
            this.comboBoxScale.Location = new System.Drawing.Point(98, 55);
            this.comboBoxScale.Name = "comboBoxScale";
            this.comboBoxScale.Size = new System.Drawing.Size(98, 21);
            this.comboBoxScale.TabIndex = 3;
            // 
            // comboBoxSize
            // 
            this.comboBoxSize.FormattingEnabled = true;
            this.comboBoxSize.Items.AddRange(new object[] {
            "10",
            "50",
            "100",
            "200",
            "500",
            "1000"});
            this.comboBoxSize.Location = new System.Drawing.Point(98, 27);
            this.comboBoxSize.Name = "comboBoxSize";
            this.comboBoxSize.Size = new System.Drawing.Size(98, 21);
            this.comboBoxSize.TabIndex = 2;
            // 
            // radioButtonScale
            // 
            this.radioButtonScale.AutoSize = true;
            this.radioButtonScale.Location = new System.Drawing.Point(7, 56);
            this.radioButtonScale.Name = "radioButtonScale";
            this.radioButtonScale.Size = new System.Drawing.Size(64, 17);
            this.radioButtonScale.TabIndex = 1;
            this.radioButtonScale.TabStop = true;
            this.radioButtonScale.Text = "Scale 1:";
            this.radioButtonScale.UseVisualStyleBackColor = true;
            this.radioButtonScale.CheckedChanged += new System.EventHandler(this.radioButtonScale_CheckedChanged);
            // 
            // radioButtonSize
            // 
            this.radioButtonSize.AutoSize = true;
            this.radioButtonSize.Location = new System.Drawing.Point(7, 28);
            this.radioButtonSize.Name = "radioButtonSize";
            this.radioButtonSize.Size = new System.Drawing.Size(85, 17);
            this.radioButtonSize.TabIndex = 0;
            this.radioButtonSize.TabStop = true;
            this.radioButtonSize.Text = "Size (metres)";
            this.radioButtonSize.UseVisualStyleBackColor = true;
            this.radioButtonSize.CheckedChanged += new System.EventHandler(this.radioButtonSize_CheckedChanged);
            // 
            // labelRowCount
            // 
            this.labelRowCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelRowCount.AutoSize = true;
            this.labelRowCount.Location = new System.Drawing.Point(14, 291);
            this.labelRowCount.Name = "labelRowCount";
            this.labelRowCount.Size = new System.Drawing.Size(94, 13);
            this.labelRowCount.TabIndex = 9;
            this.labelRowCount.Text = "0 addresses found";
            this.labelRowCount.Visible = false;
            // 
            // FormGazetteerResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 326);
            this.Controls.Add(this.labelRowCount);
            this.Controls.Add(this.groupBoxMapView);
            this.Controls.Add(this.groupBoxMapSheet);
            this.Controls.Add(this.dataGridViewResults);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormGazetteerResults";
            this.Text = "Results";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGazetteerResults_FormClosing);
            this.Load += new System.EventHandler(this.FormGazetteerResults_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).EndInit();
            this.groupBoxMapSheet.ResumeLayout(false);
            this.groupBoxMapSheet.PerformLayout();
            this.groupBoxMapView.ResumeLayout(false);
            this.groupBoxMapView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.DataGridView dataGridViewResults;
        private System.Windows.Forms.GroupBox groupBoxMapSheet;
        private System.Windows.Forms.TextBox textBoxNorthing;
        private System.Windows.Forms.Label labelNorthing;
        private System.Windows.Forms.TextBox textBoxEasting;
        private System.Windows.Forms.Label labelEasting;
        private System.Windows.Forms.GroupBox groupBoxMapView;
        private System.Windows.Forms.ComboBox comboBoxScale;
        private System.Windows.Forms.ComboBox comboBoxSize;
        private System.Windows.Forms.RadioButton radioButtonScale;
        private System.Windows.Forms.RadioButton radioButtonSize;
        private System.Windows.Forms.Label labelRowCount;
    }
}
