/*
 * Declares the handler signature for events that carry DefaultActionEventArgs.
 */
using System;

namespace FendeVel.Unity.Common
{
    public delegate void DefaultActionEventHandler(object sender, DefaultActionEventArgs e);
}
