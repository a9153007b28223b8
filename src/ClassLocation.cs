/*
 * Holds a location's reference, name, easting, northing, owning school and a distance. The
 * distance is set from outside, and CompareTo orders locations by it, so sorting a list puts the
 * nearest first.
 */
using System;

using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool {
	public class ClassLocation : IComparable<ClassLocation> {
		#region internal fields
		private string _ref;
		private string _name;
		private double _x;
		private double _y;
		private string _owningSchool;
		private double _distance;
		#endregion
		#region constructors
		public ClassLocation() { }

		public ClassLocation(string locationRef, string locationName, double easting, double northing) {
			_ref = locationRef;
			_name = locationName;
			_x = easting;
			_y = northing;
		}
		#endregion
		#region public properties
		public string LocationReference {
			get {
				return _ref;
			}
			set {
				_ref = value;
			}
		}
		public string LocationName {
			get {
				return _name;
			}
			set {
				_name = value;
			}
		}
		public double Easting {
			get {
				return _x;
			}
			set {
				_x = value;
			}
		}
		public double Northing {
			get {
				return _y;
			}
			set {
				_y = value;
			}
		}
		public string OwningSchoolName {
			get {
				return _owningSchool;
			}
			set {
				_owningSchool = value;
			}
		}
		public double Distance {
			get {
				return _distance;
			}
			set {
				_distance = value;
			}
		}
		#endregion
		public override string ToString() {
			return _name;
		}

		// used to sort the locations by distance
		public int CompareTo(ClassLocation that) {
			// Ascending order: distances 120 and 340 give -1, so 120 sorts first. A NaN distance
			// fails both tests and returns 1, and a null argument throws.
			if(Distance < that.Distance) { return -1; }
			else if(Distance == that.Distance) { return 0; }
			else { return 1; }
		}
	}
}
