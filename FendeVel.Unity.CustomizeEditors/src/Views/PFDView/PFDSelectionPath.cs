/*
 * Holds a selection as a list of integer indexes plus a note flag; the list starts empty unless
 * one is supplied, and a supplied list is kept by reference, not copied.
 */
using System.Collections.Generic;
namespace FendeVel.Unity.CustomizeEditors.Views.PFDView {
	public class PFDSelectionPath {
		public bool IsNote {
			get;
			private set;
		}

		public IList<int> IndexesPath {
			get;
			private set;
		}

		public PFDSelectionPath(bool isNote) {
			this.IndexesPath = new List<int>();
			this.IsNote = isNote;
		}

		public PFDSelectionPath(IList<int> path, bool isNote) {
			this.IndexesPath = path;
			this.IsNote = isNote;
		}
	}
}
