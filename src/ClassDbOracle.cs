/*
 * Connects to Oracle through the managed data access client using a data source name, user and
 * password, and tests the connection by opening and closing it once. On failure the connection is
 * set to null and the error message is shown. It reports case-sensitive. Its WHERE builders match
 * the Access ones: OR across all fields for one text box, and AND across grid rows paired by index
 * with the field list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Windows.Forms;
using Oracle.ManagedDataAccess.Client;

namespace RoutesToSchool {
	internal class ClassDbOracle : ClassDatabase {
		private string _connectionString;

		private OracleConnection _connection;

		public ClassDbOracle(string databaseName, string username, string password) {
			this._connectionString = String.Format("DATA SOURCE={0};PERSIST SECURITY INFO=True;USER ID={1};PASSWORD={2};", databaseName, username, password);

			this._connection = new OracleConnection(this._connectionString);
			try {
				this._connection.Open();
				this._connection.Close();
			} catch (Exception ex) {
				// From here on Connection returns null, and RunQuery needs a non-null connection.
				this._connection = null;
				this._connectionString = null;

				MessageBox.Show(new Form() { TopMost = true }, String.Format("Unable to connect to database:\n{0}", ex.Message), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public override DbConnection Connection {
			get { return _connection; }
		}

		public override bool CaseSensitive {
			get { return true; }
		}

		public override DbDataAdapter DataAdapter() {
			return new OracleDataAdapter();
		}

		/// <summary>
		/// Text "5" against a decimal field Area and a string field Code gives " WHERE Area = 5 OR
		/// Code = '5'". Text "abc" keeps only Code, giving " WHERE Code = 'abc'".
		/// </summary>
		public override string GetWhereClause(TextBox tb, List<ClassGazetteerField> searchFields) {
			StringBuilder sb = new StringBuilder();

			if (!String.IsNullOrWhiteSpace(tb.Text)) {
				string s = tb.Text.Replace("'", "''");

				sb.Append(" WHERE ");

				bool first = true;
				for (int j = 0; j < searchFields.Count; j++) {
					bool ok = true;

					// An integer or decimal field is left out when the text does not parse, using
					// the current culture.
					if (searchFields[j].DataType == "integer") {
						int n = 0;
						if (!int.TryParse(s, out n)) {
							ok = false;
						}
					}

					if (searchFields[j].DataType == "decimal") {
						double x = 0;
						if (!double.TryParse(s, out x)) {
							ok = false;
						}
					}

					if (ok) {
						if (!first) {
							sb.Append(" OR ");
						}
						first = false;

						sb.Append(searchFields[j].Name);

						if (searchFields[j].DataType == "string") {
							sb.AppendFormat(" = '{0}'", s);
						} else {
							sb.AppendFormat(" = {0}", s);
						}
					}
				}

				// No search field takes the text: no WHERE without a condition, as in the per-field search.
				if (first) {
					sb.Clear();
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Conditions are joined with AND, so every filled row must match. A grid whose rows are
		/// all blank or unparseable yields an empty string and so no WHERE.
		/// </summary>
		public override string GetWhereClause(DataGridView dgv, List<ClassGazetteerField> searchFields) {
			string clause = "";

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < dgv.RowCount; i++) {
				if (dgv.Rows[i].Cells[1].Value != null && !String.IsNullOrWhiteSpace(dgv.Rows[i].Cells[1].Value.ToString())) {
					string s = dgv.Rows[i].Cells[1].Value.ToString().Replace("'", "''");

					bool ok = true;

					if (searchFields[i].DataType == "integer") {
						int n = 0;
						if (!int.TryParse(s, out n)) {
							ok = false;
						}
					}

					if (searchFields[i].DataType == "decimal") {
						double x = 0;
						if (!double.TryParse(s, out x)) {
							ok = false;
						}
					}

					if (ok) {
						if (sb.Length > 0) {
							sb.Append(" AND ");
						}

						sb.Append(searchFields[i].Name);

						if (searchFields[i].DataType == "string") {
							sb.AppendFormat(" = '{0}'", s);
						} else {
							sb.AppendFormat(" = {0}", s);
						}
					}
				}
			}

			if (sb.Length > 0) {
				clause = " WHERE " + sb.ToString();
			}

			return clause;
		}
	}
}
