using System.Collections.Generic;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects {
	/// <summary>
	/// Represents data type entities.
	/// </summary>
	public interface IQKBDataType : IQKBEntity, IOverriddable {

		/// <summary>
		/// Returns children <see cref="IQKBToken"/>-entities.
		/// </summary>
		IList<IQKBToken> Tokens { get; }
		/// <summary>
		/// Returns true if this datatype entity is locked by the current process.
		/// </summary>
		bool IsLockedByThisProcess { get; }
		/// <summary>
		/// Returns true if this datatype entity is locked by another process.
		/// </summary>
		bool IsLockedByAnotherProcess { get; }

		/// <summary>
		/// Locks this entity for modification by the current process.
		/// </summary>
		/// <returns>True if successful, otherwise False.</returns>
		bool Lock();

		/// <summary>
		/// Unlocks this entity for modification by the current process.
		/// </summary>
		/// <returns>True if successful, otherwise False.</returns>
		bool Unlock();
	}

}
