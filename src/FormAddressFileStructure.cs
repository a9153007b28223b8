/*
 * Shows a dialog that previews up to the first ten rows of an Excel worksheet and lets the user
 * choose which columns hold the address, postcode, easting and northing, and which gazetteer field
 * matches addresses. On load the grid is filled from the sheet, the header checkbox is guessed
 * from the first row, and each combo box is filled from the grid's first row and preselected from
 * a saved profile string. Every change of selection writes back to that profile through the map
 * manager, while the header checkbox writes straight to the parent. OK, once its checks pass,
 * stores the column numbers and the gazetteer address field on the shared objects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Cadcorp.SIS.GisLink.Library;
using Microsoft.Office.Interop.Excel;

namespace RoutesToSchool
{
    public class FormAddressFileStructure : System.Windows.Forms.Form
    {
        private global::Microsoft.Office.Interop.Excel.Worksheet _xlWs;
        /// <summary>
        /// Receives the chosen column numbers and header flag; also supplies the column references
        /// used for grid headers and combo items.
        /// </summary>
        private global::RoutesToSchool.ClassAddressFile _parent;
        /// <summary>
        /// Its search and results fields fill the gazetteer combo, and its Address is set when OK
        /// is accepted.
        /// </summary>
        private global::RoutesToSchool.ClassGazetteerDefinition _gazDef;
        /// <summary>
        /// Used here only to read and write the profile strings that remember each combo's
        /// selection.
        /// </summary>
        private global::Cadcorp.SIS.GisLink.Library.MapManager _sis;
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.Button buttonClose;
        private global::System.Windows.Forms.Button buttonOk;
        private global::System.Windows.Forms.GroupBox groupBoxColumns;
        private global::System.Windows.Forms.DataGridView dataGridViewColumns;
        private global::System.Windows.Forms.GroupBox groupBoxColumnMappings;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.ComboBox comboBoxExcelAddress;
        private global::System.Windows.Forms.Label label4;
        private global::System.Windows.Forms.ComboBox comboBoxExcelPostcode;
        private global::System.Windows.Forms.Label label2;
        private global::System.Windows.Forms.ComboBox comboBoxExcelNorthing;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.ComboBox comboBoxExcelEasting;
        private global::System.Windows.Forms.GroupBox groupBox2;
        private global::System.Windows.Forms.Label label5;
        private global::System.Windows.Forms.ComboBox comboBoxGazetteerAddress;
        private global::System.Windows.Forms.CheckBox checkBoxHeaderRow;
        public FormAddressFileStructure(
            Worksheet xlWs,
            ClassAddressFile parent,
            ClassGazetteerDefinition gazDef,
            MapManager sis
        )
        {
            // Controls must exist before Load runs, and Load relies on all four fields assigned
            // below.
            this.InitializeComponent();
            this._xlWs = xlWs;
            this._parent = parent;
            this._gazDef = gazDef;
            this._sis = sis;
        }

        private void FormAddressFileStructure_Load(
            object sender,
            global::System.EventArgs e
        )
        {
            Microsoft.Office.Interop.Excel.Range range = _xlWs.UsedRange;
            // Only the first ten rows are previewed, but every used column is shown; cells are
            // read from row 1 and column 1 of the sheet.
            int rows = Math.Min(range.Rows.Count, 10);
            int cols = range.Columns.Count;
            bool hasHeaderRow = true;
            for (int i = 0; i < cols; i++)
            {
                // Header text and column name come from the parent's reference for the 1-based
                // column number.
                string col_name = _parent.ExcelColRef(i + 1);
                DataGridViewTextBoxColumn dgvc = new DataGridViewTextBoxColumn();
                dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvc.HeaderText = col_name;
                dgvc.Name = string.Format("Column{0}", col_name);

                dataGridViewColumns.Columns.Add(dgvc);
            }

            for (int row = 0; row < rows; row++)
            {
                if (row == 0)
                {
                    hasHeaderRow = true;
                }
                DataGridViewRow dgr = new DataGridViewRow();
                // The row is added before its cells are set, so Rows[row] below is always the row
                // just added.
                dataGridViewColumns.Rows.Add(dgr);
                for (int col = 0; col < cols; col++)
                {
                    // Empty cells stay null in the grid and later give an empty combo item for
                    // that column.
                    if (_xlWs.Cells[row + 1, col + 1].value2 != null)
                    {
                        string cell_value = _xlWs.Cells[row + 1, col + 1].value2.ToString();
                        dataGridViewColumns.Rows[row].Cells[col].Value = cell_value;
                        if (row == 0)
                        {
                            double dbl;
                            // A first-row cell that parses as a number, such as 5123.4, is taken
                            // as data, so the sheet is guessed to have no header row; text such as
                            // Easting leaves the guess true.
                            if (double.TryParse(cell_value, out dbl))
                            {
                                hasHeaderRow = false;
                            }
                        }
                    }
                }
            }
            this.dataGridViewColumns.ClearSelection();
            // The checkbox starts unchecked, so the change handler runs, and the parent is told,
            // only when a header row is guessed.
            this.checkBoxHeaderRow.Checked = hasHeaderRow;
            // The saved profile value is the full item text, so a saved choice is found again only
            // if both the column reference and its first-row value still match.
            this.populateComboExcelColumns(this.comboBoxExcelEasting, this._sis.GetProfileStr("RoutesToSchool::Excel::Easting$", ""));
            this.populateComboExcelColumns(this.comboBoxExcelNorthing, this._sis.GetProfileStr("RoutesToSchool::Excel::Northing$", ""));
            this.populateComboExcelColumns(this.comboBoxExcelPostcode, this._sis.GetProfileStr("RoutesToSchool::Excel::Postcode$", ""));
            this.populateComboExcelColumns(this.comboBoxExcelAddress, this._sis.GetProfileStr("RoutesToSchool::Excel::Address$", ""));
            this.populateComboGazAddress(this._sis.GetProfileStr("RoutesToSchool::Gazetteer::Address$", ""));
        }

        private void buttonClose_Click(
            object sender,
            global::System.EventArgs e
        )
        {
            this.Close();
        }

        private void buttonOk_Click(
            object sender,
            global::System.EventArgs e
        )
        {
            bool valid = true;
            // Easting and northing must both be chosen or both be none; for example, easting at
            // index 2 with northing at 0 fails this check.
            if (((this.comboBoxExcelEasting.SelectedIndex < 1 && this.comboBoxExcelNorthing.SelectedIndex > 0) || (this.comboBoxExcelEasting.SelectedIndex > 0 && this.comboBoxExcelNorthing.SelectedIndex < 1)))
            {
                // A hidden topmost owner keeps the warning above other windows and is disposed
                // after the box closes.
                using (Form owner = new Form { TopMost = true })
                {
                    MessageBox.Show(owner, "Easting and Northing must both be selected or both be none",
                        Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                valid = false;
            }
            // Without coordinates, a gazetteer address field is required; both warnings can show
            // on one click.
            if (this.comboBoxExcelEasting.SelectedIndex < 1 && this.comboBoxExcelNorthing.SelectedIndex < 1 && this.comboBoxGazetteerAddress.SelectedIndex < 1)
            {
                using (Form owner = new Form { TopMost = true })
                {
                    MessageBox.Show(owner, "If Easting and Northing are none then the Gazetteer Address column must be selected",
                        Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                valid = false;
            }
            if (valid)
            {
                // Reset first so that choosing none leaves Address null.
                this._gazDef.Address = null;
                if (this.comboBoxGazetteerAddress.SelectedIndex > 0)
                {
                    // Search fields are tried before results fields; the first exact,
                    // case-sensitive name match wins.
                    foreach (ClassGazetteerField gazfield in this._gazDef.SearchFields)
                    {
                        if (gazfield.Name == this.comboBoxGazetteerAddress.SelectedItem.ToString())
                        {
                            this._gazDef.Address = gazfield;
                            break;
                        }
                    }
                }
                if (this._gazDef.Address == null && this.comboBoxGazetteerAddress.SelectedIndex > 0)
                {
                    foreach (ClassGazetteerField gazfield in this._gazDef.ResultsFields)
                    {
                        if (gazfield.Name == this.comboBoxGazetteerAddress.SelectedItem.ToString())
                        {
                            this._gazDef.Address = gazfield;
                            break;
                        }
                    }
                }

                // Item 0 is none and item i+1 is grid column i, so SelectedIndex equals the
                // 1-based column number: the third column gives 3, and none gives 0.
                this._parent.AddressColumn = this.comboBoxExcelAddress.SelectedIndex;
                this._parent.PostcodeColumn = this.comboBoxExcelPostcode.SelectedIndex;
                this._parent.Xcolumn = this.comboBoxExcelEasting.SelectedIndex;
                this._parent.Ycolumn = this.comboBoxExcelNorthing.SelectedIndex;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Fills a combo with none followed by one item per grid column, labelled with the column
        /// reference and first-row value, and selects the item whose text matches itemToSelect
        /// ignoring case, or none.
        /// </summary>
        private void populateComboExcelColumns(
            System.Windows.Forms.ComboBox cb,
            string itemToSelect
        )
        {
            cb.Items.Clear();
            int id = 0;
            cb.Items.Add("- none");
            for (int i = 0; i < this.dataGridViewColumns.ColumnCount; i++)
            {
                string s = "";
                // Row 0 is the first previewed row, whether it holds headings or data.
                if (this.dataGridViewColumns.Rows[0].Cells[i].Value != null)
                {
                    s = string.Format(
                           "{0} - {1}",
                           this._parent.ExcelColRef(i + 1),
                           this.dataGridViewColumns.Rows[0].Cells[i].Value.ToString());
                    if (s.ToUpper() == itemToSelect.ToUpper())
                    {
                        // Count before the Add is the index the new item takes; if several items
                        // match, the last one wins.
                        id = cb.Items.Count;
                    }
                }
                // An item is added even when its text is empty, keeping item positions aligned
                // with column numbers.
                cb.Items.Add(s);
            }
            // Setting the index raises the combo's change handler, which saves the choice back to
            // the profile.
            cb.SelectedIndex = id;
        }

        /// <summary>
        /// Lists the unique names from search fields and then results fields, sorted, after a none
        /// entry, and selects the one matching itemToSelect ignoring case.
        /// </summary>
        private void populateComboGazAddress(
            string itemToSelect
        )
        {
            List<string> lst = new List<string>();
            foreach (ClassGazetteerField gzfield in this._gazDef.SearchFields)
            {
                lst.Add(gzfield.Name);
            }
            foreach (ClassGazetteerField gzfield in this._gazDef.ResultsFields)
            {
                // Names present in both field lists appear only once.
                if (!lst.Contains(gzfield.Name)) { lst.Add(gzfield.Name); }
            }
            lst.Sort();
            this.comboBoxGazetteerAddress.Items.Clear();
            this.comboBoxGazetteerAddress.Items.Add("- none");
            int selectId = 0;
            foreach (string s in lst)
            {
                if (s.ToUpper() == itemToSelect.ToUpper())
                {
                    selectId = this.comboBoxGazetteerAddress.Items.Count;
                }
                this.comboBoxGazetteerAddress.Items.Add(s);
            }
            this.comboBoxGazetteerAddress.SelectedIndex = selectId;
        }

        private void comboBoxExcelEasting_SelectedIndexChanged(
            object sender,
            EventArgs e
        )
        {
            // An empty string is saved when none is chosen, so the next load selects none.
            string itemSelected = "";
            if (this.comboBoxExcelEasting.SelectedIndex > 0)
            { itemSelected = this.comboBoxExcelEasting.SelectedItem.ToString(); }
            this._sis.SetProfileStr("RoutesToSchool::Excel::Easting$", itemSelected);
        }

        private void comboBoxExcelNorthing_SelectedIndexChanged(
            object sender,
            EventArgs e
        )
        {
            string itemSelected = "";
            if (this.comboBoxExcelNorthing.SelectedIndex > 0)
            { itemSelected = this.comboBoxExcelNorthing.SelectedItem.ToString(); }
            this._sis.SetProfileStr("RoutesToSchool::Excel::Northing$", itemSelected);
        }

        private void comboBoxExcelPostcode_SelectedIndexChanged(
            object sender,
            EventArgs e
        )
        {
            string itemSelected = "";
            if (this.comboBoxExcelPostcode.SelectedIndex > 0)
            { itemSelected = this.comboBoxExcelPostcode.SelectedItem.ToString(); }
            this._sis.SetProfileStr("RoutesToSchool::Excel::Postcode$", itemSelected);
        }

        private void comboBoxExcelAddress_SelectedIndexChanged(
            object sender,
            EventArgs e
        )
        {
            string itemSelected = "";
            if (this.comboBoxExcelAddress.SelectedIndex > 0)
            { itemSelected = this.comboBoxExcelAddress.SelectedItem.ToString(); }
            this._sis.SetProfileStr("RoutesToSchool::Excel::Address$", itemSelected);

            // OK stays usable only while an address column is chosen, so OK never stores a none
            // address column.
            this.buttonOk.Enabled = (this.comboBoxExcelAddress.SelectedIndex > 0);
        }

        private void comboBoxGazetteerAddress_SelectedIndexChanged(
            object sender,
            EventArgs e
        )
        {
            string itemSelected = "";
            if (this.comboBoxGazetteerAddress.SelectedIndex > 0)
            { itemSelected = this.comboBoxGazetteerAddress.SelectedItem.ToString(); }
            this._sis.SetProfileStr("RoutesToSchool::Gazetteer::Address$", itemSelected);
        }

        private void checkBoxHeaderRow_CheckedChanged(
            object sender,
            EventArgs e
        )
        {
            // Written straight away, so closing without OK does not undo it.
            _parent.HasHeaderRow = this.checkBoxHeaderRow.Checked;
        }

        #region Microsoft Code

        protected override void Dispose(
            bool disposing
        )
        {
            // Releases designer components only on explicit disposal, then lets the base form
            // release its own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout; OK starts disabled, the grid blocks adding or deleting rows, and the
        /// gazetteer combo is sorted.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new global::System.Windows.Forms.DataGridViewCellStyle();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::RoutesToSchool.FormAddressFileStructure));
            this.buttonClose = new global::System.Windows.Forms.Button();
            this.buttonOk = new global::System.Windows.Forms.Button();
            this.groupBoxColumns = new global::System.Windows.Forms.GroupBox();
            this.dataGridViewColumns = new global::System.Windows.Forms.DataGridView();
            this.groupBoxColumnMappings = new global::System.Windows.Forms.GroupBox();
            this.label3 = new global::System.Windows.Forms.Label();
            this.comboBoxExcelAddress = new global::System.Windows.Forms.ComboBox();
            this.label4 = new global::System.Windows.Forms.Label();
            this.comboBoxExcelPostcode = new global::System.Windows.Forms.ComboBox();
            this.label2 = new global::System.Windows.Forms.Label();
            this.comboBoxExcelNorthing = new global::System.Windows.Forms.ComboBox();
            this.label1 = new global::System.Windows.Forms.Label();
            this.comboBoxExcelEasting = new global::System.Windows.Forms.ComboBox();
            this.groupBox2 = new global::System.Windows.Forms.GroupBox();
            this.label5 = new global::System.Windows.Forms.Label();
            this.comboBoxGazetteerAddress = new global::System.Windows.Forms.ComboBox();
            this.checkBoxHeaderRow = new global::System.Windows.Forms.CheckBox();
            this.groupBoxColumns.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.dataGridViewColumns)).BeginInit();
            this.groupBoxColumnMappings.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.buttonClose.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new global::System.Drawing.Point(379, 365);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new global::System.Drawing.Size(70, 25);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new global::System.EventHandler(this.buttonClose_Click);
            this.buttonOk.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new global::System.Drawing.Point(303, 365);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new global::System.Drawing.Size(70, 25);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new global::System.EventHandler(this.buttonOk_Click);
            this.groupBoxColumns.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxColumns.Controls.Add(this.dataGridViewColumns);
            this.groupBoxColumns.Location = new global::System.Drawing.Point(12, 2);
            this.groupBoxColumns.Name = "groupBoxColumns";
            this.groupBoxColumns.Size = new global::System.Drawing.Size(437, 171);
            this.groupBoxColumns.TabIndex = 17;
            this.groupBoxColumns.TabStop = false;
            this.groupBoxColumns.Text = "Data Columns";
            this.dataGridViewColumns.AllowUserToAddRows = false;
            this.dataGridViewColumns.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = global::System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = global::System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = global::System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewColumns.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewColumns.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewColumns.Location = new global::System.Drawing.Point(3, 16);
            this.dataGridViewColumns.Name = "dataGridViewColumns";
            this.dataGridViewColumns.RowHeadersVisible = false;
            this.dataGridViewColumns.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.dataGridViewColumns.Size = new global::System.Drawing.Size(431, 152);
            this.dataGridViewColumns.TabIndex = 0;
            this.dataGridViewColumns.TabStop = false;
            this.groupBoxColumnMappings.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxColumnMappings.Controls.Add(this.comboBoxExcelPostcode);
            this.groupBoxColumnMappings.Controls.Add(this.label4);
            this.groupBoxColumnMappings.Controls.Add(this.label2);
            this.groupBoxColumnMappings.Controls.Add(this.label3);
            this.groupBoxColumnMappings.Controls.Add(this.comboBoxExcelNorthing);
            this.groupBoxColumnMappings.Controls.Add(this.comboBoxExcelAddress);
            this.groupBoxColumnMappings.Controls.Add(this.label1);
            this.groupBoxColumnMappings.Controls.Add(this.comboBoxExcelEasting);
            this.groupBoxColumnMappings.Location = new global::System.Drawing.Point(12, 203);
            this.groupBoxColumnMappings.Name = "groupBoxColumnMappings";
            this.groupBoxColumnMappings.Size = new global::System.Drawing.Size(254, 132);
            this.groupBoxColumnMappings.TabIndex = 18;
            this.groupBoxColumnMappings.TabStop = false;
            this.groupBoxColumnMappings.Text = "Excel Column Mappings";
            this.label3.AutoSize = true;
            this.label3.Location = new global::System.Drawing.Point(12, 22);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(45, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Address";
            this.comboBoxExcelAddress.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExcelAddress.FormattingEnabled = true;
            this.comboBoxExcelAddress.Location = new global::System.Drawing.Point(65, 19);
            this.comboBoxExcelAddress.Name = "comboBoxExcelAddress";
            this.comboBoxExcelAddress.Size = new global::System.Drawing.Size(160, 21);
            this.comboBoxExcelAddress.TabIndex = 0;
            this.comboBoxExcelAddress.SelectedIndexChanged += new global::System.EventHandler(this.comboBoxExcelAddress_SelectedIndexChanged);
            this.label4.AutoSize = true;
            this.label4.Location = new global::System.Drawing.Point(12, 103);
            this.label4.Name = "label4";
            this.label4.Size = new global::System.Drawing.Size(52, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Postcode";
            this.comboBoxExcelPostcode.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExcelPostcode.FormattingEnabled = true;
            this.comboBoxExcelPostcode.Location = new global::System.Drawing.Point(65, 100);
            this.comboBoxExcelPostcode.Name = "comboBoxExcelPostcode";
            this.comboBoxExcelPostcode.Size = new global::System.Drawing.Size(160, 21);
            this.comboBoxExcelPostcode.TabIndex = 3;
            this.comboBoxExcelPostcode.SelectedIndexChanged += new global::System.EventHandler(this.comboBoxExcelPostcode_SelectedIndexChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new global::System.Drawing.Point(12, 76);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(47, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Northing";
            this.comboBoxExcelNorthing.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExcelNorthing.FormattingEnabled = true;
            this.comboBoxExcelNorthing.Location = new global::System.Drawing.Point(65, 73);
            this.comboBoxExcelNorthing.Name = "comboBoxExcelNorthing";
            this.comboBoxExcelNorthing.Size = new global::System.Drawing.Size(160, 21);
            this.comboBoxExcelNorthing.TabIndex = 2;
            this.comboBoxExcelNorthing.SelectedIndexChanged += new global::System.EventHandler(this.comboBoxExcelNorthing_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(12, 49);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(42, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Easting";
            this.comboBoxExcelEasting.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExcelEasting.FormattingEnabled = true;
            this.comboBoxExcelEasting.Location = new global::System.Drawing.Point(65, 46);
            this.comboBoxExcelEasting.Name = "comboBoxExcelEasting";
            this.comboBoxExcelEasting.Size = new global::System.Drawing.Size(160, 21);
            this.comboBoxExcelEasting.TabIndex = 1;
            this.comboBoxExcelEasting.SelectedIndexChanged += new global::System.EventHandler(this.comboBoxExcelEasting_SelectedIndexChanged);
            this.groupBox2.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.comboBoxGazetteerAddress);
            this.groupBox2.Location = new global::System.Drawing.Point(12, 341);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new global::System.Drawing.Size(254, 51);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Gazetteer Column";
            this.label5.AutoSize = true;
            this.label5.Location = new global::System.Drawing.Point(12, 22);
            this.label5.Name = "label5";
            this.label5.Size = new global::System.Drawing.Size(45, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Address";
            this.comboBoxGazetteerAddress.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGazetteerAddress.FormattingEnabled = true;
            this.comboBoxGazetteerAddress.Location = new global::System.Drawing.Point(65, 19);
            this.comboBoxGazetteerAddress.Name = "comboBoxGazetteerAddress";
            this.comboBoxGazetteerAddress.Size = new global::System.Drawing.Size(160, 21);
            this.comboBoxGazetteerAddress.Sorted = true;
            this.comboBoxGazetteerAddress.TabIndex = 4;
            this.comboBoxGazetteerAddress.SelectedIndexChanged += new global::System.EventHandler(this.comboBoxGazetteerAddress_SelectedIndexChanged);
            this.checkBoxHeaderRow.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxHeaderRow.AutoSize = true;
            this.checkBoxHeaderRow.Location = new global::System.Drawing.Point(15, 179);
            this.checkBoxHeaderRow.Name = "checkBoxHeaderRow";
            this.checkBoxHeaderRow.Size = new global::System.Drawing.Size(191, 17);
            this.checkBoxHeaderRow.TabIndex = 20;
            this.checkBoxHeaderRow.Text = "First row contains column headings";
            this.checkBoxHeaderRow.UseVisualStyleBackColor = true;
            this.checkBoxHeaderRow.CheckedChanged += new global::System.EventHandler(this.checkBoxHeaderRow_CheckedChanged);
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(461, 402);
            this.Controls.Add(this.checkBoxHeaderRow);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBoxColumnMappings);
            this.Controls.Add(this.groupBoxColumns);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonClose);
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormAddressFileStructure";
            this.Text = "Address File";
            this.Load += new global::System.EventHandler(this.FormAddressFileStructure_Load);
            this.groupBoxColumns.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.dataGridViewColumns)).EndInit();
            this.groupBoxColumnMappings.ResumeLayout(false);
            this.groupBoxColumnMappings.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
