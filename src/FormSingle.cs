/*
 * Drives a single pupil-to-school distance measurement in the map editor. The pupil point comes
 * from a gazetteer search that stores it on the shared loader, and the school and entrance come
 * from combos filled from an Access school database chosen by the user. The calculate button
 * measures either a straight line or a network route, and can draw the result into a new overlay
 * tagged with pupil and school attributes. For a tag or "#NEAREST" choice, getLocations measures
 * every candidate first and the first one after sorting is routed. The _sis editor session is
 * released around child dialogs and re-acquired afterwards, and settings are kept in the editor's
 * profile strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool
{
    public partial class FormSingle : Form
    {
        /// <summary>
        /// Shared with the gazetteer, results and plot dialogs; its SelectedPoint holds the pupil
        /// address point, which is null until one is chosen.
        /// </summary>
        private loader _loader;
        /// <summary>
        /// Map editor session used for all drawing, scanning and routing; it is disposed and
        /// replaced whenever another dialog needs the map, so never hold a copy of it across those
        /// calls.
        /// </summary>
        private MapEditor _sis;
        /// <summary>
        /// Stays null until a database path is loaded from the profile or picked with the Database
        /// button.
        /// </summary>
        private ClassDatabase _schoolDatabase = null;
        /// <summary>
        /// Set to null when the config file is missing or fails to load or parse, and later config
        /// lookups are passed this value as it is.
        /// </summary>
        private XmlDocument _configFile;
        /// <summary>
        /// Largest search radius mapSnapToTopology may reach when looking for the network, and also
        /// passed to MultiRoute.
        /// </summary>
        private double _snapRadius;
        /// <summary>
        /// Read from the config's networkFindNearestLimit and passed only to MultiRoute.
        /// </summary>
        private double _maxFindNearest;
        /// <summary>
        /// Candidates from the last tag or "#NEAREST" calculation, kept so the "List all" button
        /// can show them after the first one has been routed.
        /// </summary>
        private List<ClassLocation> _locations;
        /// <summary>
        /// Filled by Global.noGoLocusAvailable and passed to both routing calls.
        /// </summary>
        private String _noGoArea;

        /// <summary>
        /// The map editor is taken over straight away, so _sis is usable from the constructor
        /// onwards.
        /// </summary>
        public FormSingle(loader loader)
        {
            this.InitializeComponent();
            _loader = loader;
            _sis = loader.SIS.TakeoverMapEditor();
            // Defines the named filter "TopologyFilter" that the Scan, MeasureRoute and MultiRoute
            // calls below rely on; it must exist before any measurement is made.
            _sis.CreateClassTreeFilter("TopologyFilter", "-Item +Link +Node");
        }

        private void FormSingle_Load(object sender, EventArgs e)
        {
            // Read the routesToSchoolconfig.xml file
            string configFilename = Global.getConfigFileName("routesToSchoolConfig.xml");
            if (System.IO.File.Exists(configFilename))
            {
                _configFile = new XmlDocument();
                try
                {
                    // A load error and a parse error in either numeric setting both end in the
                    // catch block, which leaves _configFile null.
                    _configFile.Load(configFilename);
                    // double.Parse uses the current culture, so the config values must be written
                    // in the number format of the running machine.
                    _snapRadius = double.Parse(Global.getConfigNodeValue(_configFile, "config/map/networkSnapRadius"));
                    _maxFindNearest = double.Parse(Global.getConfigNodeValue(_configFile, "config/map/networkFindNearestLimit"));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(new Form { TopMost = true }, String.Format("Error reading config file\n{0}", ex.Message), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _configFile = null;
                }
            }
            else
            {
                MessageBox.Show(String.Format("Config file not found\n{0}", configFilename), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _configFile = null;
            }

            // Try to get school database from sis.ini
            string database = _sis.GetProfileStr("RoutesToSchool::SchoolDatabase$", "");
            if (database != "")
            {
                // Reuses the last database path saved in the profile; if the connection fails, the
                // label keeps its default text and the combos are left empty.
                _schoolDatabase = new ClassDbAccess(database);
                if (_schoolDatabase.Connection != null)
                {
                    labelDatabase.Text = Global.getFileNameFromFullPath(database);
                    toolTip1.SetToolTip(labelDatabase, database);

                    // Fills the school combo and its location combo from the database, using table
                    // and column names taken from the config.
                    Global.populateSchoolCombo(_configFile, _schoolDatabase, comboBoxSchool, comboBoxLocation, true);
                }
            }

            // Set measurement method options
            if (_sis.GetProfileStr("RoutesToSchool::MeasurementMethod$", "Route") == "Route")
            {
                // Setting Checked raises CheckedChanged, which calls saveMeasurementOption and
                // writes the method back to the profile.
                radioButtonRoute.Checked = true;
            }
            else
            {
                radioButtonStraightLine.Checked = true;
            }

            // Clears any address point left over from an earlier use of the form, so Calculate
            // stays disabled until a new address is found.
            _loader.SelectedPoint = null;

            // Load NOL
            if (!Global.openNol(_sis, "RoutesToSchoolTemplates.nol"))
            {
                MessageBox.Show(new Form { TopMost = true }, "Could not open NOL file: RoutesToSchoolTemplates.nol", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The default is "Yes"; changing the check state here fires
            // checkBoxCreateMap_CheckedChanged, which writes the value straight back.
            checkBoxCreateMap.Checked = _sis.GetProfileStr("RoutesToSchool::CreateMap$", "Yes") == "Yes";
            // If no usable no-go setting is reported the form closes during Load;
            // FormSingle_FormClosing still runs and disposes _sis.
            if (!Global.noGoLocusAvailable(_sis, out _noGoArea))
            {
                this.Close();
                return;
            }
            // An empty or blank no-go area name leaves the warning label hidden.
            if (!String.IsNullOrWhiteSpace(_noGoArea))
            {
                labelNoGoArea.Text = String.Format("No go area: {0}", _noGoArea);
                labelNoGoArea.Visible = true;
            }
        }

        /// <summary>
        /// Releases whichever editor session is current; _sis can be null only while a child dialog
        /// holds the map.
        /// </summary>
        private void FormSingle_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_sis != null)
            {
                _sis.Dispose();
            }
        }

        /// <summary>
        /// The gazetteer search runs while _sis is still held, so it sees the map's current view.
        /// </summary>
        private void buttonFindAddress_Click(object sender, EventArgs e)
        {
            // OK to search the gazetteer here - user may pan and zoom in the map and then this will take effect in the gazetteer search
            ClassGazetteerDefinition gazDef = new ClassGazetteerDefinition(_sis);
            if (gazDef.HaveConnection)
            {
                // Search the gazetter
                FormSearchGazetteer fSearch = new FormSearchGazetteer(_sis, gazDef) { StartPosition = FormStartPosition.CenterParent };
                // The results dialog is shown only when the search was accepted and returned at
                // least one row.
                if (fSearch.ShowDialog() == DialogResult.OK && gazDef.Results.Rows.Count > 0)
                {
                    // The session is released before FormGazetteerResults, which is given _loader,
                    // works with the map, and it is taken over again after that dialog closes.
                    _sis.Dispose();
                    _sis = null;

                    // Let the user choose the point they want from the results
                    FormGazetteerResults fResults = new FormGazetteerResults(_loader, gazDef) { StartPosition = FormStartPosition.CenterParent };
                    if (fResults.ShowDialog() == DialogResult.OK)
                    {
                        // FormGazetteerResults is expected to set _loader.SelectedPoint on OK; the
                        // address box only mirrors that point's text.
                        textBoxAddress.Text = _loader.SelectedPoint.Address;
                    }

                    // Re-acquired whether or not a point was picked, because the session was
                    // disposed above in either case.
                    _sis = _loader.SIS.TakeoverMapEditor();
                }
            }

            // Enable/Diable the calculate button
            setEnableCalcButton();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user pick a database file; the path is saved to the profile only when the
        /// connection opens.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            // Set initial dir to current value in sis.ini, if possible
            string current = _sis.GetProfileStr("RoutesToSchool::SchoolDatabase$", "");
            if (!String.IsNullOrWhiteSpace(current))
            {
                // Uses the folder part of the stored path.
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(current);
            }

            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.Multiselect = false;
            dialog.Filter = "School Database|*.accdb;*.mdb";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Replaces any previous database object even when the new file fails to connect,
                // so the combos are then refilled from the failed object.
                _schoolDatabase = new ClassDbAccess(dialog.FileName);

                if (_schoolDatabase.Connection != null)
                {
                    labelDatabase.Text = Global.getFileNameFromFullPath(dialog.FileName);
                    toolTip1.SetToolTip(labelDatabase, dialog.FileName);

                    // Write the new setting to sis.ini
                    _sis.SetProfileStr("RoutesToSchool::SchoolDatabase$", dialog.FileName);
                }
                else
                {
                    labelDatabase.Text = "No database selected";
                    toolTip1.SetToolTip(labelDatabase, null);
                }

                // Runs on both success and failure, so the combos always match the database now
                // held.
                Global.populateSchoolCombo(_configFile, _schoolDatabase, comboBoxSchool, comboBoxLocation, true);
            }
        }

        private void comboBoxSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A "#TAG" school entry means "nearest school with this tag", so the entrance combo is
            // hidden because no single entrance applies.
            ClassSchool cs = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];
            comboBoxLocation.Visible = cs.SchoolReference != "#TAG";

            // Refills entrances for the selected school; this runs before setEnableCalcButton so
            // the location index it checks is current.
            Global.populateLocationCombo(_configFile, _schoolDatabase, comboBoxSchool, comboBoxLocation);

            setEnableCalcButton();
        }

        private void comboBoxLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            setEnableCalcButton();
        }

        private void setEnableCalcButton()
        {
            // Calculate is enabled only with a pupil point, a school index above 0 and, when the
            // location combo is visible, a location index above 0. Index 0 in either combo never
            // counts as a choice.
            buttonCalculateRoute.Enabled = _loader.SelectedPoint != null && comboBoxSchool.SelectedIndex > 0 && (!comboBoxLocation.Visible || (comboBoxLocation.Visible && comboBoxLocation.SelectedIndex > 0));
        }

        /// <summary>
        /// Validates the inputs again, then picks one of three paths: a tagged group of schools,
        /// every entrance of one school ("#NEAREST"), or one chosen entrance.
        /// </summary>
        private void buttonCalculateRoute_Click(object sender, EventArgs e)
        {
            // A negative distance clears every result field and hides the "List all" and clipboard
            // buttons before the new run.
            setDistances(-1);

            // Clears the previous list so a failed or single-entrance run does not leave stale
            // candidates behind the "List all" button.
            if (_locations != null)
            {
                _locations.Clear();
            }

            // Check address has been selected
            if (_loader.SelectedPoint == null)
            {
                MessageBox.Show(new Form { TopMost = true }, "No address point selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Check a school has been selected
            if (comboBoxSchool.SelectedIndex <= 0)
            {
                MessageBox.Show(new Form { TopMost = true }, "No school selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ClassSchool cs = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];
            // For a tag, getLocations measures every matching entrance of every tagged school; the
            // first entry after its sort is routed here.
            if (cs.SchoolReference == "#TAG")
            {
                // Find the nearest school with the selected tag
                _locations = getLocations();
                if (_locations.Count == 0)
                {
                    MessageBox.Show(new Form { TopMost = true }, String.Format("No {0} schools found", cs.getTag), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // With create-map on, only this first candidate gets an overlay; the rest are
                // listed with their measured distances only.
                if (_locations.Count > 0)
                {
                    calculateRouteTo(_locations[0].OwningSchoolName, _locations[0].LocationName, _locations[0].Easting, _locations[0].Northing, checkBoxCreateMap.Checked);
                }
                // The list button is shown only when there is more than one candidate to compare.
                if (_locations.Count > 1)
                {
                    this.buttonAll.Visible = true;
                }
            }
            else
            {
                // Entrance index 0 is rejected, which matches the rule in setEnableCalcButton.
                if (comboBoxLocation.SelectedIndex < 1)
                {
                    MessageBox.Show(new Form { TopMost = true }, "No entrance selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ClassLocation cl = (ClassLocation)comboBoxLocation.Items[comboBoxLocation.SelectedIndex];
                // "#NEAREST" measures all entrances of the selected school; unlike the tag path,
                // an empty result shows no message.
                if (cl.LocationReference == "#NEAREST")
                {
                    _locations = getLocations();
                    if (_locations.Count > 0)
                    {
                        calculateRouteTo(_locations[0].OwningSchoolName, _locations[0].LocationName, _locations[0].Easting, _locations[0].Northing, checkBoxCreateMap.Checked);
                    }
                    if (_locations.Count > 1)
                    {
                        this.buttonAll.Visible = true;
                    }
                }
                else
                {
                    // A single chosen entrance is measured directly from the coordinates stored on
                    // its combo item.
                    calculateRouteTo(cs.SchoolName, cl.LocationName, cl.Easting, cl.Northing, checkBoxCreateMap.Checked);
                }
            }
        }

        /// <summary>
        /// Measures from the pupil point to the given coordinates and shows the result. When
        /// createRoute is true, the line or route is also drawn into a new overlay and tagged with
        /// attributes. Any failure leaves distance at 0, which makes setDistances clear the output
        /// fields.
        /// </summary>
        private void calculateRouteTo(string schoolName, string entranceName, double easting, double northing, bool createRoute)
        {
            // Result returned from MeasureRoute
            double distance = 0;

            // Topology points snapped and returned from mapSnapToTopology
            double startX = 0;
            double startY = 0;
            double endX = 0;
            double endY = 0;

            // Distance snapped and return from mapSnapToTopology
            double distanceSnapped1 = 0;
            double distanceSnapped2 = 0;

            bool haveRoute = false;

            // Get current overlay so that it can be re-instated afterwards
            int lastOverlay = _sis.GetInt(4, 0, "_nOverlay&");

            // The overlay count read just before creation is then used as the index of the new
            // overlay, both to make it the default and to remove it on failure.
            if (createRoute)
            {
                _sis.CreateInternalOverlay(getOverlayName(), (short)lastOverlay);

                // Set the pen so that the route is obvious
                _sis.SetInt(4, 0, "_nDefaultOverlay&", lastOverlay);
                // Takes the route pen from the config so the drawn route stands out; this needs
                // _configFile to have loaded.
                _sis.SetStr(5, lastOverlay, "_pen$", Global.getConfigNodeValue(_configFile, "config/map/routePen"));

                // Add property to Overlay to mark it as one of our created overlays
                _sis.SetInt(5, lastOverlay, "RoutesToSchoolOverlay&", -1);
            }

            // Are we doing a straight line or network based measurement?
            if (radioButtonStraightLine.Checked)
            {
                // Straight line result and measurement
                if (createRoute)
                {
                    // With create-map on, the straight line is stored as a line item and its
                    // length is read back from that item, not computed separately.
                    _sis.MoveTo(_loader.SelectedPoint.Easting, _loader.SelectedPoint.Northing, 0);
                    _sis.LineTo(easting, northing, 0);
                    _sis.StoreAsLine();
                    distance = _sis.GetFlt(0, 0, "_length#");
                    addPropertiesToItem(schoolName, entranceName, easting, northing, distance);
                    haveRoute = true;
                }
                else
                {
                    // Without a map, the straight-line distance is calculated directly from the
                    // two coordinate pairs.
                    distance = Global.getDistanceBetween2Points(_loader.SelectedPoint.Easting, _loader.SelectedPoint.Northing, easting, northing);
                }
            }
            else
            {
                // Snap both points to topology
                if (mapSnapToTopology(_loader.SelectedPoint.Easting, _loader.SelectedPoint.Northing, out startX, out startY, out distanceSnapped1))
                {
                    // The entrance is snapped only after the pupil point has snapped; each failure
                    // gets its own message and removes the overlay made for this run.
                    if (mapSnapToTopology(easting, northing, out endX, out endY, out distanceSnapped2))
                    {
                        // Network based measurement, i.e. route distance
                        try
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            // The route cost is measured over the snapped points using the
                            // topology filter and the no-go area, and the last argument (0 or 1)
                            // decides whether the route is also drawn.
                            distance = _sis.MeasureRoute(startX, startY, 0, endX, endY, 0, "_length#", "TopologyFilter", _noGoArea, Convert.ToInt32(createRoute));

                            if (createRoute)
                            {
                                addPropertiesToItem(schoolName, entranceName, easting, northing, distance);
                                haveRoute = true;
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception from MeasureRoute is reported as "No route found", and
                            // distance stays 0.
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            MessageBox.Show(new Form { TopMost = true }, "No route found", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            if (createRoute)
                            {
                                _sis.RemoveOverlay(lastOverlay);
                            }
                        }
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "School entrance is too far from road network", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (createRoute)
                        {
                            _sis.RemoveOverlay(lastOverlay);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(new Form { TopMost = true }, "Pupil address is too far from road network", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (createRoute)
                    {
                        _sis.RemoveOverlay(lastOverlay);
                    }
                }
            }

            // If we've created a route then zoom in to fit the route and a little bit extra
            if (haveRoute)
            {
                // The zoom adds 25 map units on every side; an extent from 1000 to 2000 becomes
                // 975 to 2025.
                double xmin = 0, ymin = 0, xmax = 0, ymax = 0, zero = 0, view_padding = 25;
                string extent = _sis.GetExtent();
                _sis.SplitExtent(ref xmin, ref ymin, ref zero, ref xmax, ref ymax, ref zero, extent);
                _sis.SetViewExtent(xmin - view_padding, ymin - view_padding, 0, xmax + view_padding, ymax + view_padding, 0);
                _sis.Redraw(1);
                // Need to refresh the current map else it says "out of context" the next time it is used
                this._sis.Dispose();
                _sis = _loader.SIS.TakeoverMapEditor();
            }

            // Lastly, update forms so user can see results
            textBoxSchool.Text = schoolName;
            // When distance is 0 or less, the setDistances call below blanks these two boxes
            // again, so a failed run shows no school or entrance.
            textBoxEntrance.Text = entranceName;
            // A positive distance fills the four unit boxes and shows the clipboard button.
            setDistances(distance);
        }

        /// <summary>
        /// Builds the overlay title: "&lt;pupil&gt; to &lt;school&gt;" when any pupil detail was
        /// entered, otherwise "Route to &lt;school&gt;" or "As the crow flies to &lt;school&gt;",
        /// depending on the measurement method.
        /// </summary>
        private string getOverlayName()
        {
            string overlayName = null;

            ClassSchool cs = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];
            ClassLocation cl = (ClassLocation)comboBoxLocation.Items[comboBoxLocation.SelectedIndex];

            StringBuilder overlayText = new StringBuilder();
            string pupilName = getPupilName(true);
            string schoolName = getSchoolName();

            if (String.IsNullOrWhiteSpace(pupilName))
            {
                if (radioButtonRoute.Checked)
                {
                    overlayText.AppendFormat("Route to {0}", schoolName);
                }
                else
                {
                    overlayText.AppendFormat("As the crow flies to {0}", schoolName);
                }
            }
            else
            {
                // The pupil text includes the reference, e.g. "Ann Lee (P12) to Hill School (Main
                // Gate)".
                overlayText.AppendFormat("{0} to {1}", pupilName, schoolName);
            }

            if (overlayText.Length > 0)
            {
                overlayName = overlayText.ToString();
            }

            return overlayName;
        }

        /// <summary>
        /// Joins forename and surname with a space and can add the reference, returning null when
        /// all used fields are blank.
        /// </summary>
        private string getPupilName(bool withReference)
        {
            string pupilName = null;
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrWhiteSpace(textBoxPupilForename.Text))
            {
                sb.Append(textBoxPupilForename.Text);
            }
            if (!String.IsNullOrWhiteSpace(textBoxPupilSurname.Text))
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(textBoxPupilSurname.Text);
            }
            // The reference is wrapped in brackets only after a name; "Ann", "Lee", "P12" gives
            // "Ann Lee (P12)", while only "P12" gives "P12".
            if (withReference && !String.IsNullOrWhiteSpace(textBoxPupilReference.Text))
            {
                bool needToClose = false;
                if (sb.Length > 0)
                {
                    needToClose = true;
                    sb.Append(" (");
                }
                sb.Append(textBoxPupilReference.Text);
                if (needToClose)
                {
                    sb.Append(")");
                }
            }
            if (sb.Length > 0)
            {
                pupilName = sb.ToString();
            }
            return pupilName;
        }

        /// <summary>
        /// Gives the school text used in overlay titles, including the entrance when a specific one
        /// was chosen.
        /// </summary>
        private string getSchoolName() 
        {
            StringBuilder sb = new StringBuilder();

            ClassSchool cs = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];

            if (cs.SchoolReference == "#TAG")
            {
                // Tag entries drop their first two characters, so a name of the form getLocations
                // parses, such as "- nearest Primary", becomes "nearest Primary".
                sb.Append(cs.SchoolName.Substring(2, cs.SchoolName.Length - 2));
            }
            else
            {
                sb.Append(cs.SchoolName);
                ClassLocation cl = (ClassLocation)comboBoxLocation.Items[comboBoxLocation.SelectedIndex];
                // "#NEAREST" adds no entrance, because the entrance is not known until measuring
                // has been done.
                if (cl.LocationReference != "#NEAREST")
                {
                    sb.AppendFormat(" ({0})", cl.LocationName);
                }
            }
            return sb.ToString();
        }

        private void setDistances(double distance)
        {
            // Zero or a negative value counts as "no result": every output is cleared and both
            // result buttons are hidden.
            if (distance <= 0)
            {
                textBoxKm.Text = "";
                textBoxMetres.Text = "";
                textBoxMiles.Text = "";
                textBoxYards.Text = "";
                textBoxSchool.Text = "";
                textBoxEntrance.Text = "";
                buttonAll.Visible = false;
                buttonCopyToClipboard.Visible = false;
            }
            else
            {
                // Example for 2500 metres: KM shows "2.50" and Metres shows "2500".
                textBoxKm.Text = String.Format("{0:0.00}", distance / 1000);
                textBoxMetres.Text = String.Format("{0:0}", distance);
                textBoxMiles.Text = String.Format("{0:0.00}", distance * Global.metresToMiles);
                // Yards are derived from the miles value times 1760, so both imperial boxes use
                // the same Global.metresToMiles factor.
                textBoxYards.Text = String.Format("{0:0}", distance * Global.metresToMiles * 1760);
                buttonCopyToClipboard.Visible = true;
            }
        }

        /// <summary>
        /// Finds the nearest network node or link point to (xIn, yIn) by searching circles of
        /// growing radius. The first radius that gives a usable hit wins, and the method returns
        /// false if none does up to _snapRadius.
        /// </summary>
        private bool mapSnapToTopology(double xIn, double yIn, out double xOut, out double yOut, out double distanceSnapped)
        {
            bool ret = false;
            xOut = 0;
            yOut = 0;
            distanceSnapped = 0;

            // The radius starts at 10 and doubles each pass; with _snapRadius 100 it tries 10, 20,
            // 40 and 80, and if _snapRadius is below 10 nothing is searched and the result is
            // false.
            double searchRadius = 10;

            while (searchRadius <= _snapRadius)
            {
                // The locus is recreated under the same name each pass, so it always has the
                // current radius.
                _sis.CreateCircleLocus("SearchLocus", xIn, yIn, searchRadius);
                _sis.ChangeLocusTestMode("SearchLocus", 2, 2);
                // Collects the items that pass TopologyFilter and fall in the circle into the
                // "foundItems" list; the return value is how many were found.
                int found = _sis.Scan("foundItems", "H", "TopologyFilter", "SearchLocus");
                if (found > 0)
                {
                    double nearestX = 0;
                    double nearestY = 0;
                    // Large starting value meaning "nothing found yet"; a hit is accepted only if
                    // it beats this value.
                    double nearestDistance = 99999999;

                    for (int n = 0; n < found; n++)
                    {
                        _sis.OpenList("foundItems", n);

                        try
                        {
                            // A node's own position is used because a node can be a dead end with
                            // no link to snap to.
                            if (_sis.GetStr(0, 0, "_class$") == "Node")
                            {
                                // Could be a dead end node so no link to snap to
                                double x = _sis.GetFlt(0, 0, "_ox#");
                                double y = _sis.GetFlt(0, 0, "_oy#");
                                double distance = 0;
                                distance = Global.getDistanceBetween2Points(xIn, yIn, x, y);
                                if (distance < nearestDistance)
                                {
                                    nearestDistance = distance;
                                    nearestX = x;
                                    nearestY = y;
                                }
                            }
                            else
                            {
                                // Link
                                string closestPoint = _sis.GetClosestPt(xIn, yIn, searchRadius);
                                // A link may return no closest point within the current radius,
                                // and then it is skipped.
                                if (!String.IsNullOrWhiteSpace(closestPoint))
                                {
                                    double x = 0;
                                    double y = 0;
                                    double zero = 0;
                                    double distance = 0;
                                    // Parses the returned position string into coordinates; the
                                    // third value is not used.
                                    _sis.SplitPos(ref x, ref y, ref zero, closestPoint);
                                    distance = Global.getDistanceBetween2Points(xIn, yIn, x, y);
                                    if (distance < nearestDistance)
                                    {
                                        nearestDistance = distance;
                                        nearestX = x;
                                        nearestY = y;
                                    }
                                }
                            }
                        }
                        catch {
                            // Nothing we can do about an error at this point
                        }
                    }
                    // The list is emptied on every pass so the next Scan starts clean.
                    _sis.EmptyList("foundItems");

                    // If every item failed or gave no point, the search goes on with a doubled
                    // radius.
                    if (nearestDistance < 99999999)
                    {
                        xOut = nearestX;
                        yOut = nearestY;
                        distanceSnapped = nearestDistance;
                        ret = true;
                        break;
                    }
                }
                searchRadius = searchRadius * 2;
            }

            return ret;
        }

        /// <summary>
        /// Both radio handlers run on each change, once for the button being unchecked and once for
        /// the one being checked, and each writes the current state.
        /// </summary>
        private void radioButtonStraightLine_CheckedChanged(object sender, EventArgs e)
        {
            saveMeasurementOption();
        }

        private void radioButtonRoute_CheckedChanged(object sender, EventArgs e)
        {
            saveMeasurementOption();
        }

        /// <summary>
        /// Stores the method in the profile and greys the no-go label for straight-line mode,
        /// because only the route calculations are given the no-go area.
        /// </summary>
        private void saveMeasurementOption()
        {
            if (radioButtonRoute.Checked)
            {
                _sis.SetProfileStr("RoutesToSchool::MeasurementMethod$", "Route");
                labelNoGoArea.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                _sis.SetProfileStr("RoutesToSchool::MeasurementMethod$", "Straight");
                labelNoGoArea.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Writes pupil, address, school and distance attributes onto the current map item, which
        /// is the line or route just created, then commits them with UpdateItem.
        /// </summary>
        private void addPropertiesToItem(string schoolName, string entranceName, double easting, double northing, double distance)
        {
            // Add in some basic info about the pupil and school etc            
            _sis.SetStr(0, 0, "Date$", DateTime.Now.ToString("d MMM yyyy"));

            // The name is stored without the reference because the reference is written to its own
            // PupilRef$ field below.
            string pupilName = getPupilName(false);
            if (!String.IsNullOrWhiteSpace(pupilName))
            {
                _sis.SetStr(0, 0, "PupilName$", pupilName);
            }
            if (!String.IsNullOrWhiteSpace(textBoxPupilReference.Text))
            {
                _sis.SetStr(0, 0, "PupilRef$", textBoxPupilReference.Text);
            }

            // Needs _loader.SelectedPoint to be set, which calculateRouteTo's callers have already
            // checked.
            _sis.SetStr(0, 0, "StartAddress$", _loader.SelectedPoint.Address);
            _sis.SetFlt(0, 0, "StartAddressX#", _loader.SelectedPoint.Easting);
            _sis.SetFlt(0, 0, "StartAddressY#", _loader.SelectedPoint.Northing);

            _sis.SetStr(0, 0, "SchoolName$", schoolName);
            _sis.SetStr(0, 0, "SchoolEntrance$", entranceName);
            _sis.SetFlt(0, 0, "SchoolX#", easting);
            _sis.SetFlt(0, 0, "SchoolY#", northing);

            _sis.SetStr(0, 0, "DistanceM$", String.Format("{0:0}", distance));
            _sis.SetStr(0, 0, "DistanceKM$", String.Format("{0:0.00}", distance / 1000));
            _sis.SetStr(0, 0, "DistanceMiles$", String.Format("{0:0.00}", distance * Global.metresToMiles));
            _sis.SetStr(0, 0, "DistanceYards$", String.Format("{0:0}", distance * Global.metresToMiles * 1760));

            // Without this call the attributes set above are not saved to the item.
            _sis.UpdateItem();
        }

        /// <summary>
        /// Returns candidate entrances with distances from the pupil point, sorted by
        /// ClassLocation's own ordering; the list is empty when no query applies or it returns no
        /// rows.
        /// </summary>
        private List<ClassLocation> getLocations()
        {
            List<ClassLocation> list = new List<ClassLocation>();

            // Get School Database Settings from XML config file

            string schoolTable = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/schoolTable/tableName");
            string schoolIdColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/schoolTable/schoolRefColumn");
            string schoolNameColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/schoolTable/schoolNameColumn");

            string locationsTable = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/locationsTable/tableName");
            string locationsSchoolIdColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/locationsTable/schoolRefColumn");
            string locationsNameColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/locationsTable/locationNameColumn");
            string locationsEastingColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/locationsTable/eastingColumn");
            string locationsNorthingColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/locationsTable/northingColumn");

            string tagsTable = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/tagsTable/tableName");
            string tagsTagRefColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/tagsTable/tagIdColumn");
            string tagsTagValueColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/tagsTable/tagValue");

            string schoolTabsTable = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/schoolTabs/tableName");
            string schoolTabsSchoolRefColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/schoolTabs/schoolRefColumn");
            string schoolTabsTagRefColumn = Global.getConfigNodeValue(_configFile, "config/schoolDatabase/schoolTabs/tagIdColumn");

            // Build the SQL command

            string sql = null;

            // Both combo selections are read, so a location item must be selected even in tag
            // mode, where that combo is hidden.
            ClassSchool cs = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];
            ClassLocation cl = (ClassLocation)comboBoxLocation.Items[comboBoxLocation.SelectedIndex];
            // Tag mode takes the tag from the text after "- nearest " in the entry's name and
            // joins schools to locations, school tags and tags, keeping rows whose tag value
            // matches. Single quotes are doubled so the tag can sit inside the SQL literal.
            if (cs.SchoolReference == "#TAG")
            {
                // Reverse engineer the tag from the phoney school name
                string tag = Regex.Match(cs.SchoolName, @"\-\snearest\s(?<tag>.+)$", RegexOptions.IgnoreCase).Groups["tag"].ToString();
                // Make the SQL
                sql = String.Format("SELECT {0}.{1} AS SchoolRef, {0}.{2} AS SchoolName, {3}.{5} AS LocationName, {3}.{6} AS Easting, {3}.{7} AS Northing, {8}.{10} AS Tag FROM (({0} INNER JOIN {3} ON {0}.{1} = {3}.{4}) INNER JOIN {11} ON {3}.{4} = {11}.{12}) INNER JOIN {8} ON {11}.{13} = {8}.{9} WHERE ((({8}.{10})='{14}'))",
                    schoolTable, schoolIdColumn, schoolNameColumn, locationsTable, locationsSchoolIdColumn, locationsNameColumn, locationsEastingColumn, locationsNorthingColumn,
                    tagsTable, tagsTagRefColumn, tagsTagValueColumn, schoolTabsTable, schoolTabsSchoolRefColumn, schoolTabsTagRefColumn, tag.Replace("'", "''"));
            }
            else
            {
                if (cl.LocationReference == "#NEAREST")
                {
                    // "#NEAREST" selects every location of the selected school, quoting its
                    // reference in the same way; any other choice leaves sql null, so the list
                    // comes back empty.
                    sql = String.Format("SELECT {0}.{1} AS SchoolRef, {0}.{2} AS SchoolName, {3}.{5} AS LocationName, {3}.{6} AS Easting, {3}.{7} AS Northing FROM {0} INNER JOIN {3} ON {0}.{1} = {3}.{4} WHERE {0}.{1}='{8}'",
                        schoolTable, schoolIdColumn, schoolNameColumn, locationsTable, locationsSchoolIdColumn, locationsNameColumn, locationsEastingColumn, locationsNorthingColumn, (cs.SchoolReference ?? "").Replace("'", "''"));
                }
            }

            if (!String.IsNullOrWhiteSpace(sql))
            {
                // Execute the query
                DataTable result = _schoolDatabase.RunQuery(sql);
                if (result.Rows.Count > 0)
                {
                    // We have results

                    // If we are measuring straight line then that will be easy peasy, nice and fast
                    if (radioButtonStraightLine.Checked)
                    {
                        // Straight-line mode simply measures each row's point against the pupil
                        // point.
                        foreach (DataRow row in result.Rows)
                        {
                            ClassLocation location = new ClassLocation(row["SchoolRef"].ToString(), row["LocationName"].ToString(), Convert.ToDouble(row["Easting"]), Convert.ToDouble(row["Northing"]));
                            location.OwningSchoolName = row["SchoolName"].ToString();
                            location.Distance = Global.getDistanceBetween2Points(_loader.SelectedPoint.Easting, _loader.SelectedPoint.Northing, Convert.ToDouble(row["Easting"]), Convert.ToDouble(row["Northing"]));
                            list.Add(location);
                        }
                    }
                    else
                    {
                        // Do network based measurement. Could maybe use MultiGrid but our home raster is too small
                        // so instead, for each result point, add it to a temp overlay with its attributes then add
                        // our start point to the overlay's list and send to MultiRoute to find nearest.
                        // Then put the results into our proper results

                        // First the results

                        int lastOverlay = _sis.GetInt(4, 0, "_nOverlay&");
                        // Network mode puts every candidate point on a temporary overlay, so
                        // MultiRoute can cost them all from the pupil in one call.
                        _sis.CreateInternalOverlay("routing points", (short)lastOverlay);
                        _sis.SetInt(4, 0, "_nDefaultOverlay&", lastOverlay);
                        int pupilId = -1;
                        int pupilDataset = -1;
                        int pupilIndex = -1;
                        foreach (DataRow row in result.Rows)
                        {
                            // Each point carries its school and location names as attributes,
                            // because MultiRoute results are read back from the list and not from
                            // the DataTable.
                            _sis.CreatePoint(Convert.ToDouble(row["Easting"]), Convert.ToDouble(row["Northing"]), 0, "", 0, 1);
                            _sis.SetStr(0, 0, "SchoolRef$", row["SchoolRef"].ToString());
                            _sis.SetStr(0, 0, "SchoolName$", row["SchoolName"].ToString());
                            _sis.SetStr(0, 0, "LocationName$", row["LocationName"].ToString());
                            _sis.UpdateItem();
                            _sis.AddToList("multiRoute");
                        }

                        // And the pupil to kick off
                        _sis.CreatePoint(_loader.SelectedPoint.Easting, _loader.SelectedPoint.Northing, 0, "", 0, 1);
                        // The pupil point's id and dataset are recorded so its position in
                        // "multiRoute" can be found and used as the start.
                        pupilId = _sis.GetInt(0, 0, "_id&");
                        pupilDataset = _sis.GetDataset();
                        _sis.AddToList("multiRoute");

                        // Find the index of our pupil in the list
                        pupilIndex = Global.getListIndex(_sis, "multiRoute", pupilId, pupilDataset);

                        string results = null;
                        try
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            // The count passed is every candidate plus the pupil point.
                            results = _sis.MultiRoute("multiRoute", pupilIndex, result.Rows.Count + 1, _maxFindNearest, _snapRadius, "_length#", "TopologyFilter", _noGoArea);

                            // Results are in the format: (id,cost)(id,cost)(id,cost)(id,cost)(id,cost)
                            if (results.StartsWith("("))
                            {
                                // Each "(id,cost)" pair is parsed, e.g. "(2,812.5)" gives list
                                // entry 2 with cost 812.5; a cost needs at least one digit before
                                // any decimal point.
                                Regex reg = new Regex(@"\((?<id>\d+),(?<cost>\d+\.?\d*)\)");
                                foreach (Match match in reg.Matches(results))
                                {
                                    int id = Convert.ToInt32(match.Groups["id"].Value);
                                    // The pupil's own entry is skipped; every other id is an index
                                    // into "multiRoute".
                                    if (id != pupilIndex)
                                    {
                                        string cost = match.Groups["cost"].Value;

                                        // Get the attributes from the list
                                        _sis.OpenList("multiRoute", id);
                                        // Coordinates come from the list item itself, which is a
                                        // point created from that row's Easting and Northing.
                                        ClassLocation location = new ClassLocation(_sis.GetStr(0, 0, "SchoolRef$"), _sis.GetStr(0, 0, "LocationName$"), _sis.GetFlt(0, 0, "_ox#"), _sis.GetFlt(0, 0, "_oy#"));
                                        location.OwningSchoolName = _sis.GetStr(0, 0, "SchoolName$");
                                        location.Distance = Double.Parse(cost);
                                        list.Add(location);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A routing error is shown but not thrown, so the method carries on
                            // and returns whatever was gathered so far.
                            MessageBox.Show(new Form { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        finally
                        {
                            // The list is emptied even after an error, so the next call does not
                            // find stale entries.
                            _sis.EmptyList("multiRoute");
                            Cursor.Current = Cursors.Default;
                        }
                        // Removes the temporary overlay by the index recorded before it was
                        // created.
                        _sis.RemoveOverlay(lastOverlay);
                    }
                    // The sort runs in both modes, so callers always take index 0 as the entry to
                    // route.
                    list.Sort();
                }
            }

            return list;
        }

        private void buttonAll_Click(object sender, EventArgs e)
        {
            // Shows the candidates kept from the last tag or "#NEAREST" calculation, titled with
            // the full pupil name.
            new FormShowAllDistances(_locations, getPupilName(true)) { StartPosition = FormStartPosition.CenterParent }.ShowDialog();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // The session is released while FormPlot works with the map through _loader, and taken
            // over again when the dialog closes.
            _sis.Dispose();
            _sis = null;

            new FormPlot(_loader, _configFile) { StartPosition = FormStartPosition.CenterParent }.ShowDialog();

            _sis = _loader.SIS.TakeoverMapEditor();
        }

        /// <summary>
        /// Stores "Yes" or "No" in the profile, the same values FormSingle_Load compares against.
        /// </summary>
        private void checkBoxCreateMap_CheckedChanged(object sender, EventArgs e)
        {
            string yesNo = "No";
            if (checkBoxCreateMap.Checked)
            {
                yesNo = "Yes";
            }
            _sis.SetProfileStr("RoutesToSchool::CreateMap$", yesNo);
        }

        /// <summary>
        /// Builds one text line from the displayed values, e.g. "Ann Lee (P12), Hill School, Main
        /// Gate, 2500 metres, 2.50 KM, ...", using the box text exactly as shown.
        /// </summary>
        private void buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            string pupilName = getPupilName(true);
            if (!String.IsNullOrWhiteSpace(pupilName))
            {
                sb.Append(pupilName);
                sb.Append(", ");
            }
            // The school and entrance parts are each added only when their box is not blank.
            if (!String.IsNullOrWhiteSpace(this.textBoxSchool.Text)) 
            {
                sb.Append(textBoxSchool.Text);
            }
            if (!String.IsNullOrWhiteSpace(this.textBoxEntrance.Text))
            {
                sb.Append(", ");
                sb.Append(textBoxEntrance.Text);
            }
            // The four distance values are always appended, in the order metres, KM, yards, miles.
            sb.AppendFormat(", {0} metres, {1} KM, {2} yards, {3} miles", textBoxMetres.Text, textBoxKm.Text, textBoxYards.Text, textBoxMiles.Text);
            Clipboard.SetText(sb.ToString());
        }
    }
}
