/*
 * Reads a gazetteer definition held as XML in the map manager's profile, opens a database
 * connection from it and runs address queries against the table it names. The constructor fetches
 * the XML through getGazXml, and unpickGazDef then builds a ClassDatabase subtype chosen by the
 * database node's xsi:type and, once a connection exists, sorts the configured fields into
 * easting, northing, postcode, display and search roles. Search and GetAddressesForPostcode build
 * SELECT statements from those roles and keep the rows in Results, replacing the previous table
 * each time. Problems are reported in message boxes rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool {
	public class ClassGazetteerDefinition {
		#region internal fields	
		private MapManager _mm;
		private string _gazName;
		private string _tableName;
		private ClassGazetteerField _eastingField;
		private ClassGazetteerField _northingField;
		private ClassGazetteerField _postcodeField;
		private ClassGazetteerField _addressField;
		private List<ClassGazetteerField> _searchFields = new List<ClassGazetteerField>();
		private List<ClassGazetteerField> _resultFields = new List<ClassGazetteerField>();
		private ClassDatabase _database;
		private DataTable _results;
		#endregion

		#region constructors
		public ClassGazetteerDefinition(MapManager mapManager) {
			_mm = mapManager;
			XmlDocument doc = getGazXml();
			if (doc != null) {
				unpickGazDef(doc);
			} else {
				MessageBox.Show(new Form { TopMost = true }, "No gazetteer definition found in options database", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Gets the gazetteer definition
		/// </summary>
		/// <param name="xmlDoc">Gazetteer definition as an XML document</param>
		/// <returns></returns>
		private bool unpickGazDef(XmlDocument xmlDoc) {
			// Becomes true only when an easting, a northing and a postcode field were found,
			// together with at least one search field and at least one display field.
			bool ret = false;
			try {
				XmlNode nodeDefGaz = xmlDoc.SelectSingleNode("GazetteerDefinitions/DefaultGazetteer");
				if (nodeDefGaz != null) {
					// A blank or missing Name leaves _gazName unset rather than failing.
					if (nodeDefGaz.SelectSingleNode("Name") != null && !string.IsNullOrWhiteSpace(nodeDefGaz.SelectSingleNode("Name").InnerText)) {
						_gazName = nodeDefGaz.SelectSingleNode("Name").InnerText;
					}
					XmlNode nodeDatabase = nodeDefGaz.SelectSingleNode("Database");
					if (nodeDatabase != null) {
						// The plain table name applies to Access and PostgreSQL; the SQL Server
						// and Oracle branches replace it with an owner-qualified name.
						_tableName = nodeDatabase.SelectSingleNode("TableName").InnerText;
						string fullPath = null;
						string userName = null;
						string password = null;
						// A missing xsi:type attribute throws here and ends in the catch below; an
						// unrecognised type leaves _database null, so the Connection check further
						// down also throws into that catch.
						string databaseType = nodeDatabase.Attributes["xsi:type"].Value;
						string server, portNo, catalog;
						switch (databaseType) {
							case "dbAccess":
								fullPath = nodeDatabase.SelectSingleNode("DataSource").InnerText;
								_database = new ClassDbAccess(fullPath);
								break;
							case "dbPostGreSQL":
								fullPath = nodeDatabase.SelectSingleNode("DataSource").InnerText;
								userName = nodeDatabase.SelectSingleNode("UserName").InnerText;
								// The stored password is Base64 text and is decrypted before the
								// connection is built.
								password = GazetteerDecryptFromBase64String(nodeDatabase.SelectSingleNode("Password").InnerText);
								server = nodeDatabase.SelectSingleNode("ServerAddress").InnerText;
								portNo = nodeDatabase.SelectSingleNode("Port").InnerText;
								_database = new ClassDbPostGis(server, portNo, fullPath, userName, password);
								break;
							case "SQLServerDatabase":
								fullPath = nodeDatabase.SelectSingleNode("DataSource").InnerText;
								catalog = nodeDatabase.SelectSingleNode("Catalog").InnerText;
								// The flag is compared in upper case, so "true" and "True" also
								// select integrated authentication, which needs no user name or
								// password.
								if (nodeDatabase.SelectSingleNode("WindowsAuthentication").InnerText.ToUpper() == "TRUE") {
									_database = new ClassDbSqlServer(fullPath, catalog);
								} else {
									userName = nodeDatabase.SelectSingleNode("UserName").InnerText;
									password = GazetteerDecryptFromBase64String(nodeDatabase.SelectSingleNode("Password").InnerText);
									_database = new ClassDbSqlServer(fullPath, catalog, userName, password);
								}
								// For example, TableOwner "dbo" and TableName "Gaz" give
								// "dbo.Gaz".
								_tableName = string.Format("{0}.{1}", nodeDatabase.SelectSingleNode("TableOwner").InnerText, nodeDatabase.SelectSingleNode("TableName").InnerText);
								break;
							case "dbOracle":
								fullPath = nodeDatabase.SelectSingleNode("DataSource").InnerText; //This could be a connect string
								userName = nodeDatabase.SelectSingleNode("UserName").InnerText;
								password = GazetteerDecryptFromBase64String(nodeDatabase.SelectSingleNode("Password").InnerText);
								string connectString = _mm.GetProfileStr("RoutesToSchool::Oracle::GazetteerServer$", "");
								string updatedConnect = _mm.GetProfileStr("RoutesToSchool::Oracle::UpdatedServer$", "");
								// If the stored source equals the server recorded in the profile,
								// the updated server string from the profile is used in its place.
								if (fullPath == connectString) { //we had an updated version - force the update to be used
									fullPath = updatedConnect;
								}
								_database = new ClassDbOracle(fullPath, userName, password);
								// Check if we have a connection so that we can ask the user for a new connect string if required.
								if (!HaveConnection) {
									FormUpdateOracleConnection frmUpOraConnection = new FormUpdateOracleConnection(_mm, fullPath, userName, password) {
										StartPosition = FormStartPosition.CenterScreen
									};
									// After OK the connect string is read back from the
									// UpdatedServer profile key, so the dialog only takes effect
									// through that key.
									if (frmUpOraConnection.ShowDialog() == DialogResult.OK) {
										fullPath = _mm.GetProfileStr("RoutesToSchool::Oracle::UpdatedServer$", "");
										_database = new ClassDbOracle(fullPath, userName, password);
									}
								}
								_tableName = string.Format("{0}.{1}", nodeDatabase.SelectSingleNode("TableOwner").InnerText, nodeDatabase.SelectSingleNode("TableName").InnerText);
								break;
						}
						// Fields are only read when a connection exists; otherwise ret stays false
						// and every role stays empty.
						if (_database.Connection != null) {
							string fieldsDef = "GazetteerDefinitions/DefaultGazetteer/Fields/GazetteerField";
							int nodeCount = xmlDoc.SelectNodes(fieldsDef).Count;
							for (int nodeN = 0; nodeN < nodeCount; nodeN++) {
								// Nodes come in document order; if several fields carry the same
								// easting, northing or postcode flag, the last one wins. One field
								// may fill several roles.
								XmlNode field = xmlDoc.SelectNodes(fieldsDef)[nodeN];
								string fName = field.SelectSingleNode("Name").InnerText;
								string fType = field.SelectSingleNode("DataType").InnerText;
								// Flags are lowercased so any casing of "true" matches; any
								// missing child element throws and is caught below.
								string pc = field.SelectSingleNode("PostCode").InnerText.ToLower();
								string east = field.SelectSingleNode("Easting").InnerText.ToLower();
								string north = field.SelectSingleNode("Northing").InnerText.ToLower();
								string disp = field.SelectSingleNode("Display").InnerText.ToLower();
								string srch = field.SelectSingleNode("Search").InnerText.ToLower();
								if (east == "true") {
									_eastingField = new ClassGazetteerField(fName, fType);
								}
								if (north == "true") {
									_northingField = new ClassGazetteerField(fName, fType);
								}
								if (pc == "true") {
									_postcodeField = new ClassGazetteerField(fName, fType);
								}
								if (disp == "true") {
									_resultFields.Add(new ClassGazetteerField(fName, fType));
								}
								if (srch == "true") {
									_searchFields.Add(new ClassGazetteerField(fName, fType));
								}
							}
							if (_eastingField != null && _northingField != null && _postcodeField != null && _searchFields.Count > 0 && _resultFields.Count > 0) {
								ret = true;
							}
						}

					}
				} else {
					MessageBox.Show(new Form { TopMost = true }, "No default gazetteer found", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			} catch (Exception ex) {
				// Any failure leaves ret false, and fields assigned before the failure keep their
				// values.
				MessageBox.Show(new Form { TopMost = true }, String.Format("Unable to read the gazetteer definition:\n{0}", ex.Message), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return ret;
		}
		/// <summary>
		/// gets the CS page gazetteer definition
		/// </summary>
		/// <returns></returns>
		private XmlDocument getGazXml() {
			XmlDocument xmlDoc = null;
			// The second key is tried only when the first is empty.
			string xmlGaz = _mm.GetProfileStr("SISGazetteer::Gazetteers$", "");
			if (xmlGaz.Length == 0) {
				xmlGaz = _mm.GetProfileStr("SISGazetteer::Gazeteers$", "");
			}
			// Malformed XML is swallowed and null is returned, which makes the constructor show
			// its warning.
			try {
				if (xmlGaz.Length > 0) {
					XmlDocument gZdoc = new XmlDocument();
					gZdoc.LoadXml(xmlGaz);
					xmlDoc = gZdoc;
				}
			} catch (Exception) {

			}
			return xmlDoc;
		}
		/// <summary>
		/// Decrypts Base64 text with DES through a CryptoStream and returns the UTF-8 result; on
		/// any failure, such as bad Base64 or padding, the exception message is returned in place
		/// of the password.
		/// </summary>
		private string GazetteerDecryptFromBase64String(string stringToDecrypt) {
			string ret = ""; //the clear version of the password
			try {
				byte[] key = Encoding.UTF8.GetBytes("changeme");
				byte[] iv = new byte[8] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef};
				byte[] inputByteArray = new byte[stringToDecrypt.Length];

				System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
				inputByteArray = Convert.FromBase64String(stringToDecrypt);
				
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateDecryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Write);
				cs.Write(inputByteArray, 0, inputByteArray.Length);
				// FlushFinalBlock processes the last block and strips its padding; without it the
				// final bytes would be missing from ms.
				cs.FlushFinalBlock();
				ret = Encoding.UTF8.GetString(ms.ToArray());
			} catch (System.Exception ex) {
				ret = ex.Message;
			}
			return ret;
		}
		#endregion
		#region public properties
		public string TableName { get { return _tableName; } }
		public ClassGazetteerField PostCode { get { return _postcodeField; } }
		public ClassGazetteerField Easting { get { return _eastingField; } }
		public ClassGazetteerField Northing { get { return _northingField; } }
		public List<ClassGazetteerField> SearchFields { get { return _searchFields; } }
		public List<ClassGazetteerField> ResultsFields { get { return _resultFields; } }
		/// <summary>
		/// ClassDatabase object
		/// </summary>
		public ClassDatabase Database { get { return _database; } }
		/// <summary>
		/// Results of select
		/// </summary>
		public DataTable Results { get { return _results; } }
		/// <summary>
		/// Address is not filled by unpickGazDef; it only holds what a caller assigns.
		/// </summary>
		public ClassGazetteerField Address { get { return _addressField; } set { _addressField = value; } }
		
		/// <summary>
		/// Returns true if the database field holds a connection
		/// </summary>
		public bool HaveConnection {
			// Used by the Oracle branch to decide whether to ask for a new connect string.
			get {
				if (_database != null && _database.Connection != null) {
					return true;
				}
				return false;
			}
		}
		#endregion
		#region public methods
		/// <summary>
		/// Run search on the gazetteer
		/// </summary>
		/// <param name="whereClause">Full where clause without the 'Where' key word</param>
		public void Search(string whereClause) {
			// The previous table is cleared and disposed, so Results only ever holds the latest
			// query.
			if (_results != null) {
				_results.Clear();
				_results.Dispose();
				_results = null;
			}
			StringBuilder sb = new StringBuilder();
			// The caller's text is appended unchanged after the basic select text, which needs the
			// easting, northing and display fields to be set.
			sb.Append(_database.GetBasicSelectStatement(_eastingField.Name, _northingField.Name, _resultFields, _tableName));
			sb.Append(whereClause);
			// Puts the finished SQL on the Windows clipboard, replacing whatever the user had
			// copied.
			Clipboard.SetText(sb.ToString());
			Cursor.Current = Cursors.WaitCursor;
			_results = _database.RunQuery(sb.ToString());
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Runs select on the 'addresses'
		/// </summary>
		/// <param name="addressColumn">name of the field containing the address</param>
		/// <param name="postcode">Postcode to seach for</param>
		public void GetAddressesForPostcode(string addressColumn, string postcode) {
			if (_results != null) {
				_results.Clear();
				_results.Dispose();
				_results = null;
			}
			// Doubling quotes keeps a postcode such as "A'B" inside the literal as 'A''B'; a null
			// postcode is formatted as an empty string.
			string safePostcode = postcode == null ? null : postcode.Replace("'", "''");
			StringBuilder sb = new StringBuilder();
			// With table "dbo.Gaz", fields E and N, column ADDR and postcode field PC, "AB1 2CD"
			// gives SELECT E, N, ADDR FROM dbo.Gaz WHERE PC='AB1 2CD'.
			sb.AppendFormat("SELECT {1}, {2}, {3} FROM {0} WHERE {4}='{5}'", _tableName, _eastingField.Name, _northingField.Name, addressColumn, _postcodeField.Name, safePostcode);
			Clipboard.SetText(sb.ToString());
			_results = _database.RunQuery(sb.ToString());
		}
		#endregion
	}

	/// <summary>
	/// Pairs a column name with its data type; ToString returns the name.
	/// </summary>
	public class ClassGazetteerField {
		private string _name;
		private string _dataType;
		public ClassGazetteerField(string fieldName, string fieldDataType) {
			_name = fieldName;
			// The type is lowercased on construction, so fieldDataType must not be null; the
			// setter stores values as given.
			_dataType = fieldDataType.ToLower();
		}
		
		public string Name { get { return _name; } set { _name = value; } }
		public string DataType { get { return _dataType; } set { _dataType = value; } }
		public override string ToString() {
			return _name;
		}


	}

}
