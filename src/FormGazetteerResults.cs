/*
 * Shows gazetteer search results in a grid and zooms the map to the selected address. The
 * constructor takes over a map editor and clears the loader's selected point. Load restores the
 * zoom settings from the profile and binds the results. Each selection change then goes through
 * rowSelect, which fills the map sheet reference and coordinates and sets the view by size or by
 * scale. Select hands the chosen row back through the loader before the form closes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace RoutesToSchool
{
    public partial class FormGazetteerResults : Form
    {
        private loader _loader;
        private Cadcorp.SIS.GisLink.Library.MapEditor _sis;
        /// <summary>
        /// Search definition; its Results table is bound to the grid.
        /// </summary>
        private ClassGazetteerDefinition _gaz;
        /// <summary>
        /// Stays false until Load has bound and arranged the grid, so the SelectionChanged events
        /// raised by binding do not move the map.
        /// </summary>
        private bool _enableZoom;

        public FormGazetteerResults(loader loader, ClassGazetteerDefinition gazDef)
        {
            InitializeComponent();
            _loader = loader;
            _sis = loader.SIS.TakeoverMapEditor();
            _gaz = gazDef;
            // Cleared here so the caller sees null unless Select is clicked with a row chosen.
            _loader.SelectedPoint = null;
        }

        private void FormGazetteerResults_Load(object sender, EventArgs e)
        {
            // If the stored value is not one of the listed items, the combo is left with no
            // selection.
            setComboDefault(comboBoxSize, _sis.GetProfileStr("RoutesToSchool::ZoomSize$", "500"));
            setComboDefault(comboBoxScale, _sis.GetProfileStr("RoutesToSchool::ZoomScale$", "1250"));

            if (_sis.GetProfileStr("RoutesToSchool::ZoomBySize$", "true") == "true")
            {
                // Setting the radio button raises CheckedChanged, which runs saveZoomSettings and
                // enables the matching combo.
                radioButtonSize.Checked = true;
            }
            else
            {
                radioButtonScale.Checked = true;
            }

            dataGridViewResults.DataSource = _gaz.Results;
            // The first two columns hold the easting and northing that rowSelect reads from cells
            // 0 and 1; they are hidden but stay in the row.
            dataGridViewResults.Columns[0].Visible = false;
            dataGridViewResults.Columns[1].Visible = false;

            if (dataGridViewResults.RowCount == 1)
            {
                // Zoom is switched on before selecting, so this one row moves the map immediately.
                _enableZoom = true;
                dataGridViewResults.Rows[0].Selected = true;
                // Called directly because the grid may already have row 0 selected after binding,
                // in which case setting Selected raises no change event.
                rowSelect();
                labelRowCount.Text = "1 addresses found";
            }
            else
            {
                labelRowCount.Text = string.Format("{0} addresses found", dataGridViewResults.RowCount);
                // Runs while _enableZoom is still false, so no map update follows.
                dataGridViewResults.ClearSelection();
            }

            _enableZoom = true;
            labelRowCount.Visible = true;
        }

        private void FormGazetteerResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_sis != null) _sis.Dispose();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void dataGridViewResults_SelectionChanged(object sender, EventArgs e)
        {
            rowSelect();
        }

        private void rowSelect()
        {
            if (_enableZoom)
            {
                if (dataGridViewResults.SelectedRows.Count > 0)
                {
                    groupBoxMapSheet.Text = string.Format("OS Map Sheet: {0}", getOsTileRef(Convert.ToDouble(dataGridViewResults.SelectedRows[0].Cells[0].Value), Convert.ToDouble(dataGridViewResults.SelectedRows[0].Cells[1].Value), 500));
                    textBoxEasting.Text = string.Format("{0:0.00}", Convert.ToDouble(dataGridViewResults.SelectedRows[0].Cells[0].Value));
                    textBoxNorthing.Text = string.Format("{0:0.00}", Convert.ToDouble(dataGridViewResults.SelectedRows[0].Cells[1].Value));
                    buttonSelect.Enabled = true;

                    // Parsing the two-decimal text back means the view centres on the rounded
                    // coordinates shown to the user.
                    double east = double.Parse(textBoxEasting.Text);
                    double north = double.Parse(textBoxNorthing.Text);

                    bool redraw = false;
                    
                    if (radioButtonSize.Checked)
                    {
                        double size = 0.0;
                        if (double.TryParse(comboBoxSize.Text, out size))
                        {
                            // The extent runs size metres either side of the point. For example, a
                            // size of 500 gives a 1000 m square.
                            _sis.SetViewExtent(east - size, north - size, 0.0, east + size, north + size, 0.0);
                            redraw = true;
                        }
                    }
                    else
                    {
                        double scale = 0.0;
                        if (double.TryParse(comboBoxScale.Text, out scale))
                        {
                            // A tiny extent only fixes the centre; the display scale set next
                            // decides how much is shown.
                            _sis.SetViewExtent(east - 1, north - 1, 0.0, east + 1, north + 1, 0.0);
                            _sis.SetFlt(4, 0, "_displayScale#", scale);
                            redraw = true;
                        }
                    }


                    if (redraw)
                    {
                        _sis.Redraw(1);

                        _sis.Dispose();
                        // Disposing and taking over again keeps _sis pointing at a live editor for
                        // the next selection, the profile writes and FormClosing.
                        _sis = _loader.SIS.TakeoverMapEditor();                        
                    }
                }
                else
                {
                    groupBoxMapSheet.Text = "OS Map Sheet:";
                    textBoxEasting.Text = "";
                    textBoxNorthing.Text = "";
                    buttonSelect.Enabled = false;
                }
            }
        }

        private void setComboDefault(ComboBox cb, string defaultValue)
        {
            int index = -1;
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if ((string)cb.Items[i] == defaultValue)
                {
                    index = i;
                    break;
                }
            }
            // With no match the current selection is left as it is.
            if (index > -1) cb.SelectedIndex = index;
        }

        private string getOsTileRef(double x, double y, int tileSize)
        {
            StringBuilder tileRef = new StringBuilder();

            // The index into letters is the whole 100 km band. For example, with x=451234 and
            // y=206789 this gives letters[4,2], which is "SP".
            int x100km = (int)Math.Floor(x / 100000.0);
            int y100km = (int)Math.Floor(y / 100000.0);

            string[,] letters = new string[,] { { "SV", "SQ", "SL", "SF", "SA", "NV", "NQ", "NL", "NF", "NA", "HV", "HQ", "HL" },
                                                { "SW", "SR", "SM", "SG", "SB", "NW", "NR", "NM", "NG", "NB", "HW", "HR", "HM" },
                                                { "SX", "SS", "SN", "SH", "SC", "NX", "NS", "NN", "NH", "NC", "HX", "HS", "HN" },
                                                { "SY", "ST", "SO", "SJ", "SD", "NY", "NT", "NO", "NJ", "ND", "HY", "HT", "HO" },
                                                { "SZ", "SU", "SP", "SK", "SE", "NZ", "NU", "NP", "NK", "NE", "HZ", "HU", "HP" },
                                                { "TV", "TQ", "TL", "TF", "TA", "OV", "OQ", "OL", "OF", "OA", "JV", "JQ", "JL" },
                                                { "TW", "TR", "TM", "TG", "TB", "OW", "OR", "OM", "OG", "OB", "JW", "JR", "JM" } };

            // Coordinates that are negative, or beyond 7 columns by 13 rows, make the array access
            // throw, and the method returns the fallback text.
            try
            {
                tileRef.Append(letters[x100km, y100km]);
            }
            catch
            {
                return "Outside National Grid";
            }

            // Continuing the example, the digits are x10km=5, x1km=1, y10km=0 and y1km=6, so
            // "SP5106" is built.
            int x10km = (int)Math.Floor((x - (x100km * 100000.0)) / 10000.0);
            int y10km = (int)Math.Floor((y - (y100km * 100000.0)) / 10000.0);
            int x1km = (int)Math.Floor((x - (x100km * 100000.0) - (x10km * 10000.0)) / 1000.0);
            int y1km = (int)Math.Floor((y - (y100km * 100000.0) - (y10km * 10000.0)) / 1000.0);

            tileRef.Append(x10km.ToString());
            tileRef.Append(x1km.ToString());
            tileRef.Append(y10km.ToString());
            tileRef.Append(y1km.ToString());

            // A 500 m tile adds a quarter. The 100 m digits there are 2 for x and 7 for y, so the
            // result is "SP5106NW".
            if (tileSize == 500)
            {
                int xhalf = (int)Math.Floor((x - (x100km * 100000.0) - (x10km * 10000.0) - (x1km * 1000.0)) / 100.0);
                int yhalf = (int)Math.Floor((y - (y100km * 100000.0) - (y10km * 10000.0) - (y1km * 1000.0)) / 100.0);

                if (yhalf < 5) tileRef.Append("S"); else tileRef.Append("N");
                if (xhalf < 5) tileRef.Append("W"); else tileRef.Append("E");
            }

            return tileRef.ToString();
        }

        private void radioButtonSize_CheckedChanged(object sender, EventArgs e)
        {
            saveZoomSettings();
        }

        private void radioButtonScale_CheckedChanged(object sender, EventArgs e)
        {
            saveZoomSettings();
        }

        /// <summary>
        /// A radio change raises CheckedChanged on both buttons, so this runs twice per switch. The
        /// combo texts are saved only at that moment, not when a combo alone changes.
        /// </summary>
        private void saveZoomSettings()
        {
            string size = "true";
            if (radioButtonScale.Checked)
            {
                size = "false";
                comboBoxSize.Enabled = false;
                comboBoxScale.Enabled = true;
            }
            else
            {
                comboBoxSize.Enabled = true;
                comboBoxScale.Enabled = false;
            }
            _sis.SetProfileStr("RoutesToSchool::ZoomBySize$", size);
            _sis.SetProfileStr("RoutesToSchool::ZoomSize$", comboBoxSize.Text);
            _sis.SetProfileStr("RoutesToSchool::ZoomScale$", comboBoxScale.Text);
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            if (dataGridViewResults.SelectedRows.Count == 0)
            {
                // The throwaway TopMost owner keeps the warning in front of other windows.
                MessageBox.Show(new Form() { TopMost = true }, "No addresses selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The designer gives this button DialogResult.OK, so the caller can tell a selection
            // from a plain close.
            _loader.SelectedPoint = new ClassAddressPoint(this.dataGridViewResults.SelectedRows[0]);
            this.Close();
        }
    }
}
