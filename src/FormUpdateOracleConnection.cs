using System;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool
{
    public partial class FormUpdateOracleConnection : Form
    {
        private MapManager _sis;
        private string _dataSource;

        public FormUpdateOracleConnection(MapManager sis, string dataSource, string userName, string password)
        {
            InitializeComponent();
            _sis = sis;
            _dataSource = dataSource;
            textBoxFailed.Text = dataSource;
            textBoxNew.Text = dataSource;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // ClassGazetteerDefinition uses the updated data source in place of the failed one,
            // now and on later runs. A failed update is replaced in its turn, for the same
            // data source of the definition.
            if (_dataSource != _sis.GetProfileStr("RoutesToSchool::Oracle::UpdatedServer$", ""))
            {
                _sis.SetProfileStr("RoutesToSchool::Oracle::GazetteerServer$", _dataSource);
            }
            _sis.SetProfileStr("RoutesToSchool::Oracle::UpdatedServer$", textBoxNew.Text);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
