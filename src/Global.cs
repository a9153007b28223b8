/*
 * Static helpers shared by the routing forms. They find the add-in's folder from shortcut targets,
 * load config and overlay files from that folder, and fill school and entrance combo boxes from a
 * database whose tables and columns are named by XPath entries in an XML config. The rest work
 * with the Cadcorp SIS map through a MapManager or MapEditor, where items are reached through
 * named lists, filters and loci. getConfigFileName and openNol both build their paths on
 * getExeFolder. The sis* wrappers swallow SIS exceptions and return empty results instead.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;
using System.Data;
using System.Xml;

namespace RoutesToSchool
{
    class Global
    {
        /// <summary>
        /// Caption for most message boxes raised here; getExeFolder uses a plain "Error" caption
        /// instead.
        /// </summary>
        public static string MsgBoxTitle = "Routes to School";

        /// <summary>
        /// Builds the full path of a file beside the add-in in the folder getExeFolder finds. When
        /// the file is absent it shows an error and returns null, so callers must check for null
        /// before loading.
        /// </summary>
        public static string getConfigFileName(string fileName)
        {
            string exeFolder = getExeFolder();
            string fullFilePath = exeFolder + @"\" + fileName;
            if (!File.Exists(fullFilePath))
            {
                // A throwaway TopMost form owns the message box so it shows above other windows;
                // it is disposed as soon as the box closes.
                Form form = new Form { TopMost = true };
                MessageBox.Show(form, string.Format("File not found:\n{0}", fullFilePath), MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                form.Dispose();
                fullFilePath = null;
            }
            return fullFilePath;
        }

        /// <summary>
        /// Loads an overlay file from the add-in folder unless it is already loaded. Returns true
        /// when it was already present or the insert succeeded, and false when the file is missing
        /// or NolInsert throws, whose exception is swallowed.
        /// </summary>
        public static bool openNol(MapManager sis, string fileName)
        {
            bool result = false;
            string exeFolder = getExeFolder();
            string nolFilePath = exeFolder + @"\" + fileName;
            if (File.Exists(nolFilePath))
            {
                bool loadNol = true;
                // Each loaded entry's _name$ is compared with the full path ignoring case, so
                // "C:\X\A.nol" matches "c:\x\a.nol" and no second copy is inserted.
                for (int i = 0; i < sis.GetNumNol(); i++)
                {
                    if (sis.GetStr(8, i, "_name$").ToUpper() == nolFilePath.ToUpper())
                    {
                        loadNol = false;
                        result = true;
                        break;
                    }
                }

                if (loadNol)
                {
                    try
                    {
                        sis.NolInsert(nolFilePath, 0, Convert.ToInt32(true));
                        result = true;
                    }
                    catch
                    { }
                }
            }
            return result;
        }

        /// <summary>
        /// Checks that the no-go locus named in the profile can be used. The out name is "" when
        /// none is set or the user clears it. It returns false only when the locus is missing from
        /// the catalog and the user answers No.
        /// </summary>
        public static bool noGoLocusAvailable(MapManager sis, out string locusName)
        {
            locusName = sis.GetProfileStr("RoutingTools::NoGoLocusName$", "");
            if (locusName == "")
            {
                return true;
            }
            else
            {
                // NolCatalog returns names separated by tabs; the comparison below is exact and
                // case-sensitive.
                string[] loci = sis.NolCatalog("ALocus", Convert.ToInt32(false)).Split('\t');
                for (int i = 0; i < loci.Length; i++)
                {
                    if (loci[i] == locusName)
                    {
                        return true;
                    }
                }

                // Answering Yes clears both the out value and the stored profile entry, so the
                // missing locus is no longer asked about on later calls.
                if (MessageBox.Show(string.Format("No go area {0} cannot be found\nDo you want to unset the No go area and continue", locusName), MsgBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    locusName = "";
                    sis.SetProfileStr("RoutingTools::NoGoLocusName$", "");
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Finds this assembly's folder by reading the targets of .lnk shortcuts in the Custom
        /// folder under the startup path, then in its direct subfolders. The first shortcut whose
        /// target file name equals this assembly's DLL name, ignoring case, gives the result. When
        /// none matches, or the folder can't be read, a message is shown and null is returned.
        /// </summary>
        public static string getExeFolder()
        {

            string exeFolder = null;
            string customFolderPath = Path.Combine(Application.StartupPath, "Custom");
            string assemblyFullName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            // The full name starts with the simple name followed by a comma, so "Abc, Version=…"
            // gives "Abc.dll".
            int endPos = assemblyFullName.IndexOf(",");
            string routeSchoolsExeName = assemblyFullName.Substring(0, endPos) + ".dll";

            try
            {
                var customFolder = new DirectoryInfo(customFolderPath);
                foreach (FileInfo tempFile in customFolder.GetFiles("*.lnk"))
                {
                    // strip off the end of the file name and extension and see if it's the right exe
                    var shDoc = new IWshRuntimeLibrary.WshShell();
                    string filePath = customFolderPath + @"\" + tempFile.Name;
                    // CreateShortcut on an existing .lnk path loads that shortcut, so TargetPath
                    // is where it points.
                    string target = ((IWshRuntimeLibrary.IWshShortcut)shDoc.CreateShortcut(filePath)).TargetPath;

                    // A target with no directory separator or no extension yields "", which never
                    // equals the DLL name.
                    string fileName = getFileNameFromFullPath(target);
                    if (routeSchoolsExeName.ToUpper() == fileName.ToUpper())
                    {
                        // Returns the target's folder, e.g. "D:\Apps\Abc.dll" gives "D:\Apps".
                        exeFolder = GetFolderFromFileName(target);
                        return exeFolder;
                    }
                }

                // check the sub folders
                foreach (DirectoryInfo subFolder in customFolder.GetDirectories())
                {
                    // Only one level of subfolders is searched; shortcuts nested deeper are not
                    // found.
                    var subFolderInfo = new DirectoryInfo(Path.Combine(customFolderPath, subFolder.Name));
                    foreach (FileInfo tempFile in subFolderInfo.GetFiles("*.lnk"))
                    {
                        // strip off the end of the file name and extension and see if it's the right exe
                        var shDoc = new IWshRuntimeLibrary.WshShell();
                        string filePath = subFolderInfo + @"\" + tempFile.Name;
                        string target = ((IWshRuntimeLibrary.IWshShortcut)shDoc.CreateShortcut(filePath)).TargetPath;

                        string fileName = getFileNameFromFullPath(target);
                        if (routeSchoolsExeName.ToUpper() == fileName.ToUpper())
                        {
                            exeFolder = GetFolderFromFileName(target);
                            return exeFolder;
                        }
                    }
                }


                // Reached only when no shortcut matched; exeFolder is still null here.
                MessageBox.Show(string.Format("Unable to find path to {0}", routeSchoolsExeName), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ex)
            {
                // A missing Custom folder or a failure reading any shortcut ends the whole search
                // here, with null returned.
                MessageBox.Show("Unable to find custom folder\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return exeFolder;
        }

        /// <summary>
        /// Returns the text after the last dot, because the greedy .* consumes earlier dots:
        /// "a.b.xlsx" gives "xlsx". With no dot the match fails and the group's value is "".
        /// </summary>
        public static string getFileExtensionFromFullPath(string filename)

        {
            return System.Text.RegularExpressions.Regex.Match(filename, @"^.*\.(?<Extn>.*)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups["Extn"].ToString();
        }


        /// <summary>
        /// Returns the last segment when it follows \ or / and ends in a dot plus word characters:
        /// "C:\a\b.dll" gives "b.dll", while "b.dll" alone or "C:\a\b" gives "".
        /// </summary>
        public static string getFileNameFromFullPath(string filename)

        {
            return System.Text.RegularExpressions.Regex.Match(filename, @"^.*[\\/](?<Name>.*\.\w+)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups["Name"].ToString();
        }
        /// <summary>
        /// A name with no separator, such as "b.dll", fails the match and gives "".
        /// </summary>
        public static string GetFolderFromFileName(string fileName)

        {
            // Everything before the last backslash or slash, provided the last part has an extension;
            // "C:\a\b.dll" gives "C:\a".
            return System.Text.RegularExpressions.Regex.Match(fileName, @"^(?<Path>.*)[\\/].*\.\w+$", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups["Path"].ToString();
        }

        /// <summary>
        /// Multiplying 1609.344 metres by this factor gives about 1.0 mile.
        /// </summary>
        public static double metresToMiles = 0.000621371192; // multiply by metres to get miles
        /// <summary>
        /// Straight-line distance in the units of the inputs: (0,0) to (3,4) gives 5. Argument
        /// order doesn't matter because the differences are squared.
        /// </summary>
        public static double getDistanceBetween2Points(double x1, double y1, double x2, double y2)
        {
            // Pythagorean Theorem
            double xDistance = x1 - x2;
            double yDistance = y1 - y2;
            double hypotenuseSquared = xDistance * xDistance + yDistance * yDistance;
            return Math.Sqrt(hypotenuseSquared);
        }


        /// <summary>
        /// Fills the school combo with a "Select School" placeholder at index 0, then the schools
        /// ordered by name. When addNearestItems is set, it then adds one "- nearest &lt;tag&gt;"
        /// entry for each distinct tag value linked through the school tabs table, each with the
        /// "#TAG" reference. The location combo is reset to a single placeholder. Table and column
        /// names come from the XML config and go into the SQL as they stand.
        /// </summary>
        public static void populateSchoolCombo(XmlDocument configFile, ClassDatabase schoolDatabase, ComboBox comboBoxSchool, ComboBox comboBoxLocation, bool addNearestItems)
        {
            comboBoxSchool.Items.Clear();
            comboBoxSchool.Items.Add(new ClassSchool("dummy", "Select School"));
            comboBoxLocation.Items.Clear();
            comboBoxLocation.Items.Add(new ClassSchool("dummy", "Select Entrance"));
            // Without a config or a database connection only the placeholders are added and no
            // selection is set.
            if ((configFile != null) && schoolDatabase.Connection != null)
            {
                bool autoselectSchool = false;
                string tableName = getConfigNodeValue(configFile, "config/schoolDatabase/schoolTable/tableName");
                string schoolRefColumn = getConfigNodeValue(configFile, "config/schoolDatabase/schoolTable/schoolRefColumn");
                string schoolNameColumn = getConfigNodeValue(configFile, "config/schoolDatabase/schoolTable/schoolNameColumn");
                DataTable result = schoolDatabase.RunQuery(string.Format("SELECT {1} AS SchoolRef, {2} AS SchoolName FROM {0} ORDER BY {2}", tableName, schoolRefColumn, schoolNameColumn));
                foreach (DataRow schoolRow in result.Rows)
                    comboBoxSchool.Items.Add(new ClassSchool(schoolRow["SchoolRef"].ToString(), schoolRow["SchoolName"].ToString()));
                // Counted before tag rows are appended, so one school plus several tags still
                // auto-selects that school.
                if (result.Rows.Count == 1)
                    autoselectSchool = true;

                // now get the special tags from the database
                string tagTablename = getConfigNodeValue(configFile, "config/schoolDatabase/tagsTable/tableName");
                string tagRefColumn = getConfigNodeValue(configFile, "config/schoolDatabase/tagsTable/tagIdColumn");
                string tagValueColumn = getConfigNodeValue(configFile, "config/schoolDatabase/tagsTable/tagValue");

                string schoolTabsTable = getConfigNodeValue(configFile, "config/schoolDatabase/schoolTabs/tableName");
                string schooltabsRefColumn = getConfigNodeValue(configFile, "config/schoolDatabase/schoolTabs/tagIdColumn");

                // The school result is disposed before the variable is reused for the tag query.
                result.Dispose();

                // are there any special categories
                if (addNearestItems)
                {
                    // GROUP BY gives each tag value once, in tag-value order, however many schools
                    // share it.
                    result = schoolDatabase.RunQuery(string.Format("SELECT {0}.{1} AS TagValue FROM {0}" + " INNER JOIN {3} ON {0}.{2} = {3}.{4}" + " GROUP BY {0}.{1} ORDER BY {0}.{1}", tagTablename, tagValueColumn, tagRefColumn, schoolTabsTable, schooltabsRefColumn));
                    foreach (DataRow specialRow in result.Rows)
                        comboBoxSchool.Items.Add(new ClassSchool("#TAG", "- nearest " + specialRow["TagValue"].ToString()));
                }

                // if only 1 school then select it
                if (autoselectSchool)
                    comboBoxSchool.SelectedIndex = 1;
                else
                    comboBoxSchool.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rebuilds the entrance combo for the school at the school combo's selected index. Index 0
        /// is the placeholder, so nothing is queried until a real entry is chosen. Each row's
        /// easting and northing are converted to double for the ClassLocation.
        /// </summary>
        public static void populateLocationCombo(XmlDocument configFile, ClassDatabase schoolDatabase, ComboBox comboBoxSchool, ComboBox comboBoxLocation)
        {
            comboBoxLocation.Items.Clear();
            comboBoxLocation.Items.Add(new ClassLocation("dummy", "Select Entrance", 0, 0));
            if ((configFile != null) && schoolDatabase.Connection != null && comboBoxSchool.SelectedIndex > 0)
            {
                string tableName = getConfigNodeValue(configFile, "config/schoolDatabase/locationsTable/tableName");
                string schoolRefColumn = getConfigNodeValue(configFile, "config/schoolDatabase/locationsTable/schoolRefColumn");
                string locationNameColumn = getConfigNodeValue(configFile, "config/schoolDatabase/locationsTable/locationNameColumn");
                string locationEastingColumn = getConfigNodeValue(configFile, "config/schoolDatabase/locationsTable/eastingColumn");
                string locationNorthingColumn = getConfigNodeValue(configFile, "config/schoolDatabase/locationsTable/northingColumn");
                var selectedSchool = (ClassSchool)comboBoxSchool.Items[comboBoxSchool.SelectedIndex];
                // Doubling single quotes keeps the reference inside the quoted SQL literal: St
                // John's becomes St John''s, and a null reference becomes "".
                string schoolReference = (selectedSchool.SchoolReference ?? "").Replace("'", "''");
                DataTable result = schoolDatabase.RunQuery(string.Format("SELECT {1} AS LocationRef, {2} AS LocationName, {3} AS LocationEasting, {4} AS LocationNorthing FROM {0} WHERE {1}='{5}' ORDER BY {2}", tableName, schoolRefColumn, locationNameColumn, locationEastingColumn, locationNorthingColumn, schoolReference));
                foreach (DataRow locationRow in result.Rows)
                    comboBoxLocation.Items.Add(new ClassLocation(locationRow["LocationRef"].ToString(), locationRow["LocationName"].ToString(), Convert.ToDouble(locationRow["LocationEasting"]), Convert.ToDouble(locationRow["LocationNorthing"])));
            }

            // if only one then select it else add dummy entry
            if (comboBoxLocation.Items.Count == 2)
            {
                // A count of 2 means the placeholder plus exactly one entrance, which is selected
                // directly.
                comboBoxLocation.SelectedIndex = 1;
            }
            else
            {
                // Reached with zero or several entrances, or with no school selected. For example,
                // three entrances give four items, "#NEAREST" makes five, and the placeholder
                // stays selected.
                comboBoxLocation.Items.Add(new ClassLocation("#NEAREST", "- nearest entrance", 0, 0));
                comboBoxLocation.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the inner text of the first node matching the XPath, or null when there is no
        /// such node or its text is empty or whitespace. The XPath is evaluated up to three times.
        /// </summary>
        public static string getConfigNodeValue(XmlDocument configFile, string xpath)
        {
            string result = null;
            if (!(configFile.SelectSingleNode(xpath) is null) && !string.IsNullOrWhiteSpace(configFile.SelectSingleNode(xpath).InnerText))
                result = configFile.SelectSingleNode(xpath).InnerText;
            return result;
        }

        // this function returns the index of the item in the list of the specified id
        public static int getListIndex(MapManager sis, string listName, int itemId, int itemDataset)
        {
            // Returns -1 when the list is empty or no item matches both the id and the dataset.
            // The last position is tried first. If it doesn't match, every position from 0 is
            // opened in turn, the last one included again.
            int result = -1;
            int listSize = sis.GetListSize(listName);
            if (listSize > 0)
            {
                // see if the item is the last one in the list - if so return it
                sis.OpenList(listName, listSize - 1);
                int foundId = sis.GetInt(0, 0, "_id&");
                int mapDataset = sis.GetDataset();
                // The id alone is not enough; both _id& and the dataset must match.
                if (foundId == itemId && mapDataset == itemDataset)
                {
                    result = listSize - 1;
                }
                else
                {
                    // if not iterate through the rest
                    for (int i = 0; i < listSize; i++)
                    {
                        sis.OpenList(listName, i);
                        foundId = sis.GetInt(0, 0, "_id&");
                        mapDataset = sis.GetDataset();
                        if (foundId == itemId && mapDataset == itemDataset)
                        {
                            result = i;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts the photo view's extent into world coordinates, returned as "x1,y1,0,x2,y2,0".
        /// Returns "" when _class$ isn't "Photo" or the extent is blank.
        /// </summary>
        public static string GetPhotoWorldExtent(MapManager sis)
        {
            if (sis.GetStr(0, 0, "_class$") != "Photo")
                return "";

            string photoViewExtent = sis.GetExtent();
            if (string.IsNullOrWhiteSpace(photoViewExtent))
                return "";

            double mapX = 0;
            double mapY = 0;
            double vp1 = 0;
            double mapX2 = 0;
            double mapY2 = 0;
            double vp2 = 0;
            sis.SplitExtent(ref mapX, ref mapY, ref vp1, ref mapX2, ref mapY2, ref vp2, photoViewExtent);

            // Each corner is converted separately. The third components written by SplitPos into
            // vp1 and vp2 are left out of the result, which puts 0 in both places.
            string posString1 = sis.GetPhotoWorldPos(mapX, mapY);
            string posString2 = sis.GetPhotoWorldPos(mapX2, mapY2);
            double posX1 = 0;
            double posY1 = 0;
            double posX2 = 0;
            double posY2 = 0;

            sis.SplitPos(ref posX1, ref posY1, ref vp1, posString1);
            sis.SplitPos(ref posX2, ref posY2, ref vp2, posString2);

            var sb = new StringBuilder();
            sb.AppendFormat("{0},{1},0,{2},{3},0", posX1, posY1, posX2, posY2);
            return sb.ToString();
        }

        /// <summary>
        /// Same checks as GetPhotoWorldExtent, but only the midpoint is converted: corners (0,0)
        /// and (100,50) give (50,25) before conversion. Returns "x,y,0".
        /// </summary>
        public static string GetPhotoWorldCentre(MapManager sis)
        {
            if (sis.GetStr(0, 0, "_class$") != "Photo")
                return "";

            // get the world centre
            string photoViewExtent = sis.GetExtent();
            if (string.IsNullOrWhiteSpace(photoViewExtent))
                return "";

            double mapX = 0;
            double mapY = 0;
            double vp1 = 0;
            double mapX2 = 0;
            double mapY2 = 0;
            double vp2 = 0;
            sis.SplitExtent(ref mapX, ref mapY, ref vp1, ref mapX2, ref mapY2, ref vp2, photoViewExtent);
            string posString = sis.GetPhotoWorldPos((mapX + mapX2) / 2, (mapY + mapY2) / 2);
            double posX = 0;
            double posY = 0;
            sis.SplitPos(ref posX, ref posY, ref vp1, posString);

            var sb = new StringBuilder();
            sb.AppendFormat("{0},{1},0", posX, posY);
            return sb.ToString();
        }

        // these functions are just wrappers using the Cadcorp SIS so that we can trap errors
        // (important for when we're getting tooltips using the mouse on the maps where there's no
        // guarantees that a full range of properties will exist or even if existing have a value)
        public static void sisRemoveProperty(MapEditor sis, short objectType, int nObject, string propertyName)
        {
            // Any exception from RemoveProperty is discarded, so the caller can't tell whether
            // anything was removed.
            try
            {
                sis.RemoveProperty(objectType, nObject, propertyName);
            }
            catch (Exception)
            {
                // do nothing
            }
        }
        /// <summary>
        /// Returns "" when Evaluate throws or when its result isn't a string, because the failed
        /// cast is caught as well.
        /// </summary>
        public static string sisEvaluate(MapManager sis, int objectType, int objectIndex, string expression)
        {
            string result = "";
            try
            {
                result = (string)sis.Evaluate(objectType, objectIndex, expression);
            }
            catch (Exception)
            {
                // do nothing
            }
            return result;
        }

        /// <summary>
        /// Returns "" on any exception; otherwise whatever GetStr returns.
        /// </summary>
        public static string sisGetStr(MapManager sis, int objectType, int objectIndex, string expression)
        {
            string result = "";
            try
            {
                result = sis.GetStr(objectType, objectIndex, expression);
            }
            catch (Exception)
            {
                // do nothing
            }
            return result;
        }

        /// <summary>
        /// Opens the first item of class Photo. It defines a property filter, scans into the
        /// "PhotoItem" list, opens position 0 and then empties the list. Throws when the scan finds
        /// nothing.
        /// </summary>
        public static void OpenPhotoItem(MapManager sis)
        {
            sis.CreatePropertyFilter("BookPlotter.PhotoItemClass", "_class$='Photo'");
            if (sis.Scan("PhotoItem", "H", "BookPlotter.PhotoItemClass", "") > 0)
            {
                // OpenList must come before EmptyList; the reverse order would leave no position 0
                // to open.
                sis.OpenList("PhotoItem", 0);
                sis.EmptyList("PhotoItem");
            }
            else
            {
                throw new Exception("No photo item found in template");
            }
        }

        /// <summary>
        /// Moves the photo's world centre to (X, Y). newX and newY are offsets from the current
        /// centre, so posX + newX equals X. From centre (100,200), X=150 and Y=260 give offsets 50
        /// and 60 and a new centre of (150,260). The third component read from the current centre
        /// is passed back unchanged.
        /// </summary>
        public static void SetRealPhotoCentre(MapManager sis, double X, double Y)
        {
            double posX = 0;
            double posY = 0;
            double vp = 0;
            double newX = 0;
            double newY = 0;
            sis.SplitPos(ref posX, ref posY, ref vp, GetPhotoWorldCentre(sis));
            newX = X - posX;
            newY = Y - posY;
            sis.SetPhotoWorldCentre(posX + newX, posY + newY, vp);
        }

        /// <summary>
        /// Asks for an .xlsx path, starting in the profile's stored folder when that folder still
        /// exists. The chosen folder is stored back straight away. An existing file is deleted
        /// after the dialog's overwrite prompt. Returns null on cancel or when deletion fails,
        /// otherwise the chosen path.
        /// </summary>
        public static string promptForExcelFileName(MapManager sis)
        {
            string result = null;
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save As";
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.Filter = "Excel Workbook|*.xlsx";
            // set the path to be the last location used, if it is defined
            var startDir = sis.GetProfileStr("RoutesToSchool::Spreadsheet::Folder$", "");
            if (!string.IsNullOrWhiteSpace(startDir) && Directory.Exists(startDir))
                saveFileDialog.InitialDirectory = startDir;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog.FileName;
                sis.SetProfileStr("RoutesToSchool::Spreadsheet::Folder$", GetFolderFromFileName(fileName));
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                        result = fileName;
                    }
                    catch (Exception ex)
                    {
                        Form form = new Form { TopMost = true };
                        // When deletion throws, the user sees the exception message and result
                        // stays null.
                        MessageBox.Show(form, string.Format("Unable to delete existing file\n{0}", ex.Message), MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        form.Dispose();
                        fileName = null;
                    }
                }
                else
                    result = fileName;
            }
            return result;
        }

        /// <summary>
        /// Snaps a point to the nearest item passed by the filter named TopologyFilter, which this
        /// method doesn't create. The search circle starts at 10 and doubles while it stays within
        /// maxSnapRadius: a limit of 100 tries 10, 20, 40 and 80, and a limit below 10 tries
        /// nothing. It stops at the first radius that yields a point and returns it with its
        /// distance. With no hit it returns false and zero outputs.
        /// </summary>
        public static bool mapSnapToTopology(MapEditor sis, double maxSnapRadius, double xIn, double yIn, out double xOut, out double yOut, out double distanceSnapped)
        {
            // Sentinel above any expected distance; if it survives the item loop, no item gave a
            // point and the next radius is tried.
            const double largeNumber = 99999999;
            bool snapped = false;
            xOut = 0;
            yOut = 0;
            distanceSnapped = 0;
            for (double snapRadius = 10d; snapRadius <= maxSnapRadius; snapRadius *= 2)
            {
                sis.CreateCircleLocus("SearchLocus", xIn, yIn, snapRadius);
                sis.ChangeLocusTestMode("SearchLocus", 2, 2);
                // The same list and locus names are reused on every pass; the list is emptied only
                // after a radius that found items.
                int itemCount = sis.Scan("foundItems", "H", "TopologyFilter", "SearchLocus");
                if (itemCount > 0)
                {
                    // now find the closest point
                    double closestX = 0;
                    double closestY = 0;
                    double smallestDistance = largeNumber;
                    for (int i = 0; i < itemCount; i++)
                    {
                        sis.OpenList("foundItems", i);
                        try
                        {
                            // Nodes are taken at their own coordinates; other items give their
                            // nearest point within the current radius.
                            if (sis.GetStr(0, 0, "_class$") == "Node")
                            {
                                // use the actual node position
                                double nodeX = sis.GetFlt(0, 0, "_ox#");
                                double nodeY = sis.GetFlt(0, 0, "_oy#");
                                double testDistance = 0;
                                testDistance = getDistanceBetween2Points(xIn, yIn, nodeX, nodeY);
                                if (testDistance < smallestDistance)
                                {
                                    smallestDistance = testDistance;
                                    closestX = nodeX;
                                    closestY = nodeY;
                                }
                            }
                            else
                            {
                                // find the closest point on the object
                                string closestPos = sis.GetClosestPt(xIn, yIn, snapRadius);
                                // A blank result means this item gave no point, so it is skipped.
                                if (!string.IsNullOrWhiteSpace(closestPos))
                                {
                                    double testX = 0;
                                    double testY = 0;
                                    double testVP = 0;
                                    double testDistance = 0;
                                    sis.SplitPos(ref testX, ref testY, ref testVP, closestPos);
                                    testDistance = getDistanceBetween2Points(xIn, yIn, testX, testY);
                                    // Strict less-than keeps the first of equally close points.
                                    if (testDistance < smallestDistance)
                                    {
                                        smallestDistance = testDistance;
                                        closestX = testX;
                                        closestY = testY;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // usually only happens when an object that doesn't have a geometry is found - skip it and continue
                        }
                    }
                    sis.EmptyList("foundItems");
                    // Only the closest point across all items at this radius is kept; larger radii
                    // aren't tried once one succeeds.
                    if (smallestDistance < largeNumber)
                    {
                        xOut = closestX;
                        yOut = closestY;
                        distanceSnapped = smallestDistance;
                        snapped = true;
                        break;
                    }
                }
            }
            return snapped;
        }
    }
}
