/*
 * Exercises gazetteer lookups against a PostgreSQL table. It covers Find Address on the
 * single-address form through the search and results dialogs, per-field searching, and failures in
 * reading a definition, connecting or searching. It also covers the Oracle path that asks for and
 * remembers a replacement data source, the WHERE clauses built from text and grids, and the
 * Ordnance Survey map-sheet reference. Profile settings written during a test are seen by later
 * definitions built from the same session.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RoutesToSchool.Tests
{
    public class GazetteerTests
    {
        /// <summary>
        /// Two rows share High Street, AB1 2CD, so a free-text search for the street finds two.
        /// </summary>
        private static readonly object[][] Addresses =
        {
            new object[] { 451234, 207890, 1, "High Street", "AB1 2CD" },
            new object[] { 451300, 207900, 2, "High Street", "AB1 2CD" },
            new object[] { 452000, 208000, 5, "Mill Lane", "AB1 3EF" },
        };

        private static FormSingle OpenSingle(System.Collections.Generic.Dictionary<string, string> profile)
        {
            var app = Host.Start(Host.Map("[Overlay] Roads\nLink 451000 207000 452000 207000\n"), profile);
            var form = new FormSingle(new loader(app));
            form.Show();
            return form;
        }

        [Fact]
        public void FindAddressSearchesTheGazetteerAndSelectsTheChosenAddress()
        {
            var form = OpenSingle(Gazetteer.Profile(Gazetteer.Table(Addresses)));
            string sheet = null;
            int found = 0;
            // Each handler runs when its dialog opens. The results handler records the row count
            // and the map-sheet caption before selecting the first row.
            using (var ui = new Ui()
                .On<FormSearchGazetteer>(f =>
                {
                    Host.Field<TextBox>(f, "textBoxSearch").Text = "High Street";
                    Host.Click(f, "buttonSearch");
                })
                .On<FormGazetteerResults>(f =>
                {
                    var grid = Host.Field<DataGridView>(f, "dataGridViewResults");
                    found = grid.RowCount;
                    grid.Rows[0].Selected = true;
                    sheet = Host.Field<GroupBox>(f, "groupBoxMapSheet").Text;
                    Host.Click(f, "buttonSelect");
                }))
            {
                Host.Call(form, "buttonFindAddress_Click", null, EventArgs.Empty);
                Assert.Empty(ui.Messages);
            }
            Assert.Equal(2, found);
            // 451234, 207890 lies in square SP, 51 km east and 07 km north. Its 234 m east puts it
            // in the west half and its 890 m north in the north half.
            Assert.Equal("OS Map Sheet: SP5107NW", sheet);
            // House number, street and postcode each go on their own line, using the platform's
            // newline.
            Assert.Equal("1\r\nHigh Street\r\nAB1 2CD".Replace("\r\n", Environment.NewLine), Host.Field<TextBox>(form, "textBoxAddress").Text);
            form.Close();
        }
    
        private static ClassGazetteerDefinition Definition(System.Collections.Generic.Dictionary<string, string> profile)
        {
            return new ClassGazetteerDefinition(Host.Start(Host.Map("[Overlay] Roads\n"), profile).TakeoverMapEditor());
        }

        [Fact]
        public void APerFieldSearchMatchesEveryFieldGivenAndOneThatFindsNothingSaysSoAndStaysOpen()
        {
            var gaz = Definition(Gazetteer.Profile(Gazetteer.Table(Addresses)));
            var search = new FormSearchGazetteer(null, gaz);
            search.Show();
            var grid = Host.Field<DataGridView>(search, "dataGridViewFields");
            Assert.Equal(new[] { "houseno", "street", "postcode", "address" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            using (var ui = new Ui())
            {
                // House 9 on High Street matches nothing, so the form reports it and stays open.
                grid.Rows[0].Cells[1].Value = "9";
                grid.Rows[1].Cells[1].Value = "High Street";
                Host.Click(search, "buttonSearch");
                Application.DoEvents();
                Assert.Equal(new[] { "No addresses found" }, ui.Messages);
                Assert.True(search.Visible);

                // With house 2, both fields together give a single row, and the dialog closes with
                // OK. Column 0 of that row is 451300.
                grid.Rows[0].Cells[1].Value = "2";
                Host.Click(search, "buttonSearch");
            }
            Assert.Equal(DialogResult.OK, search.DialogResult);
            Assert.Equal(451300d, Convert.ToDouble(gaz.Results.Rows.Cast<System.Data.DataRow>().Single()[0]));
        }

        [Fact]
        public void ADefinitionThatCannotBeReadAndASearchThatFailsAreShown()
        {
            var profile = Gazetteer.Profile("gaz_missing");
            using (var ui = new Ui())
            {
                // A definition without its Port element cannot be read, and this is reported once,
                // while the definition is built.
                Definition(new System.Collections.Generic.Dictionary<string, string> { { "SISGazetteer::Gazetteers$", profile["SISGazetteer::Gazetteers$"].Replace("<Port>5432</Port>", "") } });
                Assert.StartsWith("Unable to read the gazetteer definition:", ui.Messages.Single());
            }

            // A missing table still yields a definition. A search then shows the database error,
            // which names the table, followed by "No addresses found".
            var search = new FormSearchGazetteer(null, Definition(profile));
            search.Show();
            using (var ui = new Ui())
            {
                Host.Field<TextBox>(search, "textBoxSearch").Text = "High Street";
                Host.Click(search, "buttonSearch");
                Application.DoEvents();
                Assert.Equal(2, ui.Messages.Count);
                Assert.Contains("gaz_missing", ui.Messages[0]);
                Assert.Equal("No addresses found", ui.Messages[1]);
            }
        }

        [Fact]
        public void AWrongPasswordGivesTheConnectionWarningAndNoGazetteer()
        {
            using (var ui = new Ui())
            {
                var gaz = Definition(Gazetteer.Profile(Gazetteer.Table(Addresses), password: "wrong"));
                Assert.False(gaz.HaveConnection);
                Assert.StartsWith("Unable to connect to database:", ui.Messages.Single());
            }
        }

        [Fact]
        public void AnOracleGazetteerThatFailsTakesANewDataSourceNowAndOnLaterRuns()
        {
            // Port 1 refuses the connection, so the connect warning appears, and the update
            // dialog's new source, localhost:5432/rts, is used at once.
            var profile = Gazetteer.Profile(Gazetteer.Table(Addresses), "dbOracle", dataSource: "localhost:1/rts");
            var app = Host.Start(Host.Map("[Overlay] Roads\n"), profile);
            ClassGazetteerDefinition gaz;
            Action<FormUpdateOracleConnection> update = f =>
            {
                Host.Field<TextBox>(f, "textBoxNew").Text = "localhost:5432/rts";
                Host.Click(f, "buttonOK");
            };
            using (var ui = new Ui().On(update))
            {
                gaz = new ClassGazetteerDefinition(app.TakeoverMapEditor());
                Assert.StartsWith("Unable to connect to database:", ui.Messages.Single());
            }
            Assert.True(gaz.HaveConnection);
            gaz.Search(" WHERE street = 'Mill Lane'");
            Assert.Equal(1, gaz.Results.Rows.Count);

            // Later definitions must connect through the stored replacement: the update dialog, if
            // it opened, would be closed unanswered, and no message may appear.
            void ConnectsWithoutAsking()
            {
                using (var ui = new Ui().On<FormUpdateOracleConnection>(f => f.Close()))
                {
                    Assert.True(new ClassGazetteerDefinition(app.TakeoverMapEditor()).HaveConnection);
                    Assert.Empty(ui.Messages);
                }
            }
            ConnectsWithoutAsking();

            // The update fails in its turn: a second update replaces it, on later runs as well.
            app.Profile.Set("RoutesToSchool::Oracle::UpdatedServer$", "localhost:2/rts");
            using (new Ui().On(update)) Assert.True(new ClassGazetteerDefinition(app.TakeoverMapEditor()).HaveConnection);
            ConnectsWithoutAsking();
        }

        [Fact]
        public void WhereClausesJoinFreeTextWithOrAndFieldValuesWithAnd()
        {
            var db = new ClassDbPostGis("localhost", "5432", "rts", "rts", "rts");
            var fields = new[] { new ClassGazetteerField("houseno", "Integer"), new ClassGazetteerField("area", "Decimal"),
                new ClassGazetteerField("street", "String"), new ClassGazetteerField("words", "tsvector") }.ToList();

            // Free text goes to every field that can take it, joined with OR. The quote is
            // doubled, and the tsvector field gets the words joined by &, with the double space
            // collapsed. Number fields take part only when the text is a number, as with 12.
            Assert.Equal(" WHERE street = 'O''Neil  Road' OR words @@ to_tsquery('O''Neil & Road') ", db.GetWhereClause(new TextBox { Text = "O'Neil  Road" }, fields));
            Assert.Equal(" WHERE houseno = 12 OR area = 12 OR street = '12' OR words @@ to_tsquery('12') ", db.GetWhereClause(new TextBox { Text = "12" }, fields));
            Assert.Equal("", db.GetWhereClause(new TextBox { Text = " " }, fields));
            // Text that no search field takes gives no WHERE at all (on SQL Server, which is not here: not connected).
            var sqlServer = (ClassDatabase)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(loader).Assembly.GetType("RoutesToSchool.ClassDbSqlServer"));
            Assert.Equal("", sqlServer.GetWhereClause(new TextBox { Text = "High Street" }, fields.Take(2).ToList()));

            // Grid rows pair with the fields by position, and column 1 holds each value. "x" for
            // the Integer field and the empty value are dropped, and the rest are joined with AND.
            var grid = new DataGridView { ColumnCount = 2 };
            foreach (var value in new[] { "x", "2.5", "High Street", "" }) grid.Rows.Add("f", value);
            Assert.Equal(" WHERE area = 2.5 AND street = 'High Street'", db.GetWhereClause(grid, fields));
        }

        [Fact]
        public void TheMapSheetIsTheGridSquareWithItsQuarter()
        {
            var form = new FormGazetteerResults(new loader(Host.Start(Host.Map(""))), null);
            Assert.Equal("SP5107NW", Host.Call(form, "getOsTileRef", 451234.0, 207890.0, 500));
            // 530890, 180420 is TQ, 30 km east and 80 km north. With 890 m east and 420 m north it
            // is the south-east quarter. With 1000 the quarter is left off, and a negative easting
            // is off the grid.
            Assert.Equal("TQ3080SE", Host.Call(form, "getOsTileRef", 530890.0, 180420.0, 500));
            Assert.Equal("TQ3080", Host.Call(form, "getOsTileRef", 530890.0, 180420.0, 1000));
            Assert.Equal("Outside National Grid", Host.Call(form, "getOsTileRef", -1.0, 180420.0, 500));
        }
    }
}
