/*
 * Drives the Batch Measurement form end to end. Each test opens a session with the school map, a
 * two-address gazetteer and profile settings, writes a pupils workbook and maps its columns in the
 * address-file dialog. It then runs the calculation into an output workbook and checks that
 * workbook's rows, the map's overlays and the settings left in the profile. The last two tests
 * call the form's file-name, postcode, sheet-name and column-letter helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;
using ClosedXML.Excel;
using Xunit;

namespace RoutesToSchool.Tests
{
    public class BatchTests
    {
        private const double E = Schools.E, N = Schools.N;
        private SisApplication _app;

        /// <summary>Batch Measurement as the host opens it, with the school database and a gazetteer.</summary>
        private FormBatch Open(string method, string createMap, params object[][] moreAddresses)
        {
            // Both base addresses are on High Street, AB1 2CD: house 1 at E + 100 and house 2 at E
            // + 300. Extra rows are appended after them, so a tie between equal matches goes to
            // house 1.
            string table = Gazetteer.Table(new[] { new object[] { E + 100, N + 20, 1, "High Street", "AB1 2CD" }, new object[] { E + 300, N + 20, 2, "High Street", "AB1 2CD" } }.Concat(moreAddresses).ToArray());
            var profile = Schools.Profile(method);
            // "Yes" leaves a routes overlay on the map and "No" leaves only Roads, as the first
            // two tests check.
            profile["RoutesToSchool::PlotAddresses$"] = createMap;
            foreach (var kv in Gazetteer.Profile(table)) profile[kv.Key] = kv.Value;
            _app = Host.Start(Host.Map(Schools.Map), profile);
            var form = new FormBatch(new loader(_app));
            form.Show();
            return form;
        }

        /// <summary>
        /// Array row r, column c goes to 1-based cell (r + 1, c + 1). Null entries are skipped, so
        /// short rows simply end early.
        /// </summary>
        private static string Workbook(params object[][] rows)
        {
            string path = Host.Temp("pupils.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Pupils");
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null) sheet.Cell(r + 1, c + 1).Value = rows[r][c];
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>"Select Address File": the workbook, then its column mapping.</summary>
        private static List<string> SelectAddressFile(FormBatch form, string path, Action<FormAddressFileStructure> mapping)
        {
            using (var ui = new Ui().OnFileDialog(path).On(mapping))
            {
                Host.Call(form, "buttonFindAddress_Click", null, EventArgs.Empty);
                return ui.Messages;
            }
        }

        /// <summary>
        /// Asserts the exact messages shown (none unless given). Each used row of the first sheet
        /// is read back as 12 strings, the width of the exported heading row, and the sheet must
        /// bear the school's name.
        /// </summary>
        private static List<string[]> Calculate(FormBatch form, string school, string entrance, params string[] messages)
        {
            Host.Choose(Host.Field<ComboBox>(form, "comboBoxSchool"), school);
            Host.Choose(Host.Field<ComboBox>(form, "comboBoxLocation"), entrance);
            string output = Host.Temp("distances.xlsx");
            using (var ui = new Ui().OnFileDialog(output))
            {
                Host.Click(form, "buttonCalculateRoute");
                Assert.Equal(messages, ui.Messages);
            }
            using (var book = new XLWorkbook(output))
            {
                var sheet = book.Worksheet(1);
                Assert.Equal(school, sheet.Name);
                return sheet.RowsUsed().Select(r => Enumerable.Range(1, 12).Select(c => r.Cell(c).GetString()).ToArray()).ToList();
            }
        }

        /// <summary>
        /// Fred has only free text ending in a postcode, Jo has coordinates but no postcode, Al's
        /// postcode is not in the gazetteer, and Sam's address has no house number.
        /// </summary>
        private static readonly object[][] Pupils =
        {
            new object[] { "Name", "Address", "Postcode", "Easting", "Northing" },
            new object[] { "Fred", "1 High Street, Town AB1 2CD" },
            new object[] { "Jo", "Somewhere", null, E + 300, N + 20 },
            new object[] { "Al", "99 Nowhere Road", "ZZ9 9ZZ" },
            new object[] { "Sam", "High Street AB1 2CD" },
        };

        private static void MapColumns(FormAddressFileStructure f)
        {
            Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelAddress"), "B - Address");
            Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelPostcode"), "C - Postcode");
            Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelEasting"), "D - Easting");
            Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelNorthing"), "E - Northing");
            Host.Choose(Host.Field<ComboBox>(f, "comboBoxGazetteerAddress"), "address");
            Host.Click(f, "buttonOk");
        }

        [Fact]
        public void TheNearestEntranceByRoadIsExportedForEveryAddressAndMapped()
        {
            var form = Open("Route", "Yes");
            Assert.Empty(SelectAddressFile(form, Workbook(Pupils), MapColumns));
            Assert.Equal("pupils.xlsx", Host.Field<TextBox>(form, "textBoxAddressFile").Text);
            var rows = Calculate(form, "Hill School", "- nearest entrance");
            Assert.True(System.IO.Directory.Exists(_app.Profile.Get("RoutesToSchool::Spreadsheet::Folder$", "")));

            Assert.Equal(new[] { "Address", "Address X", "Address Y", "School Name", "School Entrance", "School Entrance X", "School Entrance Y",
                "Distance in M", "Distance in KM", "Distance in Yards", "Distance in Miles", "(Address Matched)" }, rows[0]);
            // For 1000 m: 1000 / 0.9144 = 1093.6, which rounds to 1094 yards, and 1000 / 1609.344
            // = 0.621, which gives 0.62 miles. The coordinates and the last column come from
            // gazetteer house 1.
            Assert.Equal(new[] { "1 High Street, Town AB1 2CD", "450100", "207020", "Hill School", "Back Gate", "451020", "207100", "1000", "1", "1094", "0.62", "1 High Street" }, rows[1]);
            // Given coordinates are used as they stand, so the match column stays empty. For 800
            // m: 874.9 rounds to 875 yards, and 0.497 gives 0.5 miles.
            Assert.Equal(new[] { "Somewhere", "450300", "207020", "Hill School", "Back Gate", "451020", "207100", "800", "0.8", "875", "0.5", "" }, rows[2]);
            // An unmatched row is still written, with zero coordinates, no entrance and a dash in
            // every distance column.
            Assert.Equal(new[] { "99 Nowhere Road", "0", "0", "Hill School", "", "0", "0", "-", "-", "-", "-", "(no match)" }, rows[3]);
            // Equal word counts: the first gazetteer address wins.
            Assert.Equal("1 High Street", rows[4][11]);

            var overlay = _app.Map.Overlays.Single(o => o.Name == "Routes to Hill School");
            // Only placed rows get a line, so the three items are Fred, Jo and Sam in sheet order,
            // and Al is skipped.
            Assert.Equal(new[] { "1000", "800", "1000" }, overlay.Items.Select(i => i.Props["DistanceM$"]));
            Assert.All(overlay.Items, i => Assert.Equal("Line", i.Class));
            Assert.Equal("Somewhere", overlay.Items[1].Props["StartAddress$"]);
            Assert.StartsWith("StartAddress$ StartAddressX# StartAddressY# SchoolName$", (string)overlay.Props["_schema$"]);

            // A second run in the same session writes its own results, not the first run's.
            rows = Calculate(form, "Hill School", "Main Gate");
            // By road, Main Gate is 1100 m from Fred, against 1000 m to Back Gate.
            Assert.Equal(new[] { "Main Gate", "1100" }, new[] { rows[1][4], rows[1][7] });
        }

        [Fact]
        public void AChosenEntranceAsTheCrowFliesWithoutAMapRemovesTheWorkingOverlay()
        {
            var form = Open("Straight", "No");
            SelectAddressFile(form, Workbook(Pupils), MapColumns);
            var rows = Calculate(form, "Hill School", "Main Gate");
            // For a straight 781 m: 0.78 km, 781 / 0.9144 = 854.1, which gives 854 yards, and
            // 0.485, which gives 0.49 miles. Only the entrance column and the four distance
            // columns are compared.
            Assert.Equal(new[] { "Main Gate", "781", "0.78", "854", "0.49" }, rows[1].Skip(4).Take(1).Concat(rows[1].Skip(7).Take(4)));
            // The routes overlay built during the run is gone, leaving only the map's own Roads.
            Assert.Equal(new[] { "Roads" }, _app.Map.Overlays.Select(o => o.Name));
            Assert.Equal("Straight", _app.Profile.Get("RoutesToSchool::MeasurementMethod$", ""));
        }

        [Fact]
        public void AnErrorWhileMatchingTheRowsIsShownAndTheRowsBeforeItAreKept()
        {
            // A gazetteer address of the postcode without coordinates cannot be read as a number.
            var form = Open("Straight", "No", new object[] { "NULL", "NULL", 3, "Church Road", "AB1 3EF" });
            SelectAddressFile(form, Workbook(Pupils[0], Pupils[1], new object[] { "Ann", "3 Church Road", "AB1 3EF" }), MapColumns);
            // The conversion error is the only message shown. The output keeps the heading and
            // Fred's row, and Ann's row is not written.
            var rows = Calculate(form, "Hill School", "Main Gate", "Object cannot be cast from DBNull to other types.");
            Assert.Equal(new[] { "Address", "1 High Street, Town AB1 2CD" }, rows.Select(r => r[0]));
        }

        [Fact]
        public void TheColumnMappingGuessesHeadingsAndRefusesHalfCoordinatesOrNoWayToPlaceAnAddress()
        {
            var form = Open("Route", "No");
            bool? headings = null;
            // The first row holds a number, so it is not taken as headings, and each combo item
            // shows a column letter with that row's value.
            var messages = SelectAddressFile(form, Workbook(new object[] { 1, "1 High Street", 450100, 207020 }), f =>
            {
                headings = Host.Field<CheckBox>(f, "checkBoxHeaderRow").Checked;
                Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelAddress"), "B - 1 High Street");
                Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelEasting"), "C - 450100");
                Host.Click(f, "buttonOk");
                // Easting without Northing gives the first refusal. With both set to none and no
                // gazetteer address column, the second one follows, and Close leaves without a
                // file.
                Host.Choose(Host.Field<ComboBox>(f, "comboBoxExcelEasting"), "- none");
                Host.Click(f, "buttonOk");
                Host.Click(f, "buttonClose");
            });
            Assert.False(headings);
            Assert.Equal(new[] { "Easting and Northing must both be selected or both be none",
                "If Easting and Northing are none then the Gazetteer Address column must be selected" }, messages);
            Assert.Equal("B - 1 High Street", _app.Profile.Get("RoutesToSchool::Excel::Address$", ""));
            Assert.Equal("No address file selected", Host.Field<TextBox>(form, "textBoxAddressFile").Text);
        }

        [Fact]
        public void FileNamesAndFoldersAreTakenAtEitherSeparatorAndOnlyWithAnExtension()
        {
            // Paths split at either '/' or '\' on any platform, and a last part without a dot
            // counts as no file, so both helpers return "".
            Assert.Equal(new[] { "b.xlsx", "b.dll", "" }, new[] { "/tmp/a/b.xlsx", @"C:\a\b.dll", "/tmp/a/b" }.Select(p => (string)Host.Global("getFileNameFromFullPath", p)));
            Assert.Equal(new[] { "/tmp/a", @"C:\a", "" }, new[] { "/tmp/a/b.xlsx", @"C:\a\b.dll", "/tmp/a/b" }.Select(p => (string)Host.Global("GetFolderFromFileName", p)));
        }

        [Fact]
        public void PostcodesWorksheetNamesAndColumnLettersFollowTheirRules()
        {
            var form = Open("Route", "No");
            // A postcode is taken only from the very end of the text. A trailing full stop, or no
            // postcode at all, gives null.
            Assert.Equal("AB1 2CD", Host.Call(form, "getPostcodeFromEndOfAddress", "1 High St, Town AB1 2CD"));
            Assert.Null(Host.Call(form, "getPostcodeFromEndOfAddress", "1 High St, Town AB1 2CD."));
            Assert.Null(Host.Call(form, "getPostcodeFromEndOfAddress", "Town"));

            // Brackets and '*' are stripped, an empty result falls back to Sheet1, and longer
            // names are cut to 31 characters.
            Assert.Equal("St Mary's Junior", Host.Call(form, "validateWorksheetName", "St Mary's [Junior]"));
            Assert.Equal("Sheet1", Host.Call(form, "validateWorksheetName", "[*]"));
            Assert.Equal(new string('a', 31), Host.Call(form, "validateWorksheetName", new string('a', 40)));

            var file = new ClassAddressFile();
            // Valid column numbers run from 1 = A to 702 = ZZ (26 + 26 × 26), and 0 and 703 give
            // "".
            Assert.Equal(new[] { "A", "Z", "AA", "AZ", "ZZ", "", "" }, new[] { 1, 26, 27, 52, 702, 0, 703 }.Select(file.ExcelColRef));
            // Case is ignored, and anything with a digit or with three letters gives -1.
            Assert.Equal(new[] { 1, 27, 702, -1, -1 }, new[] { "A", "AA", "zz", "A1", "ABC" }.Select(file.ExcelColNo));
        }
    }
}
