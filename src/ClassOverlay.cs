/*
 * Holds an overlay's number, name and status; ToString yields the name.
 */
namespace RoutesToSchool {
	internal class ClassOverlay {
		private string _name;
		private int _status;
		/// <summary>
		/// Stays -1 when the parameterless constructor is used.
		/// </summary>
		private int _overlayNo = -1;

		public ClassOverlay() { }
		public ClassOverlay(int overlayNo, string name ) {
			_overlayNo = overlayNo;
			_name = name;
		}

		public int OverlayNo { get { return _overlayNo; } set { _overlayNo = value; } }
		public string Name { get { return _name; } set { _name = value; } }
		public int Status { get { return _status; } set { _status = value; } }
		public override string ToString() {
			return _name;
		}
	}
}
