/*
 * Event arguments pairing a list of changed IPFDNode items with the NodeChangedKind of change,
 * both fixed at construction.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PFD
{
    public class NodesChangedEventArgs
    {
        public NodeChangedKind Kind { get; private set; }

        public IList<IPFDNode> Items { get; private set; }

        public NodesChangedEventArgs(IList<IPFDNode> nodes, NodeChangedKind kind)
        {
            Items = nodes;
            Kind = kind;
        }
    }
}
