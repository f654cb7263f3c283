namespace FendeVel.Unity.QualityKnowledgeBases.Objects {
    /// <summary>
    /// Represents entities that can be overridden. For example data types and definitions
    /// </summary>
    public interface IOverriddable {
        /// <summary>
        /// Reference to an entity that overrides this entity            (forward reference)
        /// </summary>
        IQKBEntity OverriddenBy { get; }
        /// <summary>
        /// Information about overriding one entity by another
        /// </summary>
        string Information { get; }
    }

}
