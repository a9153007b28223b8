/*
 * A mutable pair of name and value strings; the one-argument constructor leaves Value null until
 * it is set.
 */
namespace RoutesToSchool {
	public class ClassAttributePair {
		private string	_name;
		private string	_value;

		public ClassAttributePair() { }

		public ClassAttributePair(string Name) {
			_name  = Name;
		}

		public ClassAttributePair(string Name, string Value) {
			_name  = Name;
			_value = Value;
		}

		public string Name {
			get { return _name;  }
			set { _name = value; }
		}

		public string Value {
			get { return _value;  }
			set { _value = value; }
		}
	}
}
