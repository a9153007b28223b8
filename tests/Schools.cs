using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace RoutesToSchool.Tests
{
    /// <summary>
    /// A school database as routesToSchoolConfig.xml names it (a SQLite file, which the OLE DB
    /// stand-in reads), on the roads of Map: High Street (0,0)-(1000,0), Church Road
    /// (500,0)-(500,500) and Mill Lane (1000,0)-(1000,500)-(500,500).
    /// </summary>
    public static class Schools
    {
        public const string Map = "[Overlay] Roads\n" +
            "Link 0 0 500 0\nLink 500 0 1000 0\nLink 500 0 500 500\nLink 1000 0 1000 500 500 500\n" +
            "Link 3000 3000 3100 3000\n" +
            "Node 0 0\nNode 500 0\nNode 1000 0\nNode 500 500\nNode 3000 3000\nNode 3100 3000\n";

        public static string Database()
        {
            string path = Host.Temp("schools.accdb");
            using (var c = new SqliteConnection("Data Source=" + path))
            {
                c.Open();
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "CREATE TABLE Schools (SchoolRef TEXT, SchoolName TEXT);" +
                        "CREATE TABLE Locations (SchoolRef TEXT, LocationName TEXT, Easting REAL, Northing REAL);" +
                        "CREATE TABLE Tags (TagId INTEGER, TagValue TEXT); CREATE TABLE SchoolTags (SchoolRef TEXT, TagId INTEGER);" +
                        "INSERT INTO Schools VALUES ('S1', 'Hill School'), ('S2', 'Park School'), ('S3', 'Far School');" +
                        "INSERT INTO Locations VALUES ('S1', 'Main Gate', 700, 520), ('S1', 'Back Gate', 1020, 100), ('S2', 'Front', 3050, 3010), ('S3', 'Gate', 100, 2000);" +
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
