using System;

namespace FendeVel.Unity.Serializer
{
    /// <summary>
    /// Base of the model objects that are written out and read back by name.
    /// </summary>
    [Serializable]
    public abstract class AbstractSerializable
    {
        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        public string Name { get; set; }
    }
}
