/*
 * Tests printing from the Single Measurement dialog. Each test starts the plug-in through Host
 * with the Schools map and a profile, and makes route overlays by calculating routes to Hill
 * School. Print then opens the plot dialog, and its Ui timer hands the FormPlot to an action that
 * sets the controls and presses the buttons. The texts of any message boxes are returned and
 * compared. The PDF and SWD files written are read back with PdfPig and SisText. The last test
 * builds a FormPlot itself and calls its private helpers by reflection; all of them read _app,
 * which only Measure sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cadcorp.SIS.GisLink.Library;
using UglyToad.PdfPig;
using Xunit;

namespace RoutesToSchool.Tests
{
    public class PlotTests
    {
        /// <summary>
        /// Both are the Schools corner, so E + 400, N + 250 in the expectations is the route's
        /// centre in map coordinates.
        /// </summary>
        private const double E = Schools.E, N = Schools.N;
        private const string Template = "RoutesToSchool.A4 Portrait";
        /// <summary>
        /// Set by Measure when the plug-in starts; xUnit runs each test on a new instance, so no
        /// map or profile carries over between tests.
        /// </summary>
        private SisApplication _app;

        /// <summary>Single Measurement with a route overlay made, with Create Map, for each entrance of Hill School.</summary>
        private FormSingle Measure(Dictionary<string, string> profile, params string[] entrances)
        {
            _app = Host.Start(Host.Map(Schools.Map), profile);
            var loader = new loader(_app);
            var form = new FormSingle(loader);
            form.Show();
            // The pupil stands at (100,20) from the corner, 20 m north of High Street, and the
            // route is expected to start from (100,0) on that road.
            loader.SelectedPoint = new ClassAddressPoint { Easting = E + 100, Northing = N + 20, AddressLines = { "1 High Street", "Town" } };
            Host.Field<TextBox>(form, "textBoxPupilForename").Text = "Fred";
            foreach (string entrance in entrances)
            {
                Host.Choose(Host.Field<ComboBox>(form, "comboBoxSchool"), "Hill School");
                Host.Choose(Host.Field<ComboBox>(form, "comboBoxLocation"), entrance);
                // A Ui for each calculation answers any message box so the test cannot hang; the
                // assertion then requires that none was raised.
                using (var ui = new Ui())
                {
                    Host.Call(form, "buttonCalculateRoute_Click", null, EventArgs.Empty);
                    Assert.Empty(ui.Messages);
                }
            }
            return form;
        }

        /// <summary>"Print" on the Single Measurement dialog, with the plot dialog worked by the action.</summary>
        private static List<string> Print(FormSingle form, Action<FormPlot> action)
        {
            // The messages are read before Dispose runs, so an exception thrown inside the action
            // is still rethrown here and fails the test instead of being lost.
            using (var ui = new Ui().On(action))
            {
                Host.Call(form, "buttonPrint_Click", null, EventArgs.Empty);
                return ui.Messages;
            }
        }

        /// <summary>
        /// Host.Temp makes a new, uniquely named folder and only returns a file path inside it, so
        /// this gives a fresh, empty, existing folder; no file named x is written.
        /// </summary>
        private static string Folder() => Path.GetDirectoryName(Host.Temp("x"));

        [Fact]
        public void EachTickedRouteOverlayIsPlottedAloneThroughTheTemplateToPdfAndSwd()
        {
            string pdf = Folder(), swd = Folder();
            var profile = Schools.Profile();
            profile["RoutesToSchool::PDF::Folder$"] = pdf;
            profile["RoutesToSchool::PDF::Save$"] = "Yes";
            profile["RoutesToSchool::SWD::Folder$"] = swd;
            profile["RoutesToSchool::SWD::Save$"] = "Yes";
            // Back Gate is measured first and Main Gate last, so two overlays exist; the dialog is
            // expected to list both but tick only Main Gate.
            var form = Measure(profile, "Back Gate", "Main Gate");
            const string main = "Fred to Hill School (Main Gate)", back = "Fred to Hill School (Back Gate)";
            List<string> listed = null, ticked = null;
            var messages = Print(form, f =>
            {
                var list = Host.Field<CheckedListBox>(f, "checkedListBoxRouteOverlays");
                listed = list.Items.Cast<object>().Select(o => o.ToString()).ToList();
                ticked = list.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
                Assert.Equal(Template, Host.Field<ComboBox>(f, "comboBoxPrintTemplate").Text);
                // Ticking Check All means both overlays are plotted, which is why the Back Gate
                // PDF and SWD are also checked below.
                Host.Field<CheckBox>(f, "checkBoxCheckAll").Checked = true;
                Host.Click(f, "buttonOK");
            });
            Assert.Empty(messages);
            Assert.Equal(new[] { back, main }, listed);
            Assert.Equal(new[] { main }, ticked);

            // The route runs (100,0) to (700,500): 600 m across a 0.18 m frame, plus a 1 cm margin each side.
            using (var doc = PdfDocument.Open(Path.Combine(pdf, main + ".pdf")))
            {
                var page = doc.GetPage(1);
                // 595 by 842 points is the A4 portrait page size, matching the template chosen.
                Assert.Equal(new[] { 595, 842 }, new[] { (int)Math.Round(page.Width), (int)Math.Round(page.Height) });
                Assert.Equal(main, doc.Information.Title);
                string text = string.Join(" ", page.GetWords().Select(w => w.Text));
                // The centre is the midpoint of (100,0) and (700,500), which is (400,250) from the
                // corner. One fill-in shows the scale to one decimal place, 1:3703.7, and the
                // status line rounds it to 1:3704.
                foreach (string expected in new[] { main, "1 High Street Town", "Hill School", "Main Gate", "1100", "Scale 1:3703.7", $"Centre {E + 400}, {N + 250} Scale 1:3704 Overlays: Roads, {main}" })
                    Assert.True(text.Contains(expected), text);
            }
            // Each SWD must hold exactly one drawing whose Photo item carries the same centre as
            // the PDF and lists the overlays shown, Roads first.
            var drawing = SisText.Read(Path.Combine(swd, main + ".swd")).Single();
            var photo = drawing.Items.Single(i => i.Class == "Photo");
            Assert.Equal(new object[] { E + 400, N + 250, "Roads, " + main }, new[] { photo.Props["_photoX#"], photo.Props["_photoY#"], photo.Props["_photoOverlays$"] });
            Assert.True(File.Exists(Path.Combine(pdf, back + ".pdf")) && File.Exists(Path.Combine(swd, back + ".swd")));

            // The map is current again, as it was.
            Assert.Equal(new[] { 2, 2, 2 }, Enumerable.Range(0, 3).Select(i => new MapManager(_app).GetInt(5, i, "_status&")));
            // No BPguid$ key may be left on the map window, and only one window may remain after
            // plotting.
            Assert.False(_app.Map.Window.ContainsKey("BPguid$"));
            Assert.Single(_app.Windows);
        }

        [Fact]
        public void NothingTickedNoTitleNoOutputNoTemplateOrAMissingFolderIsRefusedAndTheChoicesAreRemembered()
        {
            var profile = Schools.Profile();
            // A template name that no loaded NOL holds makes the last OK refuse for the template.
            profile["RoutesToSchool::PrintTemplate$"] = "A template no NOL holds";
            var form = Measure(profile, "Main Gate");
            // Four OK clicks give five messages. Each of the first three fixes one refusal and
            // meets the next. The last click, with PDF ticked but its folder missing, is refused
            // for the template and then for the folder.
            var messages = Print(form, f =>
            {
                Host.Field<CheckedListBox>(f, "checkedListBoxRouteOverlays").SetItemChecked(0, false);
                Host.Click(f, "buttonOK");
                Host.Field<CheckedListBox>(f, "checkedListBoxRouteOverlays").SetItemChecked(0, true);
                Host.Field<RadioButton>(f, "radioButtonTitle").Checked = true;
                Host.Click(f, "buttonOK");
                Host.Field<TextBox>(f, "textBoxTitle").Text = "Route to school";
                Host.Click(f, "buttonOK");
                Host.Field<CheckBox>(f, "checkBoxPDF").Checked = true;
                Host.Field<TextBox>(f, "textBoxFolderPDF").Text = Path.Combine(Folder(), "missing");
                Host.Click(f, "buttonOK");
                // Close leaves without plotting; the profile checks below show that the title mode
                // and the PDF choice were stored anyway.
                Host.Click(f, "buttonClose");
            });
            Assert.Equal(new[] { "No route overlays are ticked", "No title has been entered", "No output has been selected", "No print template selected", "Folder for PDFs does not exist" }, messages);
            Assert.Equal("UserInput", _app.Profile.Get("RoutesToSchool::TitleMode$", ""));
            Assert.Equal("Yes", _app.Profile.Get("RoutesToSchool::PDF::Save$", ""));
        }

        [Fact]
        public void TheFolderButtonsOpenTheBrowserAtTheParentOfTheFolderSet()
        {
            // The plots folder sits inside folder, so folder is the parent the browser is expected
            // to open at and to put in the text box when OK is pressed.
            string folder = Folder(), plots = Directory.CreateDirectory(Path.Combine(folder, "plots")).FullName;
            var form = Measure(Schools.Profile(), "Main Gate");
            var messages = Print(form, f =>
            {
                foreach (var (output, button) in new[] { ("PDF", "buttonBrowsePDFFolder"), ("SWD", "buttonBrowseSwdFolder") })
                {
                    Host.Field<CheckBox>(f, "checkBox" + output).Checked = true;
                    Host.Field<TextBox>(f, "textBoxFolder" + output).Text = plots;
                    // The outer Ui only acts on FormPlot, so a nested one with a folder-dialog
                    // action presses OK in the browser that the button opens; it is disposed as
                    // soon as the click returns.
                    using (new Ui().OnFolderDialog()) Host.Click(f, button);
                    Assert.Equal(folder, Host.Field<TextBox>(f, "textBoxFolder" + output).Text);
                }
                Host.Click(f, "buttonClose");
            });
            Assert.Empty(messages);
            Assert.Equal(folder, _app.Profile.Get("RoutesToSchool::SWD::Folder$", ""));
        }

        [Fact]
        public void ThePhotoScaleCentrePaperSizeAndFillInsFollowTheirRules()
        {
            // Measure with no entrances only starts the plug-in and opens the dialog, which sets
            // _app for the FormPlot built here.
            Measure(Schools.Profile());
            var config = new XmlDocument();
            // FormPlot is given the parsed routesToSchoolConfig.xml that sits beside the plug-in's
            // assembly.
            config.Load(Path.Combine(Path.GetDirectoryName(typeof(loader).Assembly.Location), "routesToSchoolConfig.xml"));
            var plot = new FormPlot(new loader(_app), config);
            plot.Show();
            // The width governs a route wider than the frame's shape, the height a taller one.
            Assert.Equal(10000d, Host.Call(plot, "getRequiredPhotoScale", 2000d, 1000d, 0.2, 0.2));
            // Both frame sides are 0.2. For 2000 by 1000, 2000/0.2 = 10000 beats 1000/0.2 = 5000.
            // For 500 by 1000, 1000/0.2 = 5000 beats 500/0.2 = 2500.
            Assert.Equal(5000d, Host.Call(plot, "getRequiredPhotoScale", 500d, 1000d, 0.2, 0.2));
            // The resolution follows @. An A3 landscape template with false is expected to give
            // A3*, and Letter with true to give A4.
            Assert.Equal("A3*@150", Host.Call(plot, "pdfSizeAndResolution", "Town A3 Landscape", false, "150"));
            Assert.Equal("A4@300", Host.Call(plot, "pdfSizeAndResolution", "Letter", true, "300"));

            // This is the plot form's own MapManager; the steps run in order: compose, new
            // drawing, place the template, open its photo item, then centre and scale the photo.
            var sis = Host.Field<MapManager>(plot, "_sis");
            sis.Compose();
            sis.SwdNew();
            sis.PlacePrintTemplate(Template, 0d, 1d);
            Host.Global("OpenPhotoItem", sis);
            // The world centre is first set to (1000,2000), so the check below shows that
            // SetRealPhotoCentre moved it to the real coordinates given.
            sis.SetPhotoWorldCentre(1000, 2000, 0);
            sis.SetFlt(0, 0, "_photoscale#", 5000);
            Host.Global("SetRealPhotoCentre", sis, 450400d, 207250d);
            Assert.Equal("450400,207250,0", Host.Global("GetPhotoWorldCentre", sis));

            // The template's "Scale 1:^(1._photoscale#)" is filled in; a fill-in left open is not.
            sis.MoveTo(0, 0, 0);
            // A line stored at the origin, with its class then set to Text, gives a second text
            // item whose fill-in has no closing bracket.
            sis.StoreAsLine();
            sis.SetStr(0, 0, "_text$", "Broken ^(1._photoscale#");
            var items = _app.Map.Overlays[0].Items;
            items.Last().Class = "Text";
            Host.Call(plot, "checkForSecondaryAnnotation", sis);
            // Items with a Prompt$ property are left out, which leaves the template's filled-in
            // scale text and the broken text, still unchanged.
            Assert.Equal(new[] { "Scale 1:5000", "Broken ^(1._photoscale#" }, items.Where(i => i.Class == "Text" && !i.Props.ContainsKey("Prompt$")).Select(i => i.Props["_text$"]));
        }
    }
}
