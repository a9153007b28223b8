namespace RoutesToSchool
{
    partial class FormUpdateOracleConnection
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
            this.labelFailed = new System.Windows.Forms.Label();
            this.textBoxFailed = new System.Windows.Forms.TextBox();
            this.labelNew = new System.Windows.Forms.Label();
            this.textBoxNew = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFailed
            // 
            this.labelFailed.AutoSize = true;
            this.labelFailed.Location = new System.Drawing.Point(12, 9);
            this.labelFailed.Name = "labelFailed";
            this.labelFailed.Text = "Unable to connect to the gazetteer at:";
            // 
            // textBoxFailed
            // 
            this.textBoxFailed.Location = new System.Drawing.Point(12, 25);
            this.textBoxFailed.Name = "textBoxFailed";
            this.textBoxFailed.ReadOnly = true;
            this.textBoxFailed.Size = new System.Drawing.Size(367, 20);
            this.textBoxFailed.TabIndex = 0;
            // 
            // labelNew
            // 
            this.labelNew.AutoSize = true;
            this.labelNew.Location = new System.Drawing.Point(12, 55);
            this.labelNew.Name = "labelNew";
            this.labelNew.Text = "New data source:";
            // 
            // textBoxNew
            // 
            this.textBoxNew.Location = new System.Drawing.Point(12, 71);
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.Size = new System.Drawing.Size(367, 20);
            this.textBoxNew.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(223, 101);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(304, 101);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormUpdateOracleConnection
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(391, 136);
            this.Controls.Add(this.labelFailed);
            this.Controls.Add(this.textBoxFailed);
            this.Controls.Add(this.labelNew);
            this.Controls.Add(this.textBoxNew);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "FormUpdateOracleConnection";
            this.Text = "Update Gazetteer Connection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelFailed;
        private System.Windows.Forms.TextBox textBoxFailed;
        private System.Windows.Forms.Label labelNew;
        private System.Windows.Forms.TextBox textBoxNew;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
