using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RoutesToSchool
{
    public partial class FormShowAllDistances : Form
    {
        public FormShowAllDistances(List<ClassLocation> locations, string pupilName)
        {
            InitializeComponent();
            if (!String.IsNullOrWhiteSpace(pupilName))
            {
                this.Text = String.Format("All distances for {0}", pupilName);
            }
            // In the order given, nearest first, with the units formatted as the single
            // measurement shows them.
            foreach (ClassLocation location in locations)
            {
                dataGridViewDistances.Rows.Add(location.OwningSchoolName, location.LocationName,
                    String.Format("{0:0}", location.Distance),
                    String.Format("{0:0.00}", location.Distance / 1000),
                    String.Format("{0:0.00}", location.Distance * Global.metresToMiles),
                    String.Format("{0:0}", location.Distance * Global.metresToMiles * 1760));
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
