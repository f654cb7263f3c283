namespace FendeVel.Unity.CustomizeEditors.PFD
{
    /// <summary>
    /// A note placed on the process flow diagram. It is drawn, moved, sized and coloured like a
    /// node, but belongs to no group and takes no part in the flow.
    /// </summary>
    public interface IPFDNote : IPFDNode
    {
    }
}
