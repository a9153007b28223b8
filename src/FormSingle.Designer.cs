namespace RoutesToSchool
{
    partial class FormSingle
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSingle));
            this.groupBoxAddress = new System.Windows.Forms.GroupBox();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.buttonFindAddress = new System.Windows.Forms.Button();
            this.groupBoxPupil = new System.Windows.Forms.GroupBox();
            this.textBoxPupilSurname = new System.Windows.Forms.TextBox();
            this.labelPupilSurname = new System.Windows.Forms.Label();
            this.textBoxPupilForename = new System.Windows.Forms.TextBox();
            this.labelPupilForename = new System.Windows.Forms.Label();
            this.textBoxPupilReference = new System.Windows.Forms.TextBox();
            this.labelPupilReference = new System.Windows.Forms.Label();
            this.groupBoxSchool = new System.Windows.Forms.GroupBox();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.comboBoxSchool = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.buttonCalculateRoute = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.textBoxMetres = new System.Windows.Forms.TextBox();
            this.labelMetres = new System.Windows.Forms.Label();
            this.textBoxKm = new System.Windows.Forms.TextBox();
            this.labelKm = new System.Windows.Forms.Label();
            this.textBoxMiles = new System.Windows.Forms.TextBox();
            this.labelMiles = new System.Windows.Forms.Label();
            this.textBoxYards = new System.Windows.Forms.TextBox();
            this.labelYards = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxRoutingMethod = new System.Windows.Forms.GroupBox();
            this.radioButtonRoute = new System.Windows.Forms.RadioButton();
            this.radioButtonStraightLine = new System.Windows.Forms.RadioButton();
            this.textBoxSchool = new System.Windows.Forms.TextBox();
            this.textBoxEntrance = new System.Windows.Forms.TextBox();
            this.buttonAll = new System.Windows.Forms.Button();
            this.checkBoxCreateMap = new System.Windows.Forms.CheckBox();
            this.buttonCopyToClipboard = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelNoGoArea = new System.Windows.Forms.Label();
            this.groupBoxAddress.SuspendLayout();
            this.groupBoxPupil.SuspendLayout();
            this.groupBoxSchool.SuspendLayout();
            this.groupBoxRoutingMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAddress
            // 
            this.groupBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAddress.Controls.Add(this.textBoxAddress);
            this.groupBoxAddress.Controls.Add(this.buttonFindAddress);
            this.groupBoxAddress.Location = new System.Drawing.Point(12, 13);
            this.groupBoxAddress.Name = "groupBoxAddress";
            this.groupBoxAddress.Size = new System.Drawing.Size(383, 136);
            this.groupBoxAddress.TabIndex = 0;
            this.groupBoxAddress.TabStop = false;
            this.groupBoxAddress.Text = "Address";
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAddress.Location = new System.Drawing.Point(4, 53);
            this.textBoxAddress.Multiline = true;
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.ReadOnly = true;
            this.textBoxAddress.Size = new System.Drawing.Size(373, 77);
            this.textBoxAddress.TabIndex = 1;
            // 
            // buttonFindAddress
            // 
            this.buttonFindAddress.Location = new System.Drawing.Point(291, 23);
            this.buttonFindAddress.Name = "buttonFindAddress";
            this.buttonFindAddress.Size = new System.Drawing.Size(86, 24);
            this.buttonFindAddress.TabIndex = 0;
            this.buttonFindAddress.Text = "Find Address";
            this.buttonFindAddress.UseVisualStyleBackColor = true;
            this.buttonFindAddress.Click += new System.EventHandler(this.buttonFindAddress_Click);
            // 
            // groupBoxPupil
            // 
            this.groupBoxPupil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPupil.Controls.Add(this.textBoxPupilSurname);
            this.groupBoxPupil.Controls.Add(this.labelPupilSurname);
            this.groupBoxPupil.Controls.Add(this.textBoxPupilForename);
            this.groupBoxPupil.Controls.Add(this.labelPupilForename);
            this.groupBoxPupil.Controls.Add(this.textBoxPupilReference);
            this.groupBoxPupil.Controls.Add(this.labelPupilReference);
            this.groupBoxPupil.Location = new System.Drawing.Point(401, 13);
            this.groupBoxPupil.Name = "groupBoxPupil";
            this.groupBoxPupil.Size = new System.Drawing.Size(222, 135);
            this.groupBoxPupil.TabIndex = 1;
            this.groupBoxPupil.TabStop = false;
            this.groupBoxPupil.Text = "Pupil Details";
            // 
            // textBoxPupilSurname
            // 
            this.textBoxPupilSurname.Location = new System.Drawing.Point(69, 109);
            this.textBoxPupilSurname.Name = "textBoxPupilSurname";
            this.textBoxPupilSurname.Size = new System.Drawing.Size(147, 20);
            this.textBoxPupilSurname.TabIndex = 5;
            // 
            // labelPupilSurname
            // 
            this.labelPupilSurname.AutoSize = true;
            this.labelPupilSurname.Location = new System.Drawing.Point(6, 112);
            this.labelPupilSurname.Name = "labelPupilSurname";
            this.labelPupilSurname.Size = new System.Drawing.Size(49, 13);
            this.labelPupilSurname.TabIndex = 4;
            this.labelPupilSurname.Text = "Surname";
            // 
            // textBoxPupilForename
            // 
            this.textBoxPupilForename.Location = new System.Drawing.Point(69, 74);
            this.textBoxPupilForename.Name = "textBoxPupilForename";
            this.textBoxPupilForename.Size = new System.Drawing.Size(147, 20);
            this.textBoxPupilForename.TabIndex = 3;
            // 
            // labelPupilForename
            // 
            this.labelPupilForename.AutoSize = true;
            this.labelPupilForename.Location = new System.Drawing.Point(6, 77);
            this.labelPupilForename.Name = "labelPupilForename";
            this.labelPupilForename.Size = new System.Drawing.Size(54, 13);
            this.labelPupilForename.TabIndex = 2;
            this.labelPupilForename.Text = "Forename";
            // 
            // textBoxPupilReference
            // 
            this.textBoxPupilReference.Location = new System.Drawing.Point(69, 39);
            this.textBoxPupilReference.Name = "textBoxPupilReference";
            this.textBoxPupilReference.Size = new System.Drawing.Size(147, 20);
            this.textBoxPupilReference.TabIndex = 1;
            // 
            // labelPupilReference
            // 
            this.labelPupilReference.AutoSize = true;
            this.labelPupilReference.Location = new System.Drawing.Point(6, 42);
            this.labelPupilReference.Name = "labelPupilReference";
            this.labelPupilReference.Size = new System.Drawing.Size(57, 13);
            this.labelPupilReference.TabIndex = 0;
            this.labelPupilReference.Text = "Reference";
            // 
            // groupBoxSchool
            // 
            this.groupBoxSchool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxSchool.Controls.Add(this.comboBoxLocation);
            this.groupBoxSchool.Controls.Add(this.comboBoxSchool);
            this.groupBoxSchool.Controls.Add(this.buttonBrowse);
            this.groupBoxSchool.Controls.Add(this.labelDatabase);
            this.groupBoxSchool.Location = new System.Drawing.Point(12, 154);
            this.groupBoxSchool.Name = "groupBoxSchool";
            this.groupBoxSchool.Size = new System.Drawing.Size(383, 110);
            this.groupBoxSchool.TabIndex = 2;
            this.groupBoxSchool.TabStop = false;
            this.groupBoxSchool.Text = "School";
            // 
            // comboBoxLocation
            // 
            this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocation.FormattingEnabled = true;
            this.comboBoxLocation.Location = new System.Drawing.Point(4, 83);
            this.comboBoxLocation.Name = "comboBoxLocation";
            this.comboBoxLocation.Size = new System.Drawing.Size(373, 21);
            this.comboBoxLocation.TabIndex = 3;
            this.comboBoxLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocation_SelectedIndexChanged);
            // 
            // comboBoxSchool
            // 
            this.comboBoxSchool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSchool.FormattingEnabled = true;
            this.comboBoxSchool.Location = new System.Drawing.Point(4, 49);
            this.comboBoxSchool.Name = "comboBoxSchool";
            this.comboBoxSchool.Size = new System.Drawing.Size(373, 21);
            this.comboBoxSchool.TabIndex = 2;
            this.comboBoxSchool.SelectedIndexChanged += new System.EventHandler(this.comboBoxSchool_SelectedIndexChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(290, 15);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(87, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Database...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new System.Drawing.Point(7, 20);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(111, 13);
            this.labelDatabase.TabIndex = 0;
            this.labelDatabase.Text = "No database selected";
            // 
            // buttonCalculateRoute
            // 
            this.buttonCalculateRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCalculateRoute.Enabled = false;
            this.buttonCalculateRoute.Location = new System.Drawing.Point(12, 396);
            this.buttonCalculateRoute.Name = "buttonCalculateRoute";
            this.buttonCalculateRoute.Size = new System.Drawing.Size(118, 23);
            this.buttonCalculateRoute.TabIndex = 3;
            this.buttonCalculateRoute.Text = "Calculate Route";
            this.buttonCalculateRoute.UseVisualStyleBackColor = true;
            this.buttonCalculateRoute.Click += new System.EventHandler(this.buttonCalculateRoute_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPrint.Location = new System.Drawing.Point(12, 425);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(118, 23);
            this.buttonPrint.TabIndex = 4;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // textBoxMetres
            // 
            this.textBoxMetres.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxMetres.Location = new System.Drawing.Point(205, 398);
            this.textBoxMetres.Name = "textBoxMetres";
            this.textBoxMetres.ReadOnly = true;
            this.textBoxMetres.Size = new System.Drawing.Size(84, 20);
            this.textBoxMetres.TabIndex = 6;
            // 
            // labelMetres
            // 
            this.labelMetres.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelMetres.AutoSize = true;
            this.labelMetres.Location = new System.Drawing.Point(160, 402);
            this.labelMetres.Name = "labelMetres";
            this.labelMetres.Size = new System.Drawing.Size(39, 13);
            this.labelMetres.TabIndex = 5;
            this.labelMetres.Text = "Metres";
            // 
            // textBoxKm
            // 
            this.textBoxKm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxKm.Location = new System.Drawing.Point(205, 427);
            this.textBoxKm.Name = "textBoxKm";
            this.textBoxKm.ReadOnly = true;
            this.textBoxKm.Size = new System.Drawing.Size(84, 20);
            this.textBoxKm.TabIndex = 8;
            // 
            // labelKm
            // 
            this.labelKm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelKm.AutoSize = true;
            this.labelKm.Location = new System.Drawing.Point(160, 430);
            this.labelKm.Name = "labelKm";
            this.labelKm.Size = new System.Drawing.Size(23, 13);
            this.labelKm.TabIndex = 7;
            this.labelKm.Text = "KM";
            // 
            // textBoxMiles
            // 
            this.textBoxMiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxMiles.Location = new System.Drawing.Point(368, 427);
            this.textBoxMiles.Name = "textBoxMiles";
            this.textBoxMiles.ReadOnly = true;
            this.textBoxMiles.Size = new System.Drawing.Size(84, 20);
            this.textBoxMiles.TabIndex = 12;
            // 
            // labelMiles
            // 
            this.labelMiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelMiles.AutoSize = true;
            this.labelMiles.Location = new System.Drawing.Point(323, 431);
            this.labelMiles.Name = "labelMiles";
            this.labelMiles.Size = new System.Drawing.Size(31, 13);
            this.labelMiles.TabIndex = 11;
            this.labelMiles.Text = "Miles";
            // 
            // textBoxYards
            // 
            this.textBoxYards.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxYards.Location = new System.Drawing.Point(368, 398);
            this.textBoxYards.Name = "textBoxYards";
            this.textBoxYards.ReadOnly = true;
            this.textBoxYards.Size = new System.Drawing.Size(84, 20);
            this.textBoxYards.TabIndex = 10;
            // 
            // labelYards
            // 
            this.labelYards.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelYards.AutoSize = true;
            this.labelYards.Location = new System.Drawing.Point(323, 402);
            this.labelYards.Name = "labelYards";
            this.labelYards.Size = new System.Drawing.Size(34, 13);
            this.labelYards.TabIndex = 9;
            this.labelYards.Text = "Yards";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(553, 425);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(70, 25);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxRoutingMethod
            // 
            this.groupBoxRoutingMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxRoutingMethod.Controls.Add(this.labelNoGoArea);
            this.groupBoxRoutingMethod.Controls.Add(this.radioButtonRoute);
            this.groupBoxRoutingMethod.Controls.Add(this.radioButtonStraightLine);
            this.groupBoxRoutingMethod.Location = new System.Drawing.Point(12, 270);
            this.groupBoxRoutingMethod.Name = "groupBoxRoutingMethod";
            this.groupBoxRoutingMethod.Size = new System.Drawing.Size(382, 83);
            this.groupBoxRoutingMethod.TabIndex = 14;
            this.groupBoxRoutingMethod.TabStop = false;
            this.groupBoxRoutingMethod.Text = "Measurement Method";
            // 
            // radioButtonRoute
            // 
            this.radioButtonRoute.AutoSize = true;
            this.radioButtonRoute.Location = new System.Drawing.Point(10, 43);
            this.radioButtonRoute.Name = "radioButtonRoute";
            this.radioButtonRoute.Size = new System.Drawing.Size(233, 17);
            this.radioButtonRoute.TabIndex = 1;
            this.radioButtonRoute.TabStop = true;
            this.radioButtonRoute.Text = "Follow the roads and paths (Network Route)";
            this.radioButtonRoute.UseVisualStyleBackColor = true;
            this.radioButtonRoute.CheckedChanged += new System.EventHandler(this.radioButtonRoute_CheckedChanged);
            // 
            // radioButtonStraightLine
            // 
            this.radioButtonStraightLine.AutoSize = true;
            this.radioButtonStraightLine.Location = new System.Drawing.Point(10, 20);
            this.radioButtonStraightLine.Name = "radioButtonStraightLine";
            this.radioButtonStraightLine.Size = new System.Drawing.Size(170, 17);
            this.radioButtonStraightLine.TabIndex = 0;
            this.radioButtonStraightLine.TabStop = true;
            this.radioButtonStraightLine.Text = "As the crow flies (Straight Line)";
            this.radioButtonStraightLine.UseVisualStyleBackColor = true;
            this.radioButtonStraightLine.CheckedChanged += new System.EventHandler(this.radioButtonStraightLine_CheckedChanged);
            // 
            // textBoxSchool
            // 
            this.textBoxSchool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxSchool.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxSchool.Location = new System.Drawing.Point(205, 356);
            this.textBoxSchool.Name = "textBoxSchool";
            this.textBoxSchool.ReadOnly = true;
            this.textBoxSchool.Size = new System.Drawing.Size(247, 13);
            this.textBoxSchool.TabIndex = 15;
            // 
            // textBoxEntrance
            // 
            this.textBoxEntrance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxEntrance.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxEntrance.Location = new System.Drawing.Point(205, 376);
            this.textBoxEntrance.Name = "textBoxEntrance";
            this.textBoxEntrance.ReadOnly = true;
            this.textBoxEntrance.Size = new System.Drawing.Size(247, 13);
            this.textBoxEntrance.TabIndex = 16;
            // 
            // buttonAll
            // 
            this.buttonAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAll.Location = new System.Drawing.Point(458, 356);
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.Size = new System.Drawing.Size(69, 39);
            this.buttonAll.TabIndex = 17;
            this.buttonAll.Text = "List all";
            this.buttonAll.UseVisualStyleBackColor = true;
            this.buttonAll.Visible = false;
            this.buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // checkBoxCreateMap
            // 
            this.checkBoxCreateMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxCreateMap.AutoSize = true;
            this.checkBoxCreateMap.Location = new System.Drawing.Point(14, 375);
            this.checkBoxCreateMap.Name = "checkBoxCreateMap";
            this.checkBoxCreateMap.Size = new System.Drawing.Size(81, 17);
            this.checkBoxCreateMap.TabIndex = 18;
            this.checkBoxCreateMap.Text = "Create Map";
            this.checkBoxCreateMap.UseVisualStyleBackColor = true;
            this.checkBoxCreateMap.CheckedChanged += new System.EventHandler(this.checkBoxCreateMap_CheckedChanged);
            // 
            // buttonCopyToClipboard
            // 
            this.buttonCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCopyToClipboard.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyToClipboard.Image")));
            this.buttonCopyToClipboard.Location = new System.Drawing.Point(458, 425);
            this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            this.buttonCopyToClipboard.Size = new System.Drawing.Size(24, 24);
            this.buttonCopyToClipboard.TabIndex = 19;
            this.toolTip1.SetToolTip(this.buttonCopyToClipboard, "Copy result to clipboard");
            this.buttonCopyToClipboard.UseVisualStyleBackColor = true;
            this.buttonCopyToClipboard.Visible = false;
            this.buttonCopyToClipboard.Click += new System.EventHandler(this.buttonCopyToClipboard_Click);
            // 
            // labelNoGoArea
            // 
            this.labelNoGoArea.AutoSize = true;
            this.labelNoGoArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoGoArea.ForeColor = System.Drawing.Color.Red;
            this.labelNoGoArea.Location = new System.Drawing.Point(26, 63);
            this.labelNoGoArea.Name = "labelNoGoArea";
            this.labelNoGoArea.Size = new System.Drawing.Size(70, 13);
            this.labelNoGoArea.TabIndex = 2;
            this.labelNoGoArea.Text = "No go area";
            this.labelNoGoArea.Visible = false;
            // 
            // FormSingle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 463);
            this.Controls.Add(this.buttonCopyToClipboard);
            this.Controls.Add(this.checkBoxCreateMap);
            this.Controls.Add(this.buttonAll);
            this.Controls.Add(this.textBoxEntrance);
            this.Controls.Add(this.textBoxSchool);
            this.Controls.Add(this.groupBoxRoutingMethod);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.textBoxMiles);
            this.Controls.Add(this.labelMiles);
            this.Controls.Add(this.textBoxYards);
            this.Controls.Add(this.labelYards);
            this.Controls.Add(this.textBoxKm);
            this.Controls.Add(this.labelKm);
            this.Controls.Add(this.textBoxMetres);
            this.Controls.Add(this.labelMetres);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonCalculateRoute);
            this.Controls.Add(this.groupBoxSchool);
            this.Controls.Add(this.groupBoxPupil);
            this.Controls.Add(this.groupBoxAddress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSingle";
            this.Text = "Single Measurement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSingle_FormClosing);
            this.Load += new System.EventHandler(this.FormSingle_Load);
            this.groupBoxAddress.ResumeLayout(false);
            this.groupBoxAddress.PerformLayout();
            this.groupBoxPupil.ResumeLayout(false);
            this.groupBoxPupil.PerformLayout();
            this.groupBoxSchool.ResumeLayout(false);
            this.groupBoxSchool.PerformLayout();
            this.groupBoxRoutingMethod.ResumeLayout(false);
            this.groupBoxRoutingMethod.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxAddress;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Button buttonFindAddress;
        private System.Windows.Forms.GroupBox groupBoxPupil;
        private System.Windows.Forms.TextBox textBoxPupilSurname;
        private System.Windows.Forms.Label labelPupilSurname;
        private System.Windows.Forms.TextBox textBoxPupilForename;
        private System.Windows.Forms.Label labelPupilForename;
        private System.Windows.Forms.TextBox textBoxPupilReference;
        private System.Windows.Forms.Label labelPupilReference;
        private System.Windows.Forms.GroupBox groupBoxSchool;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.ComboBox comboBoxSchool;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.Button buttonCalculateRoute;
        private System.Windows.Forms.Button buttonPrint;
        private System.Windows.Forms.TextBox textBoxMetres;
        private System.Windows.Forms.Label labelMetres;
        private System.Windows.Forms.TextBox textBoxKm;
        private System.Windows.Forms.Label labelKm;
        private System.Windows.Forms.TextBox textBoxMiles;
        private System.Windows.Forms.Label labelMiles;
        private System.Windows.Forms.TextBox textBoxYards;
        private System.Windows.Forms.Label labelYards;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxRoutingMethod;
        private System.Windows.Forms.RadioButton radioButtonRoute;
        private System.Windows.Forms.RadioButton radioButtonStraightLine;
        private System.Windows.Forms.TextBox textBoxSchool;
        private System.Windows.Forms.TextBox textBoxEntrance;
        private System.Windows.Forms.Button buttonAll;
        private System.Windows.Forms.CheckBox checkBoxCreateMap;
        private System.Windows.Forms.Button buttonCopyToClipboard;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelNoGoArea;
    }
}
