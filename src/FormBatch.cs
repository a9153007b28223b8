/*
 * Batch dialog that takes a spreadsheet of addresses and places each row as a point on a new map
 * overlay. It then measures from each point to one or more school locations, by straight line or
 * by network route, and exports the nearest location and its distance for each address to a new
 * spreadsheet. It can also leave route lines on the map. Load restores settings from an XML config
 * file and the map editor's profile, and closes the form when the gazetteer or no-go check fails.
 * Calculate Routes runs the steps in order: matchAndPlot creates the overlay and points,
 * calcDistances writes Distance_n# and Location_n$ onto the address points for each location n,
 * and ExportToExcel and createRoutes then each pick the smallest Distance_n# per point. The state
 * these steps share lives in fields: the map editor, the chosen locations, the snap radius, the
 * search limit and the no-go area.
 */
using Cadcorp.SIS.GisLink.Library;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace RoutesToSchool
{
    /// <summary>
    /// Batch form that holds one map editor, taken over from the loader, for its whole lifetime;
    /// the editor is disposed on closing, and createRoutes may swap it for a fresh one.
    /// </summary>
    public class FormBatch : Form
    {
        /*********************
         * MEMBERS
         *********************/
        #region Members

        // SIS object types
        private const int ObjectCurrentItem = 0;
        /// <summary>
        /// Object type codes passed as the first argument of GetInt, SetInt, SetStr and GetFlt;
        /// ObjectWindow addresses the map window and ObjectOverlay addresses an overlay by number.
        /// </summary>
        private const int ObjectWindow = 4;
        private const int ObjectOverlay = 5;

        /// <summary>
        /// Source of the map editor; kept so that createRoutes can take over a fresh editor and
        /// Load can clear the selected point.
        /// </summary>
        private loader _loader;
        /// <summary>
        /// Map editor owned by this form; disposed in FormBatch_FormClosing and replaced in
        /// createRoutes once routes have been drawn.
        /// </summary>
        private MapEditor _sis;
        /// <summary>
        /// Name of the no-go area, filled by Global.noGoLocusAvailable and passed to MultiRoute and
        /// MeasureRoute; it may be blank, in which case the label stays hidden.
        /// </summary>
        private string _noGoArea;    
        /// <summary>
        /// School database, opened from the profile path or through Browse; queried by getLocations
        /// and by the combo fillers in Global.
        /// </summary>
        private ClassDatabase _schoolDatabase;
        /// <summary>
        /// Parsed config XML; set to null when the file is missing or when loading or parsing its
        /// values fails.
        /// </summary>
        private XmlDocument _configFile;
        /// <summary>
        /// Snap distance from config/map/networkSnapRadius; used to snap both ends of a route onto
        /// the network and passed to MultiRoute.
        /// </summary>
        private double _snapRadius;
        /// <summary>
        /// Limit from config/map/networkFindNearestLimit, passed to MultiRoute.
        /// </summary>
        private double _maxFindNearest;
        /// <summary>
        /// Workbook chosen with Select Address File; its row count, header flag and column numbers
        /// drive matchAndPlot, and while it is null Calculate Routes stays disabled.
        /// </summary>
        private ClassAddressFile _addressFile;
        /// <summary>
        /// Gazetteer access; Load closes the form when it has no connection, and matchAndPlot reads
        /// its Results table after each postcode lookup.
        /// </summary>
        private ClassGazetteerDefinition _gazDef;
        /// <summary>
        /// Locations measured in the current run; the location at index i pairs with the attribute
        /// suffix i + 1 (Distance_{i+1}#, Location_{i+1}$) that calcDistances writes.
        /// </summary>
        private List<ClassLocation> _locations;
        #endregion

        /*********************
         * DESIGNER VARIABLES
         *********************/
        #region Designer Variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxSchool;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.ComboBox comboBoxSchool;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.GroupBox groupBoxRoutingMethod;
        private System.Windows.Forms.RadioButton radioButtonRoute;
        private System.Windows.Forms.RadioButton radioButtonStraightLine;
        private System.Windows.Forms.Button buttonCalculateRoute;
        private System.Windows.Forms.GroupBox groupBoxAddress;
        private System.Windows.Forms.Button buttonFindAddress;
        private System.Windows.Forms.TextBox textBoxAddressFile;
        private System.Windows.Forms.CheckBox checkBoxCreateMap;
        /// <summary>
        /// Shows the route n of m progress text, and only while createRoutes is measuring a network
        /// route.
        /// </summary>
        private Label labelProgress;
        private ToolTip toolTip1;
        private Label labelNoGoArea;

        #endregion

        /*********************
         * INITIALISATION
         *********************/
        #region Initialisation

        public FormBatch(loader loader)
        {
            InitializeComponent();

            this._loader = loader;

            // Copy of the currently active map editor
            this._sis = loader.SIS.TakeoverMapEditor();

            // Named filters used later: TopologyFilter keeps links and nodes for MultiRoute and
            // MeasureRoute, and PointFilter selects the points that createRoutes deletes.
            _sis.CreateClassTreeFilter("TopologyFilter", "-Item +Link +Node");
            _sis.CreateClassTreeFilter("PointFilter", "-Item +Point");
        }

        #endregion

        /*********************
         * EVENT HANDLERS
         *********************/
        #region Event Handlers

        private void FormBatch_Load(object sender, EventArgs e)
        {
            // Load the configuration file
            string configFile = Global.getConfigFileName("routesToSchoolConfig.xml");

            // A missing or unreadable config file leaves _configFile null but does not close the
            // form; the rest of Load still runs.
            if (File.Exists(configFile))
            {
                this._configFile = new XmlDocument();
                
                try
                {
                    _configFile.Load(configFile);

                    // Both values must parse as doubles; a parse failure lands in the catch below,
                    // which also discards the XML that did load.
                    this._snapRadius = Double.Parse(Global.getConfigNodeValue(this._configFile, "config/map/networkSnapRadius"));
                    this._maxFindNearest = Double.Parse(Global.getConfigNodeValue(this._configFile, "config/map/networkFindNearestLimit"));
                }
                catch (Exception ex)
                {
                    // A new TopMost form is passed as the owner so that the message box is raised
                    // above other windows.
                    MessageBox.Show(new Form { TopMost = true }, String.Format("Error reading config file\n{0}", ex.Message), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    this._configFile = null;
                }
                
            }
            else
            {
                MessageBox.Show(String.Format("Config file not found\n{0}", configFile), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                this._configFile = null;
            }

            // Last database path from the profile; a blank value means none has been chosen, and
            // the label keeps its designer text.
            String accessDatabase = this._sis.GetProfileStr("RoutesToSchool::SchoolDatabase$", "");

            if (accessDatabase != "")
            {
                this._schoolDatabase = new ClassDbAccess(accessDatabase);

                // A null Connection means the database could not be opened; the combos are then
                // left unfilled.
                if (this._schoolDatabase.Connection != null)
                {
                    // The label shows only the file name, while the tooltip carries the full path.
                    this.labelDatabase.Text = Global.getFileNameFromFullPath(accessDatabase);
                    this.toolTip1.SetToolTip(this.labelDatabase, accessDatabase);

                    // Populate the locations combo
                    Global.populateSchoolCombo(this._configFile, this._schoolDatabase, this.comboBoxSchool, this.comboBoxLocation, false);
                }
                
            }

            // Defaults to Route; any stored value other than Route selects straight line.
            string measurementMethod = this._sis.GetProfileStr("RoutesToSchool::MeasurementMethod$", "Route");

            if (measurementMethod == "Route")
            {
                // Setting Checked raises CheckedChanged, so saveMeasurementOption writes the
                // choice back to the profile and colours the no-go label before the user touches
                // anything.
                this.radioButtonRoute.Checked = true;
            }
            else
            {
                this.radioButtonStraightLine.Checked = true;
            }

            // Clear the selected point
            this._loader.SelectedPoint = null;

            // Load the template file
            if (!Global.openNol(this._sis, "RoutesToSchoolTemplates.nol"))
            {
                MessageBox.Show(new Form { TopMost = true }, "Could not open NOL file: RoutesToSchoolTemplates.nol", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Defaults to Yes; when this changes Checked it raises
            // checkBoxCreateMap_CheckedChanged, which stores the value back.
            this.checkBoxCreateMap.Checked = this._sis.GetProfileStr("RoutesToSchool::PlotAddresses$", "Yes") == "Yes";

            // Create gazetteer definition class
            this._gazDef = new ClassGazetteerDefinition(_sis);

            // Without a gazetteer connection the form closes inside Load, and the remaining setup
            // steps do not run.
            if (!this._gazDef.HaveConnection)
            {
                this.Close();
                return;
            }

            // Check for no-go area
            if (!Global.noGoLocusAvailable(this._sis, out _noGoArea))
            {
                this.Close();
                return;
            }

            // The no-go label stays hidden when the check succeeds but the area name is blank.
            if (!String.IsNullOrWhiteSpace(_noGoArea))
            {
                this.labelNoGoArea.Text = String.Format("No go area: {0}", _noGoArea);
                this.labelNoGoArea.Visible = true;
            }
        }

        #region Form closing event handler
        /// <summary>
        /// Form closing event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormBatch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes whichever editor is current, which may be the one createRoutes took over.
            if (this._sis != null)
            {
                this._sis.Dispose();
            }
        }
        #endregion

        #region Button click handlers

        /// <summary>
        /// Close button click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Browse button click handler
        /// <para>Ask the user for the location of the school database</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            string accessDatabase = this._sis.GetProfileStr("RoutesToSchool::SchoolDatabase$", "");

            if (!String.IsNullOrWhiteSpace(accessDatabase))
            {
                // The dialog opens in the folder of the last database.
                ofd.InitialDirectory = Path.GetDirectoryName(accessDatabase);
            }

            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Multiselect = false;
            // Only Access database files are offered.
            ofd.Filter = "School Database|*.accdb;*.mdb";

            // The database path is saved to the profile only when the database opens; the combos
            // are refilled either way from whatever _schoolDatabase now holds.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The new database object replaces the previous one even if it then fails to open.
                this._schoolDatabase = new ClassDbAccess(ofd.FileName);

                if (this._schoolDatabase.Connection != null)
                {
                    this.labelDatabase.Text = Global.getFileNameFromFullPath(ofd.FileName);
                    this.toolTip1.SetToolTip(this.labelDatabase, ofd.FileName);

                    this._sis.SetProfileStr("RoutesToSchool::SchoolDatabase$", ofd.FileName);
                }
                else
                {
                    this.labelDatabase.Text = "No database selected";
                    this.toolTip1.SetToolTip(this.labelDatabase, null);
                }

                // Populate the locations combo
                Global.populateSchoolCombo(this._configFile, this._schoolDatabase, this.comboBoxSchool, this.comboBoxLocation, false);
            }
        }

        /// <summary>
        /// School combo changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // hide the locations combo if there are no locations
            ClassSchool cSchool = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];

            // A school whose reference is #TAG stands for a tag group, so the location combo is
            // hidden for it and getLocations queries by tag instead.
            comboBoxLocation.Visible = cSchool.SchoolReference != "#TAG";

            // Populate the locations combo
            Global.populateLocationCombo(this._configFile, this._schoolDatabase, this.comboBoxSchool, this.comboBoxLocation);
        }

        /// <summary>
        /// Route type changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonStraightLine_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons call the same saver, so each switch runs it twice, once for the
            // button being unchecked and once for the one being checked; the result depends only
            // on radioButtonRoute.
            saveMeasurementOption();
        }

        /// <summary>
        /// Route type changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonRoute_CheckedChanged(object sender, EventArgs e)
        {
            saveMeasurementOption();
        }

        /// <summary>
        /// Save the measurement options to the profile
        /// </summary>
        private void saveMeasurementOption()
        {
            // The no-go area is only passed to the network routing calls, so its label is red for
            // Route and grey for straight line.
            if (radioButtonRoute.Checked)
            {
                _sis.SetProfileStr("RoutesToSchool::MeasurementMethod$", "Route");

                labelNoGoArea.ForeColor = Color.Red;
            }
            else
            {
                _sis.SetProfileStr("RoutesToSchool::MeasurementMethod$", "Straight");

                labelNoGoArea.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Find address button click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFindAddress_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Multiselect = false;
            ofd.Filter = "Excel Workbook|*.xls;*.xlsx";
            ofd.Title = "Select an address file";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // A fresh ClassAddressFile is created for each selection; if OpenWorkBook fails it
                // is set back to null, which keeps Calculate Routes disabled.
                this._addressFile = new ClassAddressFile();

                if (this._addressFile.OpenWorkBook(ofd.FileName, this._gazDef, this._sis))
                {
                    this.textBoxAddressFile.Text = Global.getFileNameFromFullPath(ofd.FileName);
                    this.toolTip1.SetToolTip(this.textBoxAddressFile, ofd.FileName);

                    // Enabled only when an address file is open and a location past index 0 is
                    // chosen; comboBoxLocation_SelectedIndexChanged applies the same rule when the
                    // location changes.
                    this.buttonCalculateRoute.Enabled = this._addressFile != null && this.comboBoxLocation.SelectedIndex > 0;
                }
                else
                {
                    this.textBoxAddressFile.Text = "No address file selected";
                    this.toolTip1.SetToolTip(this.textBoxAddressFile, null);
                    this._addressFile = null;

                    this.buttonCalculateRoute.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Location combo index changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonCalculateRoute.Enabled = this._addressFile != null && this.comboBoxLocation.SelectedIndex > 0;
        }

        /// <summary>
        /// Calculate route button click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCalculateRoute_Click(object sender, EventArgs e)
        {
            // An index of 0 or -1 is treated as no school selected, and the run stops here.
            if (this.comboBoxSchool.SelectedIndex <= 0)
            {
                MessageBox.Show(new Form { TopMost = true }, "No school selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // getLocations, getOverlayName and getSchoolName read these same combo selections
            // again later in the run.
            ClassSchool selectedSchool = (ClassSchool)this.comboBoxSchool.Items[this.comboBoxSchool.SelectedIndex];
            ClassLocation selectedLocation = (ClassLocation)this.comboBoxLocation.Items[this.comboBoxLocation.SelectedIndex];

            // For #NEAREST every location that the query returns is measured, and each address
            // later keeps the closest one; otherwise only the chosen location is measured, tagged
            // with the school name for the map and the export.
            if (selectedLocation.LocationReference == "#NEAREST")
            {
                _locations = this.getLocations();
            }
            else
            {
                _locations = new List<ClassLocation>();
                selectedLocation.OwningSchoolName = selectedSchool.SchoolName;
                _locations.Add(selectedLocation);
            }

            if (this._locations.Count > 0)
            {
                // Returns the new overlay number, or -1 when the file is gone or no row was
                // plotted.
                int addressOverlayNo = matchAndPlot(this._addressFile.FileName);

                if (addressOverlayNo >= 0)
                {
                    // Create a combined list of all the address points on the overlay
                    this._sis.CreateListFromOverlay(addressOverlayNo, "addressPoints");

                    // counter runs 1..n in _locations order, which matches the i + 1 suffix that
                    // ExportToExcel and createRoutes use to read Distance_n# and Location_n$.
                    int counter = 0;
                    foreach (ClassLocation location in _locations)
                    {
                        counter++;
                        this.calcDistances(addressOverlayNo, location, "addressPoints", counter);
                    }

                    // Emptied once all locations are measured; the later steps build their own
                    // list named export from the overlay.
                    this._sis.EmptyList("addressPoints");

                    // A blank file name skips both the export and the map routes; the overlay is
                    // still kept when Create Map is ticked.
                    string newExcelFile = Global.promptForExcelFileName(this._sis);

                    if (!String.IsNullOrWhiteSpace(newExcelFile))
                    {
                        this.ExportToExcel(newExcelFile, selectedSchool.SchoolName, addressOverlayNo);

                        // createRoutes runs after the export because it deletes the address points
                        // that the export reads.
                        if (this.checkBoxCreateMap.Checked)
                        {
                            this.createRoutes(selectedSchool.SchoolName, addressOverlayNo);
                        }
                    }

                    // Without Create Map the overlay of points only served the measurements, so it
                    // is removed.
                    if (!this.checkBoxCreateMap.Checked)
                    {
                        this._sis.RemoveOverlay(addressOverlayNo);
                    }
                }
                else
                {
                    MessageBox.Show(new Form { TopMost = true }, "No address points loaded", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            else
            {
                MessageBox.Show(new Form { TopMost = true }, "No locations found", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }
        #endregion

        #endregion

        /*********************
         * METHODS
         *********************/
        #region Methods

        /// <summary>
        /// Uses the Gazetteer to find the address coordinates of all the address points in a spreadsheet
        /// </summary>
        /// <param name="excelFile"></param>
        /// <returns>The number of the new address overlay</returns>
        private int matchAndPlot(string excelFile)
        {
            // Stays -1 when the file is missing or no row was plotted.
            int newOverlayNo = -1;

            if (!String.IsNullOrWhiteSpace(excelFile) && File.Exists(excelFile))
            {
                // The count read here is used as the insert position for the new overlay, as the
                // default overlay that the points below go to, and as the overlay number returned.
                int currentOverlay = this._sis.GetInt(ObjectWindow, 0, "_nOverlay&");
                this._sis.CreateInternalOverlay(getOverlayName(), (short)currentOverlay);
                this._sis.SetInt(ObjectWindow, 0, "_nDefaultOverlay&", currentOverlay);

                // Switch screen redraw off
                this._sis.SetInt(ObjectWindow, 0, "_bRedraw&", Convert.ToInt32(false));

                // Counts every row given a point, matched or not; the overlay is removed only when
                // this is zero.
                int matchCount = 0;

                try
                {
                    // Open the spreadsheet in memory
                    dynamic excelApp = new Excel.Application();

                    Excel.Workbook excelWorkbook = null;

                    try
                    {
                        // Opened inside the try, so that the application is quit and released
                        // below even when the workbook cannot be opened.
                        excelWorkbook = excelApp.Workbooks.Open(excelFile, false, true);

                        Cursor.Current = Cursors.WaitCursor;

                        // Only the first worksheet is read; interop collections are 1-based.
                        if (excelWorkbook.Worksheets.Count > 0)
                        {
                            Excel.Worksheet worksheet = (Excel.Worksheet)excelWorkbook.Worksheets[1];

                            // Row and column counts come from ClassAddressFile, not from the sheet
                            // itself.
                            if (this._addressFile.RowCount > 0 && this._addressFile.ColumnCount > 0)
                            {
                                // Name of the gazetteer's address column, taken from the profile;
                                // a blank value turns gazetteer matching off and leaves only the
                                // X/Y columns.
                                string gazAddressColumn = this._sis.GetProfileStr("RoutesToSchool::Gazetteer::Address$", "");

                                // Loop through the rows of the spreadsheet
                                for (int currentRow = 1; currentRow < this._addressFile.RowCount + 1; currentRow++)
                                {
                                    // Rows run from 1 to RowCount inclusive, and row 1 is skipped
                                    // when the file has a header row.
                                    if (currentRow == 1 && this._addressFile.HasHeaderRow)
                                    {
                                        continue;
                                    }

                                    // default to invalid ordinance survey cordinates
                                    double osx = 0;
                                    // (0, 0) remains the position of any row that finds no
                                    // coordinates.
                                    double osy = 0;
                                    bool coordsFound = false;
                                    string addressValue = null;
                                    string matchedAddressValue = null;

                                    // Look for a address
                                    if (worksheet.Cells[currentRow, this._addressFile.AddressColumn].value2 != null)
                                    {
                                        // value2 is the raw cell value, so a numeric cell comes
                                        // back as a double and is turned into text here.
                                        addressValue = worksheet.Cells[currentRow, this._addressFile.AddressColumn].value2.ToString();
                                    }

                                    // Do we have a X and Y coordinates
                                    if (this._addressFile.Xcolumn > 0 && this._addressFile.Ycolumn > 0)
                                    {
                                        // Both X and Y columns must be set (above 0), hold values
                                        // and parse as doubles; otherwise the row falls through to
                                        // the gazetteer.
                                        if (worksheet.Cells[currentRow, this._addressFile.Xcolumn].value2 != null && worksheet.Cells[currentRow, this._addressFile.Ycolumn].value2 != null)
                                        {
                                            string xValue = worksheet.Cells[currentRow, this._addressFile.Xcolumn].value2.ToString();
                                            string yValue = worksheet.Cells[currentRow, this._addressFile.Ycolumn].value2.ToString();

                                            if (double.TryParse(xValue, out osx) && double.TryParse(yValue, out osy))
                                            {
                                                coordsFound = true;
                                            }
                                        }
                                    }

                                    // did we find them?
                                    if (!coordsFound && this._addressFile.AddressColumn > 0 && gazAddressColumn != "")
                                    {
                                        // The postcode comes from its own column when one is set
                                        // and the cell has a value, otherwise from the last two
                                        // words of the address.
                                        string postcode = null;

                                        if (this._addressFile.PostcodeColumn > 0)
                                        {
                                            if (worksheet.Cells[currentRow, this._addressFile.PostcodeColumn].value2 != null)
                                            {
                                                postcode = worksheet.Cells[currentRow, this._addressFile.PostcodeColumn].value2.ToString();
                                            }
                                            else
                                            {
                                                postcode = getPostcodeFromEndOfAddress(addressValue);
                                            }
                                        }
                                        else
                                        {
                                            postcode = getPostcodeFromEndOfAddress(addressValue);
                                        }

                                        // Both a postcode and an address are needed; the lookup is
                                        // by postcode, and the address only ranks the results.
                                        if (!String.IsNullOrWhiteSpace(postcode) && !String.IsNullOrWhiteSpace(addressValue))
                                        {
                                            // address find not found so look for postcode and address in the gazetteer
                                            this._gazDef.GetAddressesForPostcode(gazAddressColumn, postcode);

                                            // Each Results row holds X in column 0, Y in column 1
                                            // and the gazetteer address text in column 2.
                                            if (this._gazDef.Results.Rows.Count > 0)
                                            {
                                                // Split address into a list of elements
                                                List<string> elements1 = this.decomposeAddress(addressValue);

                                                // Best-scoring candidate so far; the strict > below
                                                // means the first row with the top score wins a tie.
                                                int highestMatchCount = 0;
                                                string closestAddress = null;
                                                double closestAddressX = 0;
                                                double closestAddressY = 0;

                                                for (int i = 0; i < this._gazDef.Results.Rows.Count; i++)
                                                {
                                                    double addressX = Convert.ToDouble(this._gazDef.Results.Rows[i].ItemArray[0]);
                                                    double addressY = Convert.ToDouble(this._gazDef.Results.Rows[i].ItemArray[1]);
                                                    string gazAddress = this._gazDef.Results.Rows[i].ItemArray[2].ToString();

                                                    // Split address into a list of elements
                                                    List<string> elements2 = this.decomposeAddress(gazAddress);

                                                    // Example: the sheet value '12 High St, Town' gives
                                                    // 12, HIGH, ST, TOWN, and the gazetteer value '12
                                                    // HIGH STREET, TOWN' gives 12, HIGH, STREET, TOWN,
                                                    // so they share 3 words.
                                                    int numberOfMatches = this.countCommonElements(elements2, elements1);

                                                    if (numberOfMatches > highestMatchCount)
                                                    {
                                                        closestAddressX = addressX;
                                                        closestAddressY = addressY;
                                                        closestAddress = gazAddress;
                                                        highestMatchCount = numberOfMatches;
                                                    }
                                                }

                                                // A score of 0 means no word in common, so the row
                                                // stays unmatched even though the postcode returned
                                                // results.
                                                if (highestMatchCount > 0)
                                                {
                                                    osx = closestAddressX;
                                                    osy = closestAddressY;
                                                    coordsFound = true;

                                                    matchedAddressValue = closestAddress;
                                                }

                                            }
                                        }
                                    }

                                    // Every data row gets a point: a matched row at its
                                    // coordinates with row& and Address$, plus matchedAddress$
                                    // when it was found through the gazetteer.
                                    if (coordsFound)
                                    {
                                        this._sis.CreatePoint(osx, osy, 0, "", 0, 1);
                                        this._sis.SetInt(ObjectCurrentItem, 0, "row&", currentRow);

                                        // Set even when the address cell is empty, as the export
                                        // and the routes take the points that have Address$.
                                        this._sis.SetStr(ObjectCurrentItem, 0, "Address$", addressValue ?? "");

                                        // Coordinates taken from X/Y columns set no
                                        // matchedAddress$, so the export leaves column 12 empty
                                        // for them.
                                        if (!String.IsNullOrWhiteSpace(matchedAddressValue))
                                        {
                                            this._sis.SetStr(ObjectCurrentItem, 0, "matchedAddress$", matchedAddressValue);
                                        }

                                        this._sis.UpdateItem();

                                        matchCount++;
                                    }
                                    else
                                    {
                                        // An unmatched row is placed at (0, 0) with
                                        // matchedAddress$ set to (no match); createRoutes skips
                                        // points whose X or Y is 0.
                                        this._sis.CreatePoint(0, 0, 0, "", 0, 1);

                                        this._sis.SetInt(ObjectCurrentItem, 0, "row&", currentRow);

                                        this._sis.SetStr(ObjectCurrentItem, 0, "Address$", addressValue ?? "");

                                        this._sis.SetStr(ObjectCurrentItem, 0, "matchedAddress$", "(no match)");

                                        this._sis.UpdateItem();

                                        matchCount++;
                                    }


                                }

                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        // The rows read so far are kept; the user is told why the rest are not.
                        MessageBox.Show(new Form { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        // The workbook is closed without saving and the application quit before
                        // the wrapper is released; the double collect around
                        // WaitForPendingFinalizers lets the remaining runtime wrappers finalize so
                        // the spreadsheet process can exit. Redraw and the cursor are restored in
                        // this same finally.
                        if (excelWorkbook != null) excelWorkbook.Close(false, Type.Missing, Type.Missing);
                        excelApp.Quit();

                        if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excelApp);

                        excelApp = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();

                        // Switch screen redraw on
                        this._sis.SetInt(ObjectWindow, 0, "_bRedraw&", Convert.ToInt32(true));

                        // Restore cursor
                        Cursor.Current = Cursors.Default;
                    }
                }
                catch (Exception ex)
                {
                    // Reached when creating the spreadsheet application or the finally block
                    // throws; matchCount keeps whatever rows were already plotted.
                    MessageBox.Show(new Form { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (matchCount > 0)
                {
                    newOverlayNo = currentOverlay;
                }
                else
                {
                    // An overlay with no points is removed so that no empty layer is left behind.
                    this._sis.RemoveOverlay(currentOverlay);
                }
            }

            return newOverlayNo;
        }

        /// <summary>
        /// Uppercases the text, splits it on commas and then on spaces, trims each word, and drops
        /// blanks and repeats, keeping the order of first appearance. Example: '12 High St, high
        /// st' gives 12, HIGH, ST.
        /// </summary>
        private List<string> decomposeAddress(string address)
        {
            List<string> list = new List<string>();

            foreach (String bit in address.ToUpper().Split(','))
            {
                foreach (string word in bit.Split(' '))
                {
                    if (!string.IsNullOrWhiteSpace(word) && !list.Contains(word.Trim()))
                    {
                        list.Add(word.Trim());
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Counts the entries of address1 that also appear in address2; the match is exact and
        /// case-sensitive, so both sides come from decomposeAddress. Since both lists are free of
        /// repeats, the count is the number of shared words.
        /// </summary>
        private int countCommonElements(List<string> address1, List<string> address2)
        {
            int count = 0;

            foreach (string element in address1)
            {
                if (address2.Contains(element))
                    count++;
            }

            return count;

        }

        /// <summary>
        /// Takes the last two space-separated runs of letters and digits at the very end of the
        /// text. Example: '12 High St, Town AB1 2CD' gives AB1 2CD, and 'High St Town' gives St
        /// Town; '12 High St, Town' or trailing punctuation gives null.
        /// </summary>
        private string getPostcodeFromEndOfAddress(string address)
        {
            string postcode = null;

            if (!String.IsNullOrWhiteSpace(address))
            {
                Match match = Regex.Match(address, "^.*?(?<postcode>[a-z0-9]+\\s[a-z0-9]+)$", RegexOptions.IgnoreCase);

                if (match.Success)
                {
                    postcode = match.Groups["postcode"].ToString();
                }
            }

            return postcode;
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside the quoted literal of the SQL built in
        /// getLocations; null stays null.
        /// </summary>
        private string escapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the location list for the #NEAREST case. Table and column names come from
        /// config/schoolDatabase, the query returns one row per location, and each row becomes a
        /// ClassLocation with its school name set.
        /// </summary>
        private List<ClassLocation> getLocations()
        {
            List<ClassLocation> locations = new List<ClassLocation>();

            // School database columns
            string schoolTable = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/schoolTable/tableName");
            string refColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/schoolTable/schoolRefColumn");
            string nameColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/schoolTable/schoolNameColumn");

            string locationTable = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/locationsTable/tableName");
            string refLocationColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/locationsTable/schoolRefColumn");
            string nameLocationColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/locationsTable/locationNameColumn");
            string eastingColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/locationsTable/eastingColumn");
            string northingColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/locationsTable/northingColumn");

            string schoolTagTable = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/tagsTable/tableName");
            string tagIdColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/tagsTable/tagIdColumn");
            string tagValueColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/tagsTable/tagValue");

            string schoolTabTable = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/schoolTabs/tableName");
            string refTabColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/schoolTabs/schoolRefColumn");
            string tagTabIdColumn = Global.getConfigNodeValue(this._configFile, "config/schoolDatabase/schoolTabs/tagIdColumn");

            string sqlStatment = null;

            ClassSchool selectedSchool = (ClassSchool)this.comboBoxSchool.Items[this.comboBoxSchool.SelectedIndex];
            ClassLocation selectedLocation = (ClassLocation)this.comboBoxLocation.Items[this.comboBoxLocation.SelectedIndex];


            // A #TAG school joins schools, locations, the school-tag link table and tags, and
            // keeps the locations whose tag value equals the tag taken from the combo text.
            if (selectedSchool.SchoolReference == "#TAG")
            {

                // Example: a school name ending '- nearest Primary' yields the tag Primary; with
                // no match the group is empty and the query compares against ''.
                Match m = Regex.Match(selectedSchool.SchoolName, "\\-\\snearest\\s(?<tag>.+)$", RegexOptions.IgnoreCase);

                string tag = m.Groups["tag"].ToString();

                sqlStatment = String.Format("SELECT {0}.{1} AS SchoolRef, {0}.{2} AS SchoolName, {3}.{5} AS LocationName, {3}.{6} AS Easting, {3}.{7} AS Northing, {8}.{10} AS Tag FROM (({0} INNER JOIN {3} ON {0}.{1} = {3}.{4}) INNER JOIN {11} ON {3}.{4} = {11}.{12}) INNER JOIN {8} ON {11}.{13} = {8}.{9} WHERE (((" +
                    "{8}.{10})='{14}'))"
                    ,
                    schoolTable, refColumn, nameColumn,
                    locationTable, refLocationColumn, nameLocationColumn, eastingColumn, northingColumn,
                    schoolTagTable, tagIdColumn, tagValueColumn,
                    schoolTabTable, refTabColumn, tagTabIdColumn, this.escapeSqlValue(tag)
                    );


            }
            else if (selectedLocation.LocationReference == "#NEAREST")
            {
                // Otherwise the query returns all locations of the selected school, matched by its
                // reference.
                sqlStatment = String.Format("SELECT {0}.{1} AS SchoolRef, {0}.{2} AS SchoolName, {3}.{5} AS LocationName, {3}.{6} AS Easting, {3}.{7} AS Northing FROM {0} INNER JOIN {3} ON {0}.{1} = {3}.{4} WHERE {0}.{1}='{8}'"
                    ,
                    schoolTable, refColumn, nameColumn, locationTable, refLocationColumn, nameLocationColumn, eastingColumn, northingColumn, this.escapeSqlValue(selectedSchool.SchoolReference)
                    );
            }

            // No query is built when neither case applies, which leaves the list empty, and the
            // caller reports No locations found.
            if (!String.IsNullOrWhiteSpace(sqlStatment))
            {
                DataTable dt = this._schoolDatabase.RunQuery(sqlStatment);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Easting and Northing must convert to double; a null or non-numeric value
                        // throws out of this method.
                        ClassLocation location = new ClassLocation(
                            row["SchoolRef"].ToString(),
                            row["LocationName"].ToString(),
                            Convert.ToDouble(row["Easting"]),
                            Convert.ToDouble(row["Northing"])
                            );

                        location.OwningSchoolName = row["SchoolName"].ToString();

                        locations.Add(location);
                    }
                }
            }


            return locations;
        }

        /// <summary>
        /// Stores Yes or No under RoutesToSchool::PlotAddresses$, the key that Load reads back.
        /// </summary>
        private void checkBoxCreateMap_CheckedChanged(object sender, EventArgs e)
        {
            string createMap = "No";

            if (this.checkBoxCreateMap.Checked)
            {
                createMap = "Yes";
            }

            this._sis.SetProfileStr("RoutesToSchool::PlotAddresses$", createMap);
        }

        /// <summary>
        /// Adds the location as a point on the address overlay, then writes Distance_{counter}# and
        /// Location_{counter}$ onto the address points in ListOfAddressPoints. The location point
        /// has no Address$, so the HasAddress filter keeps it out of the export and route loops.
        /// </summary>
        private void calcDistances(int overlayNo, ClassLocation location, string ListOfAddressPoints, int counter)
        {
            // Wait cursor
            Cursor.Current = Cursors.WaitCursor;

            // Sends the CreatePoint below to the address overlay.
            this._sis.SetInt(ObjectWindow, 0, "_nDefaultOverlay&", overlayNo);

            this._sis.CreatePoint(location.Easting, location.Northing, 0, "", 0, 1);
            this._sis.SetStr(ObjectCurrentItem, 0, "SchoolName$", location.OwningSchoolName);
            this._sis.SetStr(ObjectCurrentItem, 0, "LocationName$", location.LocationName);
            this._sis.UpdateItem();

            // The new point's id and dataset let it be found again once the lists are combined.
            int endId = this._sis.GetInt(ObjectCurrentItem, 0, "_id&");

            int endDataset = this._sis.GetDataset();

            this._sis.AddToList("startPoint");

            // Straight line: each address point gets the distance from its _ox#, _oy# origin to
            // the location, computed by Global.getDistanceBetween2Points.
            if (this.radioButtonStraightLine.Checked)
            {
                // The location name is written through the list under the same counter as the
                // distance, so the export can name the nearest location.
                this._sis.SetListStr(ListOfAddressPoints, String.Format("Location_{0}$", counter), location.LocationName);

                for (int currentIndex = 0; currentIndex < this._sis.GetListSize(ListOfAddressPoints); currentIndex++)
                {
                    this._sis.OpenList(ListOfAddressPoints, currentIndex);

                    // Lookup start x and y
                    double startPointX = this._sis.GetFlt(ObjectCurrentItem, 0, "_ox#");
                    double startPointY = this._sis.GetFlt(ObjectCurrentItem, 0, "_oy#");

                    this._sis.SetFlt(ObjectCurrentItem, 0, String.Format("Distance_{0}#",counter), Global.getDistanceBetween2Points(startPointX, startPointY, location.Easting, location.Northing));
                    this._sis.UpdateItem();
                }
            }
            else
            {
                // Route: the address points and the location are merged into multiRoute, and
                // MultiRoute is given the location's index in that list, the list size, the search
                // limit, the snap radius, _length# as the cost, TopologyFilter and the no-go area.
                this._sis.CombineLists("multiRoute", ListOfAddressPoints, "startPoint", 2);

                int endIdx = Global.getListIndex(this._sis, "multiRoute", endId, endDataset);

                string results = null;

                try
                {
                    results = _sis.MultiRoute("multiRoute", endIdx, this._sis.GetListSize("multiRoute"), this._maxFindNearest, this._snapRadius, "_length#", "TopologyFilter", this._noGoArea);

                    // A result that starts with ( is a list of (index,cost) pairs; any other
                    // result writes nothing for this location. Example: (0,152.5)(3,980) sets
                    // Distance to 152.5 on list item 0 and 980 on item 3.
                    if (results.StartsWith("("))
                    {
                        this._sis.SetListStr(ListOfAddressPoints, String.Format("Location_{0}$", counter), location.LocationName);

                        Regex r = new Regex(@"\((?<id>\d+),(?<cost>\d+\.?\d*)\)");

                        foreach (Match m in r.Matches(results))
                        {

                            // Ids are indexes into multiRoute, so OpenList below reopens that
                            // item; the pair for the location itself is skipped.
                            int id = Convert.ToInt32(m.Groups["id"].Value);
                            string cost = m.Groups["cost"].Value;

                            // Skip the end point
                            if (id != endIdx)
                            {

                                this._sis.OpenList("multiRoute", id);
                                this._sis.SetFlt(ObjectCurrentItem, 0, String.Format("Distance_{0}#", counter), Double.Parse(cost));
                                this._sis.UpdateItem();

                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // An exception from MultiRoute or from the parse is swallowed by the empty catch
                // above, so the points then have no Distance for this location; both lists are
                // emptied before the next location.
                this._sis.EmptyList("multiRoute");

                this._sis.EmptyList("startPoint");
            }

            // Restore cursor
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes one row to a new workbook for each address point that has Address$: the address
        /// and its position, the school name, the location with the smallest Distance_n# and its
        /// coordinates, that distance in four units, and the matched gazetteer address. It then
        /// saves the workbook as fileName.
        /// </summary>
        private void ExportToExcel(string fileName, string schoolName, int overlayNo)
        {
            dynamic excelApp = null;
            Excel.Workbook excelWorkbook = null;
            Excel.Worksheet worksheet = null;
            try
            {
                excelApp = new Excel.Application();

                excelWorkbook = excelApp.Workbooks.Add(Type.Missing);
                worksheet = (Excel.Worksheet)excelWorkbook.Worksheets[1];

                // The sheet is named after the school, cleaned to sheet-name rules by
                // validateWorksheetName.
                worksheet.Name = this.validateWorksheetName(schoolName);

                int row = 1;

                // Write headers
                #region Worksheet Header

                worksheet.Cells[row, 1] = "Address";
                worksheet.Cells[row, 2] = "Address X";
                worksheet.Cells[row, 3] = "Address Y";
                worksheet.Cells[row, 4] = "School Name";
                worksheet.Cells[row, 5] = "School Entrance";
                worksheet.Cells[row, 6] = "School Entrance X";
                worksheet.Cells[row, 7] = "School Entrance Y";
                worksheet.Cells[row, 8] = "Distance in M";
                worksheet.Cells[row, 9] = "Distance in KM";
                worksheet.Cells[row, 10] = "Distance in Yards";
                worksheet.Cells[row, 11] = "Distance in Miles";
                worksheet.Cells[row, 12] = "(Address Matched)";

                row++;

                #endregion

                // Create a property filter to get all the address points
                this._sis.CreatePropertyFilter("HasAddress", "Exists('Address$')");

                // Create a combined list of all the address points on the overlay
                int countAddressPoints = this._sis.ScanOverlay("export", overlayNo, "HasAddress", "");

                for (int currentItem = 0; currentItem < countAddressPoints; currentItem++)
                {
                    // OpenList makes item currentItem of the export list the current item; its
                    // _attributes$ text, split on spaces, shows which Distance_n# columns it
                    // carries.
                    this._sis.OpenList("export", currentItem);

                    // get list of columns
                    string[] columnNames = this._sis.GetStr(ObjectCurrentItem, 0, "_attributes$").Split(' ');

                    // Find the nearest location                    
                    double minimumCost = 999999999;
                    // minimumCost starts at 999999999 and stays there when the point has no
                    // Distance column, and in that case dashes are written.
                    string minimumLocation = null;

                    double locEasting = 0;
                    double locNorthing = 0;

                    // i runs over _locations, and the column suffix is i + 1 to match the counter
                    // in calcDistances. Example: Distance_1# 850 and Distance_2# 620 pick location
                    // 2 with 620.
                    for (int i = 0; i < this._locations.Count; i++)
                    {

                        double cost = 0;
                        string distColumnName = String.Format("Distance_{0}#", i + 1);
                        string locColumnName = String.Format("Location_{0}$", i + 1);


                        if (columnNames.Contains(distColumnName))
                        {
                            cost = this._sis.GetFlt(ObjectCurrentItem, 0, distColumnName);

                            if (cost < minimumCost)
                            {
                                minimumCost = cost;
                                minimumLocation = this._sis.GetStr(ObjectCurrentItem, 0, locColumnName);
                            }
                        }

                        // find easting and northings for nearest school
                        foreach (ClassLocation l in _locations)
                        {
                            // The nearest location's coordinates are looked up by name in
                            // _locations; the first location with that name wins, and the lookup
                            // runs again for each i with the current best.
                            if (l.LocationName == minimumLocation)
                            {
                                locEasting = l.Easting;
                                locNorthing = l.Northing;
                                break;
                            }
                        }



                    }

                    // Write address details
                    worksheet.Cells[row, 1] = this._sis.GetStr(ObjectCurrentItem, 0, "Address$");
                    worksheet.Cells[row, 2] = this._sis.GetFlt(ObjectCurrentItem, 0, "_ox#");
                    worksheet.Cells[row, 3] = this._sis.GetFlt(ObjectCurrentItem, 0, "_oy#");

                    // Write location details
                    worksheet.Cells[row, 4] = schoolName;
                    worksheet.Cells[row, 5] = minimumLocation;
                    worksheet.Cells[row, 6] = locEasting;
                    worksheet.Cells[row, 7] = locNorthing;


                    // Write measurement details
                    if (minimumCost != 999999999)
                    {
                        // Example: 1234.56 m writes 1235 m and 1.23 km; yards are miles times
                        // 1760, and both come from Global.metresToMiles.
                        worksheet.Cells[row, 8] = String.Format("{0:0}", minimumCost);
                        worksheet.Cells[row, 9] = String.Format("{0:0.00}", minimumCost / 1000);
                        worksheet.Cells[row, 10] = String.Format("{0:0}", minimumCost * Global.metresToMiles * 1760);
                        worksheet.Cells[row, 11] = String.Format("{0:0.00}", minimumCost * Global.metresToMiles);
                    }
                    else
                    {
                        worksheet.Cells[row, 8] = "-";
                        worksheet.Cells[row, 9] = "-";
                        worksheet.Cells[row, 10] = "-";
                        worksheet.Cells[row, 11] = "-";
                    }

                    // Only points placed by a gazetteer match, or marked (no match), carry
                    // matchedAddress$.
                    if (columnNames.Contains("matchedAddress$"))
                    {
                        worksheet.Cells[row, 12] = this._sis.GetStr(ObjectCurrentItem, 0, "matchedAddress$");
                    }

                    row++;

                }

                if (countAddressPoints > 0)
                {
                    this._sis.EmptyList("export");
                }


                // Columns are fitted after all rows are written, so the widths suit the longest
                // values.
                worksheet.Columns.AutoFit();

                // Saves to the name the user chose.
                excelWorkbook.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception e)
            {
                MessageBox.Show(new Form { TopMost = true }, e.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Saved or not, the workbook is closed without saving again, the application quit
                // and the COM objects released in reverse order of creation, so that no hidden
                // spreadsheet process is left.
                if (excelWorkbook != null) excelWorkbook.Close(false, Type.Missing, Type.Missing);
                if (excelApp != null) excelApp.Quit();

                if (worksheet != null) this.releaseObject(worksheet);
                if (excelWorkbook != null) this.releaseObject(excelWorkbook);
                if (excelApp != null) this.releaseObject(excelApp);
            }
        }

        /// <summary>
        /// Releases one reference on the runtime wrapper of a COM object and forces a collection; a
        /// failure is shown to the user but not rethrown.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(obj)) System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Unable to release the Object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Adds, for each address point, a line to its nearest location, drawn straight or measured
        /// along the network, carrying the properties from addPropertiesToItem. It then deletes all
        /// points on the overlay, sets the overlay's pen and schema, and, when any line was made,
        /// redraws and takes over a fresh editor.
        /// </summary>
        private void createRoutes(string schoolName, int overlayNo)
        {
            // Wait cursor
            Cursor.Current = Cursors.WaitCursor;
            bool completed = false;

            // New items go to the address overlay.
            this._sis.SetInt(ObjectWindow, 0, "_nDefaultOverlay&", overlayNo);

            // Create a property filter to get all the address points
            this._sis.CreatePropertyFilter("HasAddress", "Exists('Address$')");

            // Create a combined list of all the address points on the overlay
            int countAddressPoints = this._sis.ScanOverlay("export", overlayNo, "HasAddress", "");

            // Loop through the address points getting the coordinates and the closest location
            for (int currentItem = 0; currentItem < countAddressPoints; currentItem++)
            {
                this._sis.OpenList("export", currentItem);

                double x = this._sis.GetFlt(ObjectCurrentItem, 0, "_ox#");
                double y = this._sis.GetFlt(ObjectCurrentItem, 0, "_oy#");

                // Points at 0 on either axis, which includes the unmatched (0, 0) rows, get no
                // line.
                if (x != 0 && y != 0)
                {
                    // Find the nearest location
                    string address = this._sis.GetStr(ObjectCurrentItem, 0, "Address$");
                    double locationCoordX = 0;
                    double locationCoordY = 0;

                    string[] columnNames = this._sis.GetStr(ObjectCurrentItem, 0, "_attributes$").Split(' ');

                    double minimumCost = 999999999;
                    string locationName = null;

                    // Uses the same nearest-location choice as ExportToExcel: the smallest
                    // Distance_n#, its Location_n$ name, then the coordinates looked up by name.
                    for (int i = 0; i < this._locations.Count; i++)
                    {

                        double cost = 0;
                        string distColumnName = String.Format("Distance_{0}#", i + 1);
                        string locColumnName = String.Format("Location_{0}$", i + 1);

                        if (columnNames.Contains(distColumnName))
                        {
                            cost = this._sis.GetFlt(ObjectCurrentItem, 0, distColumnName);

                            if (cost < minimumCost)
                            {
                                minimumCost = cost;
                                locationName = this._sis.GetStr(ObjectCurrentItem, 0, locColumnName);
                            }
                        }

                        // find easting and northings for nearest point
                        foreach (ClassLocation l in this._locations)
                        {
                            if (l.LocationName == locationName)
                            {
                                locationCoordX = l.Easting;
                                locationCoordY = l.Northing;
                                break;
                            }
                        }
                    }

                    double resultDistance = 0;

                    // Straight line: the distance stored is the new line's own _length#, read from
                    // the map rather than taken from calcDistances.
                    if (this.radioButtonStraightLine.Checked)
                    {
                        this._sis.MoveTo(x, y, 0);
                        this._sis.LineTo(locationCoordX, locationCoordY, 0);
                        this._sis.StoreAsLine();

                        resultDistance = this._sis.GetFlt(ObjectCurrentItem, 0, "_length#");

                        this.addPropertiesToItem(address, x, y, schoolName, locationName, locationCoordX, locationCoordY, resultDistance);

                        completed = true;

                    }
                    else
                    {
                        // Calculate route between the two points

                        // First snap the points

                        double snappedAddressX = 0;
                        // Filled by Global.mapSnapToTopology; the route is measured only when both
                        // the address and the location snap within _snapRadius, otherwise the
                        // point gets no line.
                        double snappedAddressY = 0;
                        double snappedAddressDistance = 0;

                        double snappedLocationX = 0;
                        double snappedLocationY = 0;
                        double snappedLocationDistance = 0;

                        // Snap the address point

                        if (
                            Global.mapSnapToTopology(_sis, this._snapRadius, x, y, out snappedAddressX, out snappedAddressY, out snappedAddressDistance) &&
                            Global.mapSnapToTopology(_sis, this._snapRadius, locationCoordX, locationCoordY, out snappedLocationX, out snappedLocationY, out snappedLocationDistance)
                            )
                        {
                            // Refresh repaints the progress label at once, because this loop keeps
                            // the UI thread busy and no paint would otherwise happen until it
                            // ends.
                            labelProgress.Text = String.Format("(Creating route {0} of {1}...)",currentItem+1,countAddressPoints);
                            labelProgress.Visible = true;
                            labelProgress.Refresh();

                            try
                            {
                                // A failure in MeasureRoute is swallowed, the point gets no line,
                                // and completed is left unchanged.
                                resultDistance = this._sis.MeasureRoute(snappedAddressX, snappedAddressY, 0, snappedLocationX, snappedLocationY, 0, "_length#", "TopologyFilter", this._noGoArea, Convert.ToInt32(true));
                                this.addPropertiesToItem(address, x, y, schoolName, locationName, locationCoordX, locationCoordY, resultDistance);
                                completed = true;
                            }
                            catch (Exception) { }

                            labelProgress.Visible = false;

                        }
                    }

                }

            }

            // After the loop, all points on the overlay, addresses and locations alike, are
            // deleted.
            this._sis.EmptyList("export");

            // Delete the points
            if (this._sis.ScanOverlay("points", overlayNo, "PointFilter", "") > 0)
            {
                this._sis.Delete("points");
            }

            // Set the route lines pen            
            this._sis.SetStr(ObjectOverlay, overlayNo, "_pen$", Global.getConfigNodeValue(this._configFile, "config/map/routePen"));

            // Add the new schema to the overlay
            this._sis.LoadSchema(""); // clears the schema
            // The schema columns name, in order, the properties that addPropertiesToItem writes;
            // the schema is stored as RoutesToSchool and applied to the overlay.
            this._sis.InsertSchemaColumn("StartAddress$", 0);
            this._sis.InsertSchemaColumn("StartAddressX#", 1);
            this._sis.InsertSchemaColumn("StartAddressY#", 2);
            this._sis.InsertSchemaColumn("SchoolName$", 3);
            this._sis.InsertSchemaColumn("SchoolEntrance$", 4);
            this._sis.InsertSchemaColumn("SchoolX#", 5);
            this._sis.InsertSchemaColumn("SchoolY#", 6);
            this._sis.InsertSchemaColumn("DistanceM$", 7);
            this._sis.InsertSchemaColumn("DistanceKM$", 8);
            this._sis.InsertSchemaColumn("DistanceMiles$", 9);
            this._sis.InsertSchemaColumn("DistanceYards$", 10);
            this._sis.InsertSchemaColumn("Date$", 11);

            this._sis.StoreSchema("RoutesToSchool");

            this._sis.SetOverlaySchema(overlayNo, "RoutesToSchool");

            // Check if route were created
            if (completed)
            {
                // Redraw display to show results
                this._sis.Redraw(1);

                // Release the current map editor
                this._sis.Dispose();

                // Takeover new map editor object to prevent SIS error
                this._sis = this._loader.SIS.TakeoverMapEditor();
            }

            // Restore cursor
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes the route properties onto the current item and commits them with UpdateItem;
        /// distances are stored as text. Example: 2500 m gives DistanceM$ 2500 and DistanceKM$
        /// 2.50. Date$ is the current day in d MMM yyyy form.
        /// </summary>
        private void addPropertiesToItem(string address, double addressEasting, double addressNorthing, string schoolName, string entranceName, double entranceEasting, double entranceNorthing, double distance)
        {
            this._sis.SetStr(ObjectCurrentItem, 0, "Date$", DateTime.Now.ToString("d MMM yyyy"));
            this._sis.SetStr(ObjectCurrentItem, 0, "StartAddress$", address);
            this._sis.SetFlt(ObjectCurrentItem, 0, "StartAddressX#", addressEasting);
            this._sis.SetFlt(ObjectCurrentItem, 0, "StartAddressY#", addressNorthing);
            this._sis.SetStr(ObjectCurrentItem, 0, "SchoolName$", schoolName);
            this._sis.SetStr(ObjectCurrentItem, 0, "SchoolEntrance$", entranceName);
            this._sis.SetFlt(ObjectCurrentItem, 0, "SchoolX#", entranceEasting);
            this._sis.SetFlt(ObjectCurrentItem, 0, "SchoolY#", entranceNorthing);
            this._sis.SetStr(ObjectCurrentItem, 0, "DistanceM$", String.Format("{0:0}", distance));
            this._sis.SetStr(ObjectCurrentItem, 0, "DistanceKM$", String.Format("{0:0.00}", distance / 1000));
            this._sis.SetStr(ObjectCurrentItem, 0, "DistanceMiles$", String.Format("{0:0.00}", distance * Global.metresToMiles));
            this._sis.SetStr(ObjectCurrentItem, 0, "DistanceYards$", String.Format("{0:0}", distance * Global.metresToMiles * 1760));

            this._sis.UpdateItem();
        }

        /// <summary>
        /// Builds the overlay title from the measurement method and getSchoolName, giving Routes to
        /// X or As the crow flies to X.
        /// </summary>
        private string getOverlayName()
        {
            string overlayName = null;

            ClassSchool selectedSchool = (ClassSchool)this.comboBoxSchool.Items[this.comboBoxSchool.SelectedIndex];
            ClassLocation selectedLocation = (ClassLocation)this.comboBoxLocation.Items[this.comboBoxLocation.SelectedIndex];


            StringBuilder text = new StringBuilder();

            string schoolName = getSchoolName();

            if (this.radioButtonRoute.Checked)
            {
                text.AppendFormat("Routes to {0}", schoolName);
            }
            else
            {
                text.AppendFormat("As the crow flies to {0}", schoolName);
            }

            if (text.Length > 0)
            {
                overlayName = text.ToString();
            }

            return overlayName;
        }

        private string getSchoolName()
        {
            StringBuilder text = new StringBuilder();

            ClassSchool selectedSchool = (ClassSchool)this.comboBoxSchool.Items[this.comboBoxSchool.SelectedIndex];

            // For a #TAG entry the first two characters of the combo text are dropped; for example
            // '- nearest Primary' becomes 'nearest Primary'.
            if (selectedSchool.SchoolReference == "#TAG")
            {
                text.Append(selectedSchool.SchoolName.Substring(2, selectedSchool.SchoolName.Length - 2));
            }
            else
            {
                text.Append(selectedSchool.SchoolName);
                ClassLocation selectedLocation = (ClassLocation)this.comboBoxLocation.Items[this.comboBoxLocation.SelectedIndex];

                // A single chosen location is added in brackets, while #NEAREST uses the school
                // name alone.
                if (selectedLocation.LocationReference != "#NEAREST")
                {
                    text.AppendFormat(" ({0})", selectedLocation.LocationName);
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// Removes \ / ? * [ ] and :, which sheet names cannot contain, and cuts the result to 31
        /// characters, the sheet-name limit; blank input, or nothing left after removal, falls back
        /// to Sheet1. Example: North/South School becomes NorthSouth School.
        /// </summary>
        private string validateWorksheetName(string name)
        {
            string sheetName = "Sheet1";

            if (!String.IsNullOrWhiteSpace(name))
            {
                string cleanName = Regex.Replace(name, @"[\\/\?\*\[\]:]", "");

                if (!String.IsNullOrWhiteSpace(cleanName))
                {
                    if (cleanName.Length > 31)
                    {
                        sheetName = cleanName.Substring(0, 31);
                    }
                    else
                    {
                        sheetName = cleanName;
                    }
                }
            }

            return sheetName;
        }


        #endregion

        /*********************
         * DESIGNER CODE
         *********************/
        #region Designer Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components are disposed here; the map editor is disposed in
            // FormBatch_FormClosing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBatch));
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxSchool = new System.Windows.Forms.GroupBox();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.comboBoxSchool = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.groupBoxRoutingMethod = new System.Windows.Forms.GroupBox();
            this.radioButtonRoute = new System.Windows.Forms.RadioButton();
            this.radioButtonStraightLine = new System.Windows.Forms.RadioButton();
            this.buttonCalculateRoute = new System.Windows.Forms.Button();
            this.groupBoxAddress = new System.Windows.Forms.GroupBox();
            this.textBoxAddressFile = new System.Windows.Forms.TextBox();
            this.buttonFindAddress = new System.Windows.Forms.Button();
            this.checkBoxCreateMap = new System.Windows.Forms.CheckBox();
            this.labelProgress = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelNoGoArea = new System.Windows.Forms.Label();
            this.groupBoxSchool.SuspendLayout();
            this.groupBoxRoutingMethod.SuspendLayout();
            this.groupBoxAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(326, 337);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(70, 25);
            this.buttonClose.TabIndex = 14;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxSchool
            // 
            this.groupBoxSchool.Controls.Add(this.comboBoxLocation);
            this.groupBoxSchool.Controls.Add(this.comboBoxSchool);
            this.groupBoxSchool.Controls.Add(this.buttonBrowse);
            this.groupBoxSchool.Controls.Add(this.labelDatabase);
            this.groupBoxSchool.Location = new System.Drawing.Point(12, 111);
            this.groupBoxSchool.Name = "groupBoxSchool";
            this.groupBoxSchool.Size = new System.Drawing.Size(383, 110);
            this.groupBoxSchool.TabIndex = 15;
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
            // groupBoxRoutingMethod
            // 
            this.groupBoxRoutingMethod.Controls.Add(this.labelNoGoArea);
            this.groupBoxRoutingMethod.Controls.Add(this.radioButtonRoute);
            this.groupBoxRoutingMethod.Controls.Add(this.radioButtonStraightLine);
            this.groupBoxRoutingMethod.Location = new System.Drawing.Point(12, 227);
            this.groupBoxRoutingMethod.Name = "groupBoxRoutingMethod";
            this.groupBoxRoutingMethod.Size = new System.Drawing.Size(382, 83);
            this.groupBoxRoutingMethod.TabIndex = 16;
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
            // buttonCalculateRoute
            // 
            this.buttonCalculateRoute.Enabled = false;
            this.buttonCalculateRoute.Location = new System.Drawing.Point(12, 337);
            this.buttonCalculateRoute.Name = "buttonCalculateRoute";
            this.buttonCalculateRoute.Size = new System.Drawing.Size(118, 23);
            this.buttonCalculateRoute.TabIndex = 17;
            this.buttonCalculateRoute.Text = "Calculate Routes";
            this.buttonCalculateRoute.UseVisualStyleBackColor = true;
            this.buttonCalculateRoute.Click += new System.EventHandler(this.buttonCalculateRoute_Click);
            // 
            // groupBoxAddress
            // 
            this.groupBoxAddress.Controls.Add(this.textBoxAddressFile);
            this.groupBoxAddress.Controls.Add(this.buttonFindAddress);
            this.groupBoxAddress.Location = new System.Drawing.Point(12, 13);
            this.groupBoxAddress.Name = "groupBoxAddress";
            this.groupBoxAddress.Size = new System.Drawing.Size(383, 86);
            this.groupBoxAddress.TabIndex = 19;
            this.groupBoxAddress.TabStop = false;
            this.groupBoxAddress.Text = "Address";
            // 
            // textBoxAddressFile
            // 
            this.textBoxAddressFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxAddressFile.Location = new System.Drawing.Point(4, 19);
            this.textBoxAddressFile.Multiline = true;
            this.textBoxAddressFile.Name = "textBoxAddressFile";
            this.textBoxAddressFile.ReadOnly = true;
            this.textBoxAddressFile.Size = new System.Drawing.Size(255, 60);
            this.textBoxAddressFile.TabIndex = 1;
            this.textBoxAddressFile.Text = "No address file selected";
            // 
            // buttonFindAddress
            // 
            this.buttonFindAddress.Location = new System.Drawing.Point(265, 13);
            this.buttonFindAddress.Name = "buttonFindAddress";
            this.buttonFindAddress.Size = new System.Drawing.Size(112, 24);
            this.buttonFindAddress.TabIndex = 0;
            this.buttonFindAddress.Text = "Select Address File";
            this.buttonFindAddress.UseVisualStyleBackColor = true;
            this.buttonFindAddress.Click += new System.EventHandler(this.buttonFindAddress_Click);
            // 
            // checkBoxCreateMap
            // 
            this.checkBoxCreateMap.AutoSize = true;
            this.checkBoxCreateMap.Location = new System.Drawing.Point(12, 314);
            this.checkBoxCreateMap.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxCreateMap.Name = "checkBoxCreateMap";
            this.checkBoxCreateMap.Size = new System.Drawing.Size(81, 17);
            this.checkBoxCreateMap.TabIndex = 20;
            this.checkBoxCreateMap.Text = "Create Map";
            this.checkBoxCreateMap.UseVisualStyleBackColor = true;
            this.checkBoxCreateMap.CheckedChanged += new System.EventHandler(this.checkBoxCreateMap_CheckedChanged);
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(98, 315);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(114, 13);
            this.labelProgress.TabIndex = 21;
            this.labelProgress.Text = "Creating route n of m...";
            this.labelProgress.Visible = false;
            // 
            // labelNoGoArea
            // 
            this.labelNoGoArea.AutoSize = true;
            this.labelNoGoArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoGoArea.ForeColor = System.Drawing.Color.Red;
            this.labelNoGoArea.Location = new System.Drawing.Point(26, 63);
            this.labelNoGoArea.Name = "labelNoGoArea";
            this.labelNoGoArea.Size = new System.Drawing.Size(70, 13);
            this.labelNoGoArea.TabIndex = 3;
            this.labelNoGoArea.Text = "No go area";
            this.labelNoGoArea.Visible = false;
            // 
            // FormBatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 374);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.checkBoxCreateMap);
            this.Controls.Add(this.groupBoxAddress);
            this.Controls.Add(this.buttonCalculateRoute);
            this.Controls.Add(this.groupBoxRoutingMethod);
            this.Controls.Add(this.groupBoxSchool);
            this.Controls.Add(this.buttonClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBatch";
            this.Text = "Batch Measurement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBatch_FormClosing);
            this.Load += new System.EventHandler(this.FormBatch_Load);
            this.groupBoxSchool.ResumeLayout(false);
            this.groupBoxSchool.PerformLayout();
            this.groupBoxRoutingMethod.ResumeLayout(false);
            this.groupBoxRoutingMethod.PerformLayout();
            this.groupBoxAddress.ResumeLayout(false);
            this.groupBoxAddress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
