/*
 * Event arguments that carry a single settable boolean, supplied at construction.
 */
using System;

namespace FendeVel.Unity.CustomizeEditors.Events
{
    public class BoolEventArgs : EventArgs
    {
        public BoolEventArgs(bool value)
        {
            Value = value;
        }
        public bool Value { get; set; }
    }
}
