using System;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool
{
    public partial class FormSearchGazetteer : Form
    {
        private MapManager _sis;
        private ClassGazetteerDefinition _gaz;

        public FormSearchGazetteer(MapManager sis, ClassGazetteerDefinition gazDef)
        {
            InitializeComponent();
            _sis = sis;
            _gaz = gazDef;
            // One grid row per search field: column 0 the field name, column 1 the value to find.
            foreach (ClassGazetteerField field in _gaz.SearchFields)
            {
                dataGridViewFields.Rows.Add(field.Name, "");
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // A free-text search looks in every search field; otherwise each field is matched on
            // the value given for it.
            string whereClause;
            if (!String.IsNullOrWhiteSpace(textBoxSearch.Text))
            {
                whereClause = _gaz.Database.GetWhereClause(textBoxSearch, _gaz.SearchFields);
            }
            else
            {
                whereClause = _gaz.Database.GetWhereClause(dataGridViewFields, _gaz.SearchFields);
            }

            _gaz.Search(whereClause);
            if (_gaz.Results.Rows.Count == 0)
            {
                MessageBox.Show(new Form { TopMost = true }, "No addresses found", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
