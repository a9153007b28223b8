// Stand-in for the Oracle client (Oracle.ManagedDataAccess.Client), which is not served for this
// framework: it hands on to PostgreSQL through Npgsql. DATA SOURCE is in easy-connect form
// "host[:port]/database"; an "OWNER.TABLE" name is a schema-qualified table there.
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>
    /// Unlike the Oracle client, only the DATA SOURCE, USER ID and PASSWORD keys are read and all
    /// others are dropped. A data source without a port gets PostgreSQL's 5432, not Oracle's 1521.
    /// </summary>
    public class OracleConnection : DbConnection
    {
        private readonly NpgsqlConnection _inner = new NpgsqlConnection();
        private string _connectionString;

        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                var parts = value.Split(';').Where(p => p.Contains("=")).ToDictionary(p => p.Substring(0, p.IndexOf('=')).Trim().ToUpperInvariant(), p => p.Substring(p.IndexOf('=') + 1).Trim());
                string source = parts.TryGetValue("DATA SOURCE", out string s) ? s : "";
                string hostPort = source.Contains("/") ? source.Substring(0, source.IndexOf('/')) : source;
                var builder = new NpgsqlConnectionStringBuilder
                {
                    Host = hostPort.Split(':')[0],
                    Port = hostPort.Contains(":") ? int.Parse(hostPort.Split(':')[1]) : 5432,
                    Database = source.Contains("/") ? source.Substring(source.IndexOf('/') + 1) : "",
                    Username = parts.TryGetValue("USER ID", out string u) ? u : "",
                    Password = parts.TryGetValue("PASSWORD", out string pw) ? pw : "",
                };
                _inner.ConnectionString = builder.ConnectionString;
            }
        }

        public override string Database => _inner.Database;
        public override string DataSource => _inner.DataSource;
        public override string ServerVersion => _inner.ServerVersion;
        public override ConnectionState State => _inner.State;
        public override void ChangeDatabase(string databaseName) => _inner.ChangeDatabase(databaseName);
        public override void Open() => _inner.Open();
        public override void Close() => _inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _inner.BeginTransaction(isolationLevel);
        /// <summary>
        /// Commands made here are Npgsql commands, not OracleCommand.
        /// </summary>
        protected override DbCommand CreateDbCommand() => _inner.CreateCommand();
    }

    public class OracleDataAdapter : DbDataAdapter
    {
    }
}
