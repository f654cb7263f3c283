/*
 * Signature of IPFDModel.NodesChangedEvent; the handler receives the change arguments.
 */
namespace FendeVel.Unity.CustomizeEditors.PFD
{
    public delegate void NodesChangedEventHandler(NodesChangedEventArgs args);
}
