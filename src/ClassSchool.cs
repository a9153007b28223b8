/*
 * Holds a school's reference and name; the reference "#TAG" marks an entry whose tag is parsed out
 * of its name.
 */
using System.Text.RegularExpressions;

namespace RoutesToSchool {
	public class ClassSchool {
		private string _ref;
		private string _name;
		public ClassSchool() { }

		public ClassSchool(string schoolRef, string schoolName) {
			_ref = schoolRef;
			_name = schoolName;
		}
		public string SchoolReference {
			get {
				return _ref;
			}
			set {
				_ref = value;
			}
		}

		public string SchoolName {
			get {
				return _name;
			}
			set {
				_name = value;
			}
		}

		public string getTag {
			get { //non-existent school with a name format of: '<something> - nearest <tag>'
				string ret = null;
				// The reference check is case-sensitive; any other reference returns null.
				if (_ref == "#TAG") {
					// "Town - nearest Primary" gives "Primary"; a name without the pattern gives
					// an empty string.
					ret = Regex.Match(_name, @"\-\snearest\s(?<tag>.+)$", RegexOptions.IgnoreCase).Groups["tag"].ToString();
				}

				return ret;
			}

		}
		
		public override string ToString() {
			return _name;
		}
	}
}
