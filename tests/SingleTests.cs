/*
 * Drives the Single Measurement dialog as a user would. Open starts the plug-in on the Schools
 * map, places the pupil's address and fills in the pupil's details. Choose picks a school and an
 * entrance, and Calculate presses the calculate button under a Ui that answers any message boxes
 * and collects their texts. Expected distances are traced from the Schools road layout and
 * entrance positions, and several private helpers are called directly by reflection. Open sets
 * _app, which Overlay and many assertions read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;
using Xunit;

namespace RoutesToSchool.Tests
{
    public class SingleTests
    {
        /// <summary>
        /// Set by Open; xUnit makes a new instance for each test, so every test works on its own
        /// map and profile.
        /// </summary>
        private SisApplication _app;

        /// <summary>Single Measurement as the host opens it, with the pupil's address chosen at (x, y).</summary>
        private FormSingle Open(Dictionary<string, string> profile, double x = 100, double y = 20)
        {
            _app = Host.Start(Host.Map(Schools.Map), profile);
            var loader = new loader(_app);
            var form = new FormSingle(loader);
            form.Show();
            // Offsets are from the Schools corner; the default (100,20) is 20 m north of High
            // Street and 600 m west and 500 m south of Main Gate at (700,520).
            loader.SelectedPoint = new ClassAddressPoint { Easting = Schools.E + x, Northing = Schools.N + y, AddressLines = { "1 High Street" } };
            Host.Field<TextBox>(form, "textBoxPupilForename").Text = "Fred";
            Host.Field<TextBox>(form, "textBoxPupilSurname").Text = "Bloggs";
            Host.Field<TextBox>(form, "textBoxPupilReference").Text = "P1";
            return form;
        }

        /// <summary>
        /// Leaves the entrance combo alone when no entrance is given, as the nearest-tag choices
        /// need, since they hide that combo.
        /// </summary>
        private static void Choose(FormSingle form, string school, string entrance = null)
        {
            Host.Choose(Host.Field<ComboBox>(form, "comboBoxSchool"), school);
            if (entrance == null) return;
            Host.Choose(Host.Field<ComboBox>(form, "comboBoxLocation"), entrance);
        }

        /// <summary>
        /// Message boxes are answered with OK and their texts returned; an empty list means the
        /// calculation raised no warning.
        /// </summary>
        private static List<string> Calculate(FormSingle form)
        {
            using (var ui = new Ui())
            {
                Host.Call(form, "buttonCalculateRoute_Click", null, EventArgs.Empty);
                return ui.Messages;
            }
        }

        private static string Text(FormSingle form, string box) => Host.Field<TextBox>(form, box).Text;

        /// <summary>
        /// Null when no overlay has the name, so tests can check that none was made; two overlays
        /// with the same name would throw.
        /// </summary>
        private SisSection Overlay(string name) => _app.Map.Overlays.SingleOrDefault(o => o.Name == name);

        [Fact]
        public void TheSchoolDatabaseFillsTheSchoolsTagsAndEntrances()
        {
            var form = Open(Schools.Profile());
            var schools = Host.Field<ComboBox>(form, "comboBoxSchool");
            // Schools come in alphabetical order after the prompt, not in insertion order, then
            // one nearest entry per tag. Special has no SchoolTags row and is absent.
            Assert.Equal(new[] { "Select School", "Far School", "Hill School", "Park School", "- nearest Primary", "- nearest Secondary" },
                schools.Items.Cast<object>().Select(o => o.ToString()));
            Choose(form, "Hill School");
            Assert.Equal(new[] { "Select Entrance", "Back Gate", "Main Gate", "- nearest entrance" },
                Host.Field<ComboBox>(form, "comboBoxLocation").Items.Cast<object>().Select(o => o.ToString()));
            // Park School has a single entrance, Front, which is expected to be selected as soon
            // as the school is chosen.
            Choose(form, "Park School");
            Assert.Equal("Front", Host.Field<ComboBox>(form, "comboBoxLocation").SelectedItem.ToString());
        }

        [Fact]
        public void AFileThatIsNotASchoolDatabaseGivesTheConnectionWarning()
        {
            string notADatabase = Host.Temp("notes.accdb");
            File.WriteAllText(notADatabase, "not a database");
            // The Ui is made before Open so that the warning raised while the plug-in starts is
            // answered and recorded.
            using (var ui = new Ui())
            {
                var form = Open(new Dictionary<string, string> { { "RoutesToSchool::SchoolDatabase$", notADatabase } });
                Assert.Equal(new[] { "Unable to connect to database:\n" + notADatabase }, ui.Messages);
                Assert.Empty(Host.Field<ComboBox>(form, "comboBoxSchool").Items);
            }
        }

        [Fact]
        public void AChosenEntranceByRoadWithCreateMapStoresTheRouteInAnOverlayNamedAfterThePupil()
        {
            var form = Open(Schools.Profile());
            Choose(form, "Hill School", "Main Gate");
            Assert.Empty(Calculate(form));

            // From (100,0) the route runs 400 m along High Street, 500 m up Church Road and 200 m
            // along Mill Lane to (700,500): 1100 m, 1100/1609.344 = 0.68 miles and 1100/0.9144 =
            // 1203 yards.
            Assert.Equal(new[] { "1100", "1.10", "0.68", "1203" }, new[] { "textBoxMetres", "textBoxKm", "textBoxMiles", "textBoxYards" }.Select(b => Text(form, b)));
            Assert.Equal("Hill School", Text(form, "textBoxSchool"));
            var overlay = Overlay("Fred Bloggs (P1) to Hill School (Main Gate)");
            Assert.Equal("red", overlay.Props["_pen$"]);
            var route = overlay.Items.Single();
            Assert.Equal("Line", route.Class);
            Assert.Equal(new[] { Schools.E + 100, Schools.N }, route.Points.First());
            Assert.Equal(new[] { Schools.E + 700, Schools.N + 500 }, route.Points.Last());
            Assert.Equal("Fred Bloggs", route.Props["PupilName$"]);
            Assert.Equal("P1", route.Props["PupilRef$"]);
            Assert.Equal("1100", route.Props["DistanceM$"]);
            Assert.Equal("Main Gate", route.Props["SchoolEntrance$"]);
            // The view is the route's box, (100,0) to (700,500), widened by 25 m on each side:
            // 450075 is E + 100 − 25.
            Assert.Equal("450075,206975,0,450725,207525,0", _app.Map.Window["_viewExtent$"]);
        }

        [Fact]
        public void AChosenEntranceAsTheCrowFliesWithoutAMapMeasuresTheStraightLine()
        {
            // As the crow flies, sqrt(600² + 500²) = 781 m from (100,20) to Main Gate at
            // (700,520); with Create Map off the overlay count must not change.
            var form = Open(Schools.Profile("Straight", "No"));
            int overlays = _app.Map.Overlays.Count;
            Choose(form, "Hill School", "Main Gate");
            Assert.Empty(Calculate(form));
            Assert.Equal("781", Text(form, "textBoxMetres"));
            Assert.Equal(overlays, _app.Map.Overlays.Count);
        }

        [Fact]
        public void TheNearestEntranceByRoadIsFoundAndListAllShowsEveryCandidate()
        {
            var form = Open(Schools.Profile("Route", "No"));
            Choose(form, "Hill School", "- nearest entrance");
            Assert.Empty(Calculate(form));
            // By road, Back Gate at (1020,100) is 900 m along High Street plus 100 m up Mill Lane,
            // 1000 m, which beats Main Gate's 1100 m.
            Assert.Equal("Back Gate", Text(form, "textBoxEntrance"));
            Assert.Equal("1000", Text(form, "textBoxMetres"));
            Assert.Equal(new[] { "Roads" }, _app.Map.Overlays.Select(o => o.Name));

            Assert.True(Host.Field<Button>(form, "buttonAll").Visible);
            List<string> rows = null, title = null;
            // The Ui hands the all-distances dialog to this action, which copies its rows and
            // title and then closes it, so that buttonAll_Click can return.
            using (new Ui().On<FormShowAllDistances>(f =>
            {
                rows = Host.Field<DataGridView>(f, "dataGridViewDistances").Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
                title = new List<string> { f.Text };
                f.Close();
            }))
            {
                Host.Call(form, "buttonAll_Click", null, EventArgs.Empty);
            }
            Assert.Equal(new[] { "Hill School Back Gate 1000 1.00 0.62 1094", "Hill School Main Gate 1100 1.10 0.68 1203" }, rows);
            Assert.Equal("All distances for Fred Bloggs (P1)", title.Single());
        }

        [Fact]
        public void TheNearestSchoolWithATagAsTheCrowFliesWithCreateMap()
        {
            // Secondary is carried by Hill and Far. As the crow flies, Far's Gate at (100,2000) is
            // 1980 m away, Back Gate about 924 m and Main Gate 781 m, so Main Gate wins.
            var form = Open(Schools.Profile("Straight", "Yes"));
            Choose(form, "- nearest Secondary");
            Assert.False(Host.Field<ComboBox>(form, "comboBoxLocation").Visible);
            Assert.Empty(Calculate(form));
            Assert.Equal("Hill School", Text(form, "textBoxSchool"));
            Assert.Equal("Main Gate", Text(form, "textBoxEntrance"));
            Assert.Equal("781", Text(form, "textBoxMetres"));
            // The overlay is named after the tag chosen, not after the school found.
            var line = Overlay("Fred Bloggs (P1) to nearest Secondary").Items.Single();
            Assert.Equal("781", line.Props["DistanceM$"]);
        }

        [Fact]
        public void AnAddressFarFromTheRoadsOrOnUnconnectedRoadsGivesNoRoute()
        {
            // (100,400) is 400 m from both High Street and Church Road, beyond the snap search
            // traced in the snapping test, so no route can start.
            var form = Open(Schools.Profile("Route", "Yes"), 100, 400);
            Choose(form, "Hill School", "Main Gate");
            Assert.Equal(new[] { "Pupil address is too far from road network" }, Calculate(form));

            // (3050,3010) is 10 m from the lone road at y 3000, which has no link to Hill School's
            // roads.
            form = Open(Schools.Profile("Route", "Yes"), 3050, 3010);
            Choose(form, "Hill School", "Main Gate");
            Assert.Equal(new[] { "No route found" }, Calculate(form));
            // Neither failure leaves an overlay or a distance behind.
            Assert.Equal(new[] { "Roads" }, _app.Map.Overlays.Select(o => o.Name));
            Assert.Equal("", Text(form, "textBoxMetres"));
        }

        [Fact]
        public void ARouteGoesRoundTheNoGoAreaAndOneNoNolHoldsIsOfferedToBeUnset()
        {
            string nol = Host.Temp("areas.nol");
            // The polygon spans x 480 to 520 and y 200 to 300 from the corner, which cuts across
            // Church Road at x 500.
            File.WriteAllText(nol, "[ALocus] Church Road closed\nPolygon 450480 207200 450520 207200 450520 207300 450480 207300\n");
            var profile = Schools.Profile("Route", "No");
            profile["RoutingTools::NoGoLocusName$"] = "Church Road closed";
            FormSingle form;
            // With no NOL holding the locus, the question raised at start is answered No, and the
            // dialog is then expected not to show.
            using (var ui = new Ui("No"))
            {
                form = Open(profile);
                Assert.Equal(new[] { "No go area Church Road closed cannot be found\nDo you want to unset the No go area and continue" }, ui.Messages);
                Assert.False(form.Visible);
            }
            // Once a NOL holding the locus is loaded, a new dialog must raise nothing and must
            // show the no-go label.
            _app.Nols.Add(new Nol(nol));
            using (var ui = new Ui("No"))
            {
                form = new FormSingle(new loader(_app));
                form.Show();
                Assert.Empty(ui.Messages);
            }
            Assert.Equal("No go area: Church Road closed", Host.Field<Label>(form, "labelNoGoArea").Text);
            Assert.True(Host.Field<Label>(form, "labelNoGoArea").Visible);
            // The address is set on the loader that this new dialog was given, not on the one made
            // by Open.
            Host.Field<loader>(form, "_loader").SelectedPoint = new ClassAddressPoint { Easting = Schools.E + 100, Northing = Schools.N + 20 };
            Choose(form, "Hill School", "Main Gate");
            Assert.Empty(Calculate(form));
            // With Church Road cut, the route runs 900 m to (1000,0), 500 m up Mill Lane and 300 m
            // west to (700,500): 1700 m.
            Assert.Equal("1700", Text(form, "textBoxMetres"));
        }
    
        [Fact]
        public void CopyPutsTheResultOnTheClipboardAndTheChoicesAreRemembered()
        {
            var form = Open(Schools.Profile("Straight", "No"));
            Choose(form, "Hill School", "Main Gate");
            Calculate(form);
            Host.Call(form, "buttonCopyToClipboard_Click", null, EventArgs.Empty);
            // 781.02 m gives 0.78 km, 781.02/0.9144 = 854 yards and 781.02/1609.344 = 0.49 miles;
            // in the copied text, yards come before miles.
            Assert.Equal("Fred Bloggs (P1), Hill School, Main Gate, 781 metres, 0.78 KM, 854 yards, 0.49 miles", Clipboard.GetText());

            // Changing the method and Create Map is expected to write the profile at once, without
            // any calculation.
            Host.Field<RadioButton>(form, "radioButtonRoute").Checked = true;
            Host.Field<CheckBox>(form, "checkBoxCreateMap").Checked = true;
            Assert.Equal("Route", _app.Profile.Get("RoutesToSchool::MeasurementMethod$", ""));
            Assert.Equal("Yes", _app.Profile.Get("RoutesToSchool::CreateMap$", ""));
        }

        [Fact]
        public void SnappingWidensTheSearchByDoublingWhileWithinTheSnapRadius()
        {
            var form = Open(Schools.Profile());
            // Invoke copies the out values back into this array, so elements 2 to 4 hold the
            // snapped x, y and the distance. At 15 m the 10 m pass misses and the 20 m pass finds
            // High Street.
            object[] args = { Schools.E + 100, Schools.N + 15, 0.0, 0.0, 0.0 };
            Assert.True((bool)Host.Call(form, "mapSnapToTopology", args));
            Assert.Equal(new object[] { Schools.E + 100, Schools.N, 15.0 }, args.Skip(2));

            args = new object[] { Schools.E + 100, Schools.N + 300, 0.0, 0.0, 0.0 };
            // At 300 m, High Street is reached only on the 320 m pass.
            Assert.True((bool)Host.Call(form, "mapSnapToTopology", args));
            Assert.Equal(new object[] { Schools.E + 100, Schools.N, 300.0 }, args.Skip(2));

            // 330 away: the passes are 10, 20 ... 320, and 640 is past the snap radius of 500.
            Assert.False((bool)Host.Call(form, "mapSnapToTopology", Schools.E + 100, Schools.N + 330, 0.0, 0.0, 0.0));
        }

        [Fact]
        public void PupilAndOverlayNamesFollowWhatIsFilledIn()
        {
            var form = Open(Schools.Profile());
            Choose(form, "Hill School", "Main Gate");
            // With true, the reference is added in brackets after the name.
            Assert.Equal("Fred Bloggs (P1)", Host.Call(form, "getPupilName", true));
            Assert.Equal("Fred Bloggs", Host.Call(form, "getPupilName", false));
            Assert.Equal("Fred Bloggs (P1) to Hill School (Main Gate)", Host.Call(form, "getOverlayName"));

            // Blank and whitespace-only name parts are dropped. With no reference either, the name
            // is null and the overlay name starts with "Route to".
            Host.Field<TextBox>(form, "textBoxPupilForename").Text = "";
            Host.Field<TextBox>(form, "textBoxPupilSurname").Text = " ";
            Assert.Equal("P1", Host.Call(form, "getPupilName", true));
            Host.Field<TextBox>(form, "textBoxPupilReference").Text = "";
            Assert.Null(Host.Call(form, "getPupilName", true));
            Assert.Equal("Route to Hill School (Main Gate)", Host.Call(form, "getOverlayName"));
            Host.Field<RadioButton>(form, "radioButtonStraightLine").Checked = true;
            Choose(form, "Hill School", "- nearest entrance");
            // As the crow flies to the nearest entrance, the name gives only the school.
            Assert.Equal("As the crow flies to Hill School", Host.Call(form, "getOverlayName"));
        }

        [Fact]
        public void DistancesShowInMetresKmMilesAndYardsAndNoneClearsThem()
        {
            var form = Open(Schools.Profile());
            // 1609.344 m is one mile: 1.61 km, and 1609.344/0.9144 = 1760 yards.
            Host.Call(form, "setDistances", 1609.344);
            Assert.Equal(new[] { "1609", "1.61", "1.00", "1760" }, new[] { "textBoxMetres", "textBoxKm", "textBoxMiles", "textBoxYards" }.Select(b => Text(form, b)));
            Assert.True(Host.Field<Button>(form, "buttonCopyToClipboard").Visible);
            // Zero clears the distance boxes and hides the copy button.
            Host.Call(form, "setDistances", 0.0);
            Assert.Equal("", Text(form, "textBoxMetres"));
            Assert.False(Host.Field<Button>(form, "buttonCopyToClipboard").Visible);
        }
    }
}
