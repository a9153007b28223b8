namespace RoutesToSchool {
    partial class FormPlot {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlot));
            this.comboBoxPrintTemplate = new System.Windows.Forms.ComboBox();
            this.checkedListBoxRouteOverlays = new System.Windows.Forms.CheckedListBox();
            this.radioButtonTitleOverlayName = new System.Windows.Forms.RadioButton();
            this.radioButtonTitle = new System.Windows.Forms.RadioButton();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.checkBoxSWD = new System.Windows.Forms.CheckBox();
            this.labelSWDFolder = new System.Windows.Forms.Label();
            this.textBoxFolderSWD = new System.Windows.Forms.TextBox();
            this.groupBoxTemplate = new System.Windows.Forms.GroupBox();
            this.groupBoxRouteOverlays = new System.Windows.Forms.GroupBox();
            this.checkBoxCheckAll = new System.Windows.Forms.CheckBox();
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.labelPDFDpi = new System.Windows.Forms.Label();
            this.comboBoxPdfDpi = new System.Windows.Forms.ComboBox();
            this.buttonBrowsePDFFolder = new System.Windows.Forms.Button();
            this.checkBoxPDF = new System.Windows.Forms.CheckBox();
            this.labelPDFFolder = new System.Windows.Forms.Label();
            this.textBoxFolderPDF = new System.Windows.Forms.TextBox();
            this.buttonBrowseSwdFolder = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxTemplate.SuspendLayout();
            this.groupBoxRouteOverlays.SuspendLayout();
            this.groupBoxTitle.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxPrintTemplate
            // 
            this.comboBoxPrintTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPrintTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintTemplate.FormattingEnabled = true;
            this.comboBoxPrintTemplate.Location = new System.Drawing.Point(6, 14);
            this.comboBoxPrintTemplate.Name = "comboBoxPrintTemplate";
            this.comboBoxPrintTemplate.Size = new System.Drawing.Size(373, 21);
            this.comboBoxPrintTemplate.TabIndex = 0;
            this.comboBoxPrintTemplate.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrintTemplate_SelectedIndexChanged);
            // 
            // checkedListBoxRouteOverlays
            // 
            this.checkedListBoxRouteOverlays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBoxRouteOverlays.CheckOnClick = true;
            this.checkedListBoxRouteOverlays.FormattingEnabled = true;
            this.checkedListBoxRouteOverlays.Location = new System.Drawing.Point(6, 19);
            this.checkedListBoxRouteOverlays.Name = "checkedListBoxRouteOverlays";
            this.checkedListBoxRouteOverlays.Size = new System.Drawing.Size(372, 94);
            this.checkedListBoxRouteOverlays.TabIndex = 2;
            this.checkedListBoxRouteOverlays.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxRouteOverlays_SelectedIndexChanged);
            // 
            // radioButtonTitleOverlayName
            // 
            this.radioButtonTitleOverlayName.AutoSize = true;
            this.radioButtonTitleOverlayName.Location = new System.Drawing.Point(7, 19);
            this.radioButtonTitleOverlayName.Name = "radioButtonTitleOverlayName";
            this.radioButtonTitleOverlayName.Size = new System.Drawing.Size(163, 17);
            this.radioButtonTitleOverlayName.TabIndex = 0;
            this.radioButtonTitleOverlayName.TabStop = true;
            this.radioButtonTitleOverlayName.Text = "Use overlay name as plot title";
            this.radioButtonTitleOverlayName.UseVisualStyleBackColor = true;
            this.radioButtonTitleOverlayName.CheckedChanged += new System.EventHandler(this.radioButtonTitleOverlayName_CheckedChanged);
            // 
            // radioButtonTitle
            // 
            this.radioButtonTitle.AutoSize = true;
            this.radioButtonTitle.Location = new System.Drawing.Point(8, 43);
            this.radioButtonTitle.Name = "radioButtonTitle";
            this.radioButtonTitle.Size = new System.Drawing.Size(45, 17);
            this.radioButtonTitle.TabIndex = 1;
            this.radioButtonTitle.TabStop = true;
            this.radioButtonTitle.Text = "Title";
            this.radioButtonTitle.UseVisualStyleBackColor = true;
            this.radioButtonTitle.CheckedChanged += new System.EventHandler(this.radioButtonTitle_CheckedChanged);
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTitle.Location = new System.Drawing.Point(59, 42);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(318, 20);
            this.textBoxTitle.TabIndex = 2;
            // 
            // checkBoxSWD
            // 
            this.checkBoxSWD.AutoSize = true;
            this.checkBoxSWD.Location = new System.Drawing.Point(8, 19);
            this.checkBoxSWD.Name = "checkBoxSWD";
            this.checkBoxSWD.Size = new System.Drawing.Size(105, 17);
            this.checkBoxSWD.TabIndex = 5;
            this.checkBoxSWD.Text = "Save as SWD(s)";
            this.checkBoxSWD.UseVisualStyleBackColor = true;
            this.checkBoxSWD.CheckedChanged += new System.EventHandler(this.checkBoxSWD_CheckedChanged);
            // 
            // labelSWDFolder
            // 
            this.labelSWDFolder.AutoSize = true;
            this.labelSWDFolder.Location = new System.Drawing.Point(29, 41);
            this.labelSWDFolder.Name = "labelSWDFolder";
            this.labelSWDFolder.Size = new System.Drawing.Size(36, 13);
            this.labelSWDFolder.TabIndex = 6;
            this.labelSWDFolder.Text = "Folder";
            // 
            // textBoxFolderSWD
            // 
            this.textBoxFolderSWD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFolderSWD.Enabled = false;
            this.textBoxFolderSWD.Location = new System.Drawing.Point(71, 38);
            this.textBoxFolderSWD.Name = "textBoxFolderSWD";
            this.textBoxFolderSWD.ReadOnly = true;
            this.textBoxFolderSWD.Size = new System.Drawing.Size(270, 20);
            this.textBoxFolderSWD.TabIndex = 7;
            // 
            // groupBoxTemplate
            // 
            this.groupBoxTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTemplate.Controls.Add(this.comboBoxPrintTemplate);
            this.groupBoxTemplate.Location = new System.Drawing.Point(12, 12);
            this.groupBoxTemplate.Name = "groupBoxTemplate";
            this.groupBoxTemplate.Size = new System.Drawing.Size(385, 41);
            this.groupBoxTemplate.TabIndex = 8;
            this.groupBoxTemplate.TabStop = false;
            this.groupBoxTemplate.Text = "Print Template";
            // 
            // groupBoxRouteOverlays
            // 
            this.groupBoxRouteOverlays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRouteOverlays.Controls.Add(this.checkBoxCheckAll);
            this.groupBoxRouteOverlays.Controls.Add(this.checkedListBoxRouteOverlays);
            this.groupBoxRouteOverlays.Location = new System.Drawing.Point(12, 59);
            this.groupBoxRouteOverlays.Name = "groupBoxRouteOverlays";
            this.groupBoxRouteOverlays.Size = new System.Drawing.Size(384, 138);
            this.groupBoxRouteOverlays.TabIndex = 9;
            this.groupBoxRouteOverlays.TabStop = false;
            this.groupBoxRouteOverlays.Text = "Route Overlays";
            // 
            // checkBoxCheckAll
            // 
            this.checkBoxCheckAll.AutoSize = true;
            this.checkBoxCheckAll.Location = new System.Drawing.Point(7, 115);
            this.checkBoxCheckAll.Name = "checkBoxCheckAll";
            this.checkBoxCheckAll.Size = new System.Drawing.Size(123, 17);
            this.checkBoxCheckAll.TabIndex = 3;
            this.checkBoxCheckAll.Text = "Check / uncheck all";
            this.checkBoxCheckAll.UseVisualStyleBackColor = true;
            this.checkBoxCheckAll.CheckedChanged += new System.EventHandler(this.checkBoxCheckAll_CheckedChanged);
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTitle.Controls.Add(this.textBoxTitle);
            this.groupBoxTitle.Controls.Add(this.radioButtonTitle);
            this.groupBoxTitle.Controls.Add(this.radioButtonTitleOverlayName);
            this.groupBoxTitle.Location = new System.Drawing.Point(12, 203);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(383, 72);
            this.groupBoxTitle.TabIndex = 10;
            this.groupBoxTitle.TabStop = false;
            this.groupBoxTitle.Text = "Plot Title(s)";
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOutput.Controls.Add(this.labelPDFDpi);
            this.groupBoxOutput.Controls.Add(this.comboBoxPdfDpi);
            this.groupBoxOutput.Controls.Add(this.buttonBrowsePDFFolder);
            this.groupBoxOutput.Controls.Add(this.checkBoxPDF);
            this.groupBoxOutput.Controls.Add(this.labelPDFFolder);
            this.groupBoxOutput.Controls.Add(this.textBoxFolderPDF);
            this.groupBoxOutput.Controls.Add(this.buttonBrowseSwdFolder);
            this.groupBoxOutput.Controls.Add(this.checkBoxSWD);
            this.groupBoxOutput.Controls.Add(this.labelSWDFolder);
            this.groupBoxOutput.Controls.Add(this.textBoxFolderSWD);
            this.groupBoxOutput.Location = new System.Drawing.Point(12, 281);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(384, 139);
            this.groupBoxOutput.TabIndex = 11;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = "Output";
            // 
            // labelPDFDpi
            // 
            this.labelPDFDpi.AutoSize = true;
            this.labelPDFDpi.Location = new System.Drawing.Point(29, 114);
            this.labelPDFDpi.Name = "labelPDFDpi";
            this.labelPDFDpi.Size = new System.Drawing.Size(25, 13);
            this.labelPDFDpi.TabIndex = 14;
            this.labelPDFDpi.Text = "DPI";
            // 
            // comboBoxPdfDpi
            // 
            this.comboBoxPdfDpi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPdfDpi.Enabled = false;
            this.comboBoxPdfDpi.FormattingEnabled = true;
            this.comboBoxPdfDpi.Items.AddRange(new object[] {
            "150",
            "200",
            "300",
            "400",
            "600",
            "800",
            "1200"});
            this.comboBoxPdfDpi.Location = new System.Drawing.Point(71, 111);
            this.comboBoxPdfDpi.Name = "comboBoxPdfDpi";
            this.comboBoxPdfDpi.Size = new System.Drawing.Size(95, 21);
            this.comboBoxPdfDpi.TabIndex = 13;
            this.comboBoxPdfDpi.SelectedIndexChanged += new System.EventHandler(this.comboBoxPdfDpi_SelectedIndexChanged);
            // 
            // buttonBrowsePDFFolder
            // 
            this.buttonBrowsePDFFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowsePDFFolder.Enabled = false;
            this.buttonBrowsePDFFolder.Location = new System.Drawing.Point(347, 85);
            this.buttonBrowsePDFFolder.Name = "buttonBrowsePDFFolder";
            this.buttonBrowsePDFFolder.Size = new System.Drawing.Size(30, 20);
            this.buttonBrowsePDFFolder.TabIndex = 12;
            this.buttonBrowsePDFFolder.Text = "...";
            this.buttonBrowsePDFFolder.UseVisualStyleBackColor = true;
            this.buttonBrowsePDFFolder.Click += new System.EventHandler(this.buttonBrowsePDFFolder_Click);
            // 
            // checkBoxPDF
            // 
            this.checkBoxPDF.AutoSize = true;
            this.checkBoxPDF.Location = new System.Drawing.Point(8, 66);
            this.checkBoxPDF.Name = "checkBoxPDF";
            this.checkBoxPDF.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPDF.TabIndex = 9;
            this.checkBoxPDF.Text = "Save as PDF(s)";
            this.checkBoxPDF.UseVisualStyleBackColor = true;
            this.checkBoxPDF.CheckedChanged += new System.EventHandler(this.checkBoxPDF_CheckedChanged);
            // 
            // labelPDFFolder
            // 
            this.labelPDFFolder.AutoSize = true;
            this.labelPDFFolder.Location = new System.Drawing.Point(29, 86);
            this.labelPDFFolder.Name = "labelPDFFolder";
            this.labelPDFFolder.Size = new System.Drawing.Size(36, 13);
            this.labelPDFFolder.TabIndex = 10;
            this.labelPDFFolder.Text = "Folder";
            // 
            // textBoxFolderPDF
            // 
            this.textBoxFolderPDF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFolderPDF.Enabled = false;
            this.textBoxFolderPDF.Location = new System.Drawing.Point(71, 85);
            this.textBoxFolderPDF.Name = "textBoxFolderPDF";
            this.textBoxFolderPDF.ReadOnly = true;
            this.textBoxFolderPDF.Size = new System.Drawing.Size(270, 20);
            this.textBoxFolderPDF.TabIndex = 11;
            // 
            // buttonBrowseSwdFolder
            // 
            this.buttonBrowseSwdFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseSwdFolder.Enabled = false;
            this.buttonBrowseSwdFolder.Location = new System.Drawing.Point(347, 38);
            this.buttonBrowseSwdFolder.Name = "buttonBrowseSwdFolder";
            this.buttonBrowseSwdFolder.Size = new System.Drawing.Size(30, 20);
            this.buttonBrowseSwdFolder.TabIndex = 8;
            this.buttonBrowseSwdFolder.Text = "...";
            this.buttonBrowseSwdFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseSwdFolder.Click += new System.EventHandler(this.buttonBrowseSwdFolder_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(327, 427);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(70, 25);
            this.buttonClose.TabIndex = 14;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(251, 427);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(70, 25);
            this.buttonOK.TabIndex = 15;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 464);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxOutput);
            this.Controls.Add(this.groupBoxTitle);
            this.Controls.Add(this.groupBoxRouteOverlays);
            this.Controls.Add(this.groupBoxTemplate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPlot";
            this.Text = "Plot Route(s)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPlot_FormClosing);
            this.Load += new System.EventHandler(this.FormPlot_Load);
            this.groupBoxTemplate.ResumeLayout(false);
            this.groupBoxRouteOverlays.ResumeLayout(false);
            this.groupBoxRouteOverlays.PerformLayout();
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxTitle.PerformLayout();
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxPrintTemplate;
        private System.Windows.Forms.CheckedListBox checkedListBoxRouteOverlays;
        private System.Windows.Forms.RadioButton radioButtonTitleOverlayName;
        private System.Windows.Forms.RadioButton radioButtonTitle;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.CheckBox checkBoxSWD;
        private System.Windows.Forms.Label labelSWDFolder;
        private System.Windows.Forms.TextBox textBoxFolderSWD;
        private System.Windows.Forms.GroupBox groupBoxTemplate;
        private System.Windows.Forms.GroupBox groupBoxRouteOverlays;
        private System.Windows.Forms.CheckBox checkBoxCheckAll;
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.Label labelPDFDpi;
        private System.Windows.Forms.ComboBox comboBoxPdfDpi;
        private System.Windows.Forms.Button buttonBrowsePDFFolder;
        private System.Windows.Forms.CheckBox checkBoxPDF;
        private System.Windows.Forms.Label labelPDFFolder;
        private System.Windows.Forms.TextBox textBoxFolderPDF;
        private System.Windows.Forms.Button buttonBrowseSwdFolder;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
    }
}
