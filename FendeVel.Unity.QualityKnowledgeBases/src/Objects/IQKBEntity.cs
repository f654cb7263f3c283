using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects {

	/// <summary>
	/// Represents enity which can be a part of QKB.
	/// </summary>
	public interface IQKBEntity : IEntity {
		/// <summary>
		/// Gets a locale this entity belongs to.
		/// </summary>
		IQKBLocale Locale { get; }
		/// <summary>
		/// Gets true if this entity can be deleted from QKB.
		/// </summary>
		bool IsRemovable { get; }

		/// <summary>
		/// Gets true if this entity is ReadOnly.
		/// </summary>
		bool IsReadOnly { get; }
		/// <summary>
		/// Gets true if this entity is locked by another process.
		/// </summary>
		bool IsLocked { get; }
		/// <summary>
		/// Gets/sets the entity name.
		/// </summary>
		/// <remarks>
		/// Call <see cref="Save"/> or <see cref="SaveAs(string)"/> to save changes.
		/// </remarks>
		string Name { get; set; }
		/// <summary>
		/// Gets or sets the entity Owner.
		/// </summary>
		/// <remarks>
		/// Call <see cref="Save"/> or <see cref="SaveAs(string)"/> to save changes.
		/// </remarks>
		string Owner { get; set; }
		/// <summary>
		/// Reloads this entity to consume changes made to underlying model. 
		/// </summary>
		void Reload();
		/// <summary>
		/// Saves changes made to this entity 
		/// </summary>
		void Save();
		/// <summary>
		/// Saves changes made to this entity as a new entity
		/// </summary>
		/// <param name="newName"></param>
		void SaveAs(string newName);
	}
}
