/*
 * Records the position and size of every node and note in a PFD model so that they can be restored
 * later. PFDNodePositionResetters walks the model's nodes depth-first, taking each group's
 * children right after the group, then adds the notes. ResetPositions replays each saved snapshot
 * into its node. Equality compares snapshots pairwise in that same order using X, Y, width and
 * height, so two resetter sets are equal only when their layouts match entry for entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    public class PFDNodePositionResetter {
        private IPFDNode node;

        /// <summary>
        /// Unlike Y, W and H, X has a public setter, so the saved X can be changed before
        /// ResetPosition writes it back.
        /// </summary>
        public Int32 X {
            get;
            set;
        }

        public Int32 Y {
            get;
            private set;
        }

        public UInt32 W {
            get;
            private set;
        }

        public UInt32 H {
            get;
            private set;
        }

        public PFDNodePositionResetter(IPFDNode node) {
            this.X = node.X;
            this.Y = node.Y;

            this.W = node.Width;
            this.H = node.Height;

            this.node = node;
        }

        public void ResetPosition() {
            node.SetX(X, false);
            node.SetY(Y, false);
            node.Width = W;
            // If the group is an unused UsedFlagGroup, Don't set height
            if (!(node is IGroupWithUsedFlagPM) || ((IPFDGroup)node).IsUsed) {
                node.Height = H;
            }
        }

        /// <summary>
        /// Only the saved geometry is compared, not which node it came from, so snapshots of two
        /// different nodes with the same X, Y, W and H are equal.
        /// </summary>
        public override bool Equals(object obj) {
            Boolean result = false;
            if (obj != null && obj is PFDNodePositionResetter) {
                PFDNodePositionResetter that = obj as PFDNodePositionResetter;
                result = that.X == this.X && that.Y == this.Y && that.W == this.W && that.H == this.H;
            }
            return result;
        }
    }

    public class PFDNodePositionResetters {
        private IList<PFDNodePositionResetter> setters;

        public PFDNodePositionResetters(IPFDModel model) {
            List<PFDNodePositionResetter> resetterList = new List<PFDNodePositionResetter>();
            resetterList.AddRange(GetNodesSetter(model.Nodes));
            resetterList.AddRange(model.Notes.Select(note => new PFDNodePositionResetter(note)));
            this.setters = resetterList;
        }

        private List<PFDNodePositionResetter> GetNodesSetter(IList<IPFDNode> nodes) {
            List<PFDNodePositionResetter> retval = new List<PFDNodePositionResetter>();
            foreach (IPFDNode node in nodes) {
                retval.Add(new PFDNodePositionResetter(node));
                if (node is IGroupNodePM) {
                    // Recursing in place gives pre-order: nodes [G(c1, c2), N] produce G, c1, c2,
                    // N, followed by the notes.
                    retval.AddRange(GetNodesSetter(((IPFDGroup)(node as IGroupNodePM)).Children));
                }
            }

            return retval;
        }

        public void ResetPositions() {
            foreach (PFDNodePositionResetter s in setters) {
                s.ResetPosition();
            }
        }

        public override bool Equals(object obj) {
            Boolean result = false;
            if (obj != null && obj is PFDNodePositionResetters) {
                PFDNodePositionResetters that = obj as PFDNodePositionResetters;
                // Lists of different lengths are never equal; lists of the same length are equal
                // only if every pair at the same index matches.
                if (this.setters != null && that.setters != null && this.setters.Count == that.setters.Count) {
                    int count = this.setters.Count;
                    result = true;
                    for (int i = 0; i < count; i++) {
                        if (!this.setters[i].Equals(that.setters[i])) {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
