/*
 * Delegate signature for events that report a new selection to listeners.
 */
using System;

namespace FendeVel.Unity.Common
{
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
