using System;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>What a new entity is made of: its type ("ProfileJob", "DataExploration", ...), the data it starts from, and its default name.</summary>
    public class CreateInitializedEntityEventArgs : EventArgs
    {
        public string Type { get; set; }
        public object Data { get; set; }
        public string DefaultName { get; set; }
    }
}
