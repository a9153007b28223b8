// Stand-in for the OLE DB provider (System.Data.OleDb) where the Access database engine is missing
// (Mono has no OLE DB): compiled into the plug-in only there, it hands on to SQLite through
// Mono.Data.Sqlite, so the database file named by "Data Source" is a SQLite file. A file that is
// not a SQLite database fails to open, as an unreadable Access file does.
using System.Data;
using System.Data.Common;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : DbConnection
    {
        private readonly SqliteConnection _inner = new SqliteConnection();
        private string _connectionString;

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>Only the Data Source is used; the Provider is left aside.</summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                string source = value.Split(';').Select(p => p.Trim()).Where(p => p.StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase))
                    .Select(p => p.Substring("Data Source=".Length)).FirstOrDefault() ?? "";
                if (_inner.State != ConnectionState.Closed) _inner.Close();
                _inner.ConnectionString = "Data Source=" + source.Replace('\\', IO.Path.DirectorySeparatorChar) + ";FailIfMissing=True";
            }
        }

        public override string Database => _inner.Database;
        public override string DataSource => _inner.DataSource;
        public override string ServerVersion => _inner.ServerVersion;
        public override ConnectionState State => _inner.State;
        public override void ChangeDatabase(string databaseName) => _inner.ChangeDatabase(databaseName);

        public override void Open()
        {
            _inner.Open();
            try
            {
                using (var check = _inner.CreateCommand())
                {
                    check.CommandText = "SELECT count(*) FROM sqlite_master";
                    check.ExecuteScalar();
                }
            }
            catch
            {
                _inner.Close();
                throw;
            }
        }

        public override void Close() => _inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => _inner.CreateCommand();
    }

    public class OleDbDataAdapter : DbDataAdapter
    {
    }
}
