/*
 * Holds one address as an easting, a northing and a list of text lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool {
	public class ClassAddressPoint {
		private double _x;
		private double _y;

		private List<string> _addressLines = new List<string>();

		public ClassAddressPoint() { }

		/// <summary>
		/// Cells 0 and 1 are read as easting and northing, and a null value converts to 0. Every
		/// later cell becomes an address line, so each of those cells must hold a value.
		/// </summary>
		public ClassAddressPoint(DataGridViewRow dgvr) {
			_x = Convert.ToDouble(dgvr.Cells[0].Value);
			_y = Convert.ToDouble(dgvr.Cells[1].Value);

			for (int j = 2; j < dgvr.Cells.Count; j++) {
				_addressLines.Add(dgvr.Cells[j].Value.ToString());
			}
		}

		public double Easting {
			get { return _x; }
			set { _x = value; }
		}

		public double Northing {
			get { return _y; }
			set { _y = value; }
		}

		public List<string> AddressLines {
			get { return _addressLines; }
			set { _addressLines = value; }
		}

		/// <summary>
		/// Joins the lines with newlines. Lines "A", "", "B" give "A", a blank line, then "B",
		/// while a leading empty line adds nothing.
		/// </summary>
		public string Address {
			get {
				StringBuilder sb = new StringBuilder();

				foreach (string line in _addressLines) {
					if (sb.Length > 0) {
						sb.Append(Environment.NewLine);
					}

					sb.Append(line);
				}

				return sb.ToString();
			}
		}
	}
}
