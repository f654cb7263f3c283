/*
 * Records one parent-to-child link and the child's order number under that parent, which
 * DIAObjectMapping.AddLinkInfo assigns as the parent's running count.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.PFDView {
	public class NodeLinkInfo {
		public FendeVel.Unity.CustomizeEditors.PFD.IPFDNode From {
			get;
			set;
		}

		public FendeVel.Unity.CustomizeEditors.PFD.IPFDNode To {
			get;
			set;
		}

		public int ChildIndex {
			get;
			set;
		}

		public NodeLinkInfo(FendeVel.Unity.CustomizeEditors.PFD.IPFDNode From, FendeVel.Unity.CustomizeEditors.PFD.IPFDNode To, int ChildIndex) {
			this.From = From;
			this.To = To;
			this.ChildIndex = ChildIndex;
		}
	}
}
