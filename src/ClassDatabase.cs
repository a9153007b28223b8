/*
 * Base for the database back ends. Each subclass supplies a connection, a data adapter, a case
 * flag and two WHERE builders. RunQuery runs any SQL text into a DataTable, and
 * GetBasicSelectStatement builds the SELECT ... FROM text that those space-prefixed clauses can
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

namespace RoutesToSchool {
	public abstract class ClassDatabase {
		public abstract DbDataAdapter DataAdapter();
		public abstract bool CaseSensitive       { get; }
		public abstract DbConnection Connection  { get; }

		public ClassDatabase() { }

		/// <summary>
		/// Opens and closes the connection on each call, with a 120-second command timeout.
		/// Connection must not be null, because it is used here outside the try.
		/// </summary>
		public DataTable RunQuery(string sqlStmt) {
			DataTable dt = new DataTable();

			DbCommand dbCmd = Connection.CreateCommand();
			dbCmd.CommandTimeout = 120;
			dbCmd.CommandText    = sqlStmt;

			DbDataAdapter dbAdap = this.DataAdapter();
			dbAdap.SelectCommand = dbCmd;

			try {
				Connection.Open();
				dbAdap.Fill(dt);
				Connection.Close();
			} catch (Exception ex) {
				// The caller still gets an empty table; the user is told it is a failure, not "no matches".
				MessageBox.Show(new Form() { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} finally {
				// Closes the connection when Fill threw after Open had succeeded.
				if (Connection.State == ConnectionState.Open) {
					Connection.Close();
				}
			}

			return dt;
		}

		/// <summary>
		/// Easting and northing come first, then the result field names in list order, e.g. "SELECT
		/// E, N, A, B FROM T". Those first two columns are the order ClassAddressPoint's row
		/// constructor reads.
		/// </summary>
		public string GetBasicSelectStatement(string eastingField, string northingField, List<ClassGazetteerField> resultFields, string tableName) {
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("SELECT {0}, {1}", eastingField, northingField);

			for (int i = 0; i < resultFields.Count; i++) {
				sb.AppendFormat(", {0}", resultFields[i].Name);
			}

			sb.AppendFormat(" FROM {0}", tableName);

			return sb.ToString();
		}

		public abstract string GetWhereClause(TextBox tb, List<ClassGazetteerField> searchFields);
		public abstract string GetWhereClause(DataGridView dgv, List<ClassGazetteerField> searchFields);
	}
}
