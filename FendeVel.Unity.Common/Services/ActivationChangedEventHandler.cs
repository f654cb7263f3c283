/*
 * Delegate signature for events that tell a view its activation changed.
 */
namespace FendeVel.Unity.Common.Services
{
    public delegate void ActivationChangedEventHandler(object sender, ActivationChangedEventArgs e);
}
