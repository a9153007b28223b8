/*
 * Opens an Excel workbook read-only through COM, takes the row and column counts of the first
 * sheet's used range, and shows a modal structure form that is handed the sheet and this instance.
 * FileName is set only when that form returns OK. The column index properties start at -1 and are
 * set from outside. ExcelColRef and ExcelColNo convert between column numbers and letters from A
 * (1) to ZZ (702).
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Runtime.InteropServices;   // required for COM
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool {
	public class ClassAddressFile {
		private int _columnCount;
		private int _rowCount;
		private string _filename;
		private bool _hasHeaderRow;

		private int _xColumn = -1;              // default, no coords in sheet
		private int _yColumn = -1;
		private int _addressColumn = -1;
		private int _postcodeColumn = -1;

		public ClassAddressFile() { }

		/// <summary>
		/// Returns true only when the file exists, the sheet's used range is non-empty and the form
		/// returns OK. A missing file gives false with no message; other failures show a warning.
		/// </summary>
		public bool OpenWorkBook(string fileName, ClassGazetteerDefinition gazDef, MapManager sis) {
			bool returnVal = false;

			try {
				if (File.Exists(fileName)) {
					Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
					Workbook wb = null;

					try {
						wb = excel.Workbooks.Open(fileName, false, true);
						if (wb.Worksheets.Count > 0) {
							Worksheet ws = wb.Worksheets[1];
							Range used = ws.UsedRange;

							// The used range need not start at cell A1, and both counts are set
							// before the form is shown.
							_columnCount = used.Columns.Count;
							_rowCount  = used.Rows.Count;

							if (_columnCount > 0 && _rowCount > 0) {
								var f = new FormAddressFileStructure(ws, this, gazDef, sis) { StartPosition = FormStartPosition.CenterScreen };

								if (f.ShowDialog() == DialogResult.OK) {
									_filename  = fileName;
									returnVal = true;
								} else {
									_filename = null;
								}
							} else {
								MessageBox.Show(new Form() { TopMost = true }, "Workbook has no address records", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						} else {
							MessageBox.Show(new Form() { TopMost = true }, "Workbook is empty", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					} catch (Exception ex) {
						MessageBox.Show(new Form() { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					} finally {
						// Runs after the modal form has closed, whatever happened. The repeated
						// collection frees wrappers still held for the workbook, sheet and range
						// so Excel can exit.
						if (wb != null) wb.Close(false);
						excel.Quit();

						if (Marshal.IsComObject(excel)) Marshal.FinalReleaseComObject(excel);
						excel = null;
						GC.Collect();
						GC.WaitForPendingFinalizers();
						GC.Collect();
					}
				}
			} catch (Exception ex) {
				MessageBox.Show(new Form() { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return returnVal;
		}

		#region Public properties

		public int Xcolumn {
			get { return _xColumn; }
			set { _xColumn = value; }
		}

		public int Ycolumn {
			get { return _yColumn; }
			set { _yColumn = value; }
		}

		public int AddressColumn {
			get { return _addressColumn; }
			set { _addressColumn = value; }
		}

		public int PostcodeColumn {
			get { return _postcodeColumn; }
			set { _postcodeColumn = value; }
		}

		public int ColumnCount {
			get { return _columnCount; }
		}

		public int RowCount {
			get { return _rowCount; }
		}

		public  string  FileName {
			get { return _filename; }
		}

		public bool HasHeaderRow {
			get { return _hasHeaderRow; }
			set { _hasHeaderRow = value; }
		}

		#endregion

		/// <summary>
		/// Numbers outside 1 to 702 give an empty string. For 28, pos1 = 27 / 26 = 1 gives 'A' and
		/// pos2 = 28 - 26 = 2 gives 'B', so "AB". For 26, pos1 is 0 and the result is just "Z".
		/// </summary>
		public string ExcelColRef(int colno) {
			if (colno < 1 || colno > 702) {
				return "";
			} else {
				int pos1 = (colno - 1) / 26;
				int pos2 = colno - (pos1 * 26);

				string cr = "";
				if (pos1 > 0) {
					cr = Convert.ToString((char)(pos1 + 64));
				}

				string l2 = Convert.ToString((char)(pos2 + 64));

				return cr + l2;
			}
		}

		/// <summary>
		/// Inverse of ExcelColRef, ignoring case; anything other than one or two letters gives -1.
		/// For "ab", p1 = 1 and p2 = 2, so 1 * 26 + 2 = 28.
		/// </summary>
		public int  ExcelColNo(string colRef) {
			int colno = -1;

			Regex r = new Regex(@"^[A-Z]{1,2}?$", RegexOptions.IgnoreCase);
			if (r.IsMatch(colRef)) {
				string s = colRef.ToUpper();

				int p1 = 0;
				int p2 = 0;
				if (colRef.Length == 2) {
					p1 = s[0] - 64;
					p2 = s[1] - 64;
				} else {
					p2 = s[0] - 64;
				}

				colno = (p1 * 26) + p2;
			}

			return colno;
		}
	}
}
