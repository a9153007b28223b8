/*
 * Builds the test data shared by the measuring and plotting tests. This is a text map of road
 * links and nodes, each placed by offset from the corner (E, N), and a SQLite database of three
 * schools with their entrances and tags. It also gives a profile naming that database, the
 * measurement method and the Create Map choice. Profile calls Database every time, so each test
 * gets its own new database file in its own temporary folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace RoutesToSchool.Tests
{
    /// <summary>
    /// A school database as routesToSchoolConfig.xml names it (a SQLite file, which the OLE DB
    /// stand-in reads), on the roads of Map, given from the corner (E, N): High Street (0,0)-(1000,0),
    /// Church Road (500,0)-(500,500), Mill Lane (1000,0)-(1000,500)-(500,500) and a road on its own
    /// at (3000,3000)-(3100,3000).
    /// </summary>
    public static class Schools
    {
        /// <summary>
        /// Every position in Map and in the Locations table is an offset from this corner.
        /// </summary>
        public const double E = 450000, N = 207000;

        /// <summary>
        /// Adds E to values at even positions and N to those at odd ones, so At(500, 0) gives
        /// "450500 207000".
        /// </summary>
        private static string At(params double[] xy) => string.Join(" ", xy.Select((v, i) => (v + (i % 2 == 0 ? E : N)).ToString()));

        /// <summary>
        /// High Street is two links meeting Church Road at the (500,0) node; the road at
        /// (3000,3000) shares no node with the rest, so nothing on it can reach Hill School.
        /// </summary>
        public static readonly string Map = "[Overlay] Roads\n" +
            $"Link {At(0, 0, 500, 0)}\nLink {At(500, 0, 1000, 0)}\nLink {At(500, 0, 500, 500)}\nLink {At(1000, 0, 1000, 500, 500, 500)}\n" +
            $"Link {At(3000, 3000, 3100, 3000)}\n" +
            $"Node {At(0, 0)}\nNode {At(500, 0)}\nNode {At(1000, 0)}\nNode {At(500, 500)}\nNode {At(3000, 3000)}\nNode {At(3100, 3000)}\n";

        public static string Database()
        {
            string path = Host.Temp("schools.accdb");
            using (var c = new SqliteConnection("Data Source=" + path))
            {
                c.Open();
                using (var cmd = c.CreateCommand())
                {
                    // Hill School has two entrances, Main Gate just north of Mill Lane and Back
                    // Gate just east of it, while Park and Far have one each. Tag 3 is given to no
                    // school.
                    cmd.CommandText = "CREATE TABLE Schools (SchoolRef TEXT, SchoolName TEXT);" +
                        "CREATE TABLE Locations (SchoolRef TEXT, LocationName TEXT, Easting REAL, Northing REAL);" +
                        "CREATE TABLE Tags (TagId INTEGER, TagValue TEXT); CREATE TABLE SchoolTags (SchoolRef TEXT, TagId INTEGER);" +
                        "INSERT INTO Schools VALUES ('S1', 'Hill School'), ('S2', 'Park School'), ('S3', 'Far School');" +
                        $"INSERT INTO Locations VALUES ('S1', 'Main Gate', {E + 700}, {N + 520}), ('S1', 'Back Gate', {E + 1020}, {N + 100}), ('S2', 'Front', {E + 3050}, {N + 3010}), ('S3', 'Gate', {E + 100}, {N + 2000});" +
                        "INSERT INTO Tags VALUES (1, 'Primary'), (2, 'Secondary'), (3, 'Special');" +
                        "INSERT INTO SchoolTags VALUES ('S1', 2), ('S2', 1), ('S3', 2);";
                    cmd.ExecuteNonQuery();
                }
            }
            return path;
        }

        public static Dictionary<string, string> Profile(string method = "Route", string createMap = "Yes")
        {
            return new Dictionary<string, string>
            {
                { "RoutesToSchool::SchoolDatabase$", Database() },
                { "RoutesToSchool::MeasurementMethod$", method },
                { "RoutesToSchool::CreateMap$", createMap },
            };
        }
    }
}
