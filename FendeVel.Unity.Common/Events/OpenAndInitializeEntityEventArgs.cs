using System;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Which existing entity to open (its type and repository address) and the data to fill it with.</summary>
    public class OpenAndInitializeEntityEventArgs : EventArgs
    {
        public string Type { get; set; }
        public object Data { get; set; }
        public PathURL EntityURL { get; set; }
    }
}
