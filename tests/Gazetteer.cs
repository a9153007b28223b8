/*
 * Creates throwaway gazetteer tables in the local PostgreSQL server and the profile entries that
 * define gazetteers over them. Table builds a table under a random name and fills it through Sql.
 * Profile then names that table inside a GazetteerDefinitions XML document, with each field marked
 * by its role, and stores the password through Encrypt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Npgsql;

namespace RoutesToSchool.Tests
{
    /// <summary>A gazetteer table of its own in the PostgreSQL server on this machine, and its definition.</summary>
    public static class Gazetteer
    {
        public const string Connection = "Host=localhost;Port=5432;Database=rts;Username=rts;Password=rts";

        /// <summary>Makes a table of the addresses (easting, northing, house number, street, postcode); its
        /// address column is the house number and street.</summary>
        public static string Table(params object[][] rows)
        {
            // Eight hex digits of a new GUID give each call a table of its own, so tests need not
            // share one.
            string table = "gaz_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Sql($"CREATE TABLE {table} (easting double precision, northing double precision, houseno integer, street text, postcode text, words tsvector, address text)");
            foreach (var r in rows)
                Sql($"INSERT INTO {table} VALUES ({r[0]}, {r[1]}, {r[2]}, '{r[3]}', '{r[4]}', to_tsvector('{r[2]} {r[3]} {r[4]}'), '{r[2]} {r[3]}')");
            return table;
        }

        public static void Sql(string sql)
        {
            using (var c = new NpgsqlConnection(Connection))
            {
                c.Open();
                // Each statement runs on its own connection, which is opened and disposed here, so
                // no connection outlives the call.
                using (var cmd = new NpgsqlCommand(sql, c)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The password as the gazetteer definition stores it: DES with the plug-in's key and IV, in base 64.</summary>
        public static string Encrypt(string password)
        {
            var des = new DESCryptoServiceProvider();
            byte[] key = Encoding.UTF8.GetBytes("changeme");
            byte[] iv = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };
            byte[] input = Encoding.UTF8.GetBytes(password);
            // The encrypted UTF-8 bytes are returned in base 64, the form the definition's
            // Password element holds.
            return Convert.ToBase64String(des.CreateEncryptor(key, iv).TransformFinalBlock(input, 0, input.Length));
        }

        private static string Field(string name, string type, string role = "", bool display = false, bool search = false)
        {
            // The role sets at most one of the PostCode, Easting and Northing flags, through "pc",
            // "e" or "n"; any other string leaves all three False.
            return $"<GazetteerField><Name>{name}</Name><DataType>{type}</DataType><PostCode>{role == "pc"}</PostCode><Easting>{role == "e"}</Easting>" +
                   $"<Northing>{role == "n"}</Northing><Display>{display}</Display><Search>{search}</Search></GazetteerField>";
        }

        /// <summary>The profile entry of a gazetteer definition of that kind over the table.</summary>
        public static Dictionary<string, string> Profile(string table, string kind = "dbPostGreSQL", string password = "rts", string dataSource = null)
        {
            // An Oracle definition takes the given data source and a table owner; every other kind
            // gets the local server address and port.
            string database = kind == "dbOracle"
                ? $"<DataSource>{dataSource}</DataSource><UserName>rts</UserName><Password>{Encrypt(password)}</Password><TableOwner>public</TableOwner>"
                : $"<DataSource>rts</DataSource><UserName>rts</UserName><Password>{Encrypt(password)}</Password><ServerAddress>localhost</ServerAddress><Port>5432</Port>";
            string xml = "<GazetteerDefinitions xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><DefaultGazetteer><Name>Addresses</Name>" +
                $"<Database xsi:type=\"{kind}\"><TableName>{table}</TableName>{database}</Database><Fields>" +
                Field("easting", "Decimal", "e") + Field("northing", "Decimal", "n") + Field("houseno", "Integer", "", true, true) +
                Field("street", "String", "", true, true) + Field("postcode", "String", "pc", true, true) + Field("address", "String", "", false, true) +
                "</Fields></DefaultGazetteer></GazetteerDefinitions>";
            // The whole XML is the value of one profile key, in the form Host.Start copies into
            // the test's settings.
            return new Dictionary<string, string> { { "SISGazetteer::Gazetteers$", xml } };
        }
    }
}
