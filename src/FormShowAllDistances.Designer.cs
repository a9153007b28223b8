namespace RoutesToSchool
{
    partial class FormShowAllDistances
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
            this.dataGridViewDistances = new System.Windows.Forms.DataGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDistances)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDistances
            // 
            this.dataGridViewDistances.AllowUserToAddRows = false;
            this.dataGridViewDistances.AllowUserToDeleteRows = false;
            this.dataGridViewDistances.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewDistances.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewDistances.ColumnCount = 6;
            this.dataGridViewDistances.Columns[0].HeaderText = "School";
            this.dataGridViewDistances.Columns[1].HeaderText = "Entrance";
            this.dataGridViewDistances.Columns[2].HeaderText = "Metres";
            this.dataGridViewDistances.Columns[3].HeaderText = "KM";
            this.dataGridViewDistances.Columns[4].HeaderText = "Miles";
            this.dataGridViewDistances.Columns[5].HeaderText = "Yards";
            this.dataGridViewDistances.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewDistances.Name = "dataGridViewDistances";
            this.dataGridViewDistances.ReadOnly = true;
            this.dataGridViewDistances.RowHeadersVisible = false;
            this.dataGridViewDistances.Size = new System.Drawing.Size(460, 208);
            this.dataGridViewDistances.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(397, 228);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormShowAllDistances
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.Controls.Add(this.dataGridViewDistances);
            this.Controls.Add(this.buttonClose);
            this.Name = "FormShowAllDistances";
            this.Text = "All distances";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDistances)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridViewDistances;
        private System.Windows.Forms.Button buttonClose;
    }
}
