using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects {
	/// <summary>
	/// Represents entity that is a part of data type.
	/// </summary>
	public interface IQKBToken : IEntity {
        /// <summary>
        /// A token is not an IQKBEntity, so this flag is declared here on its own.
        /// </summary>
        bool IsRemovable { get; }
	}
}
