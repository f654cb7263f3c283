using FendeVel.Unity.Common.Objects;
namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels {
	/// <summary>
	/// Represents a presentation model for displayin <see cref="IEntity"/>-containers elements.
	/// </summary>
	/// <typeparam name="T"><see cref="IEntity"/>-container element.</typeparam>
	public interface IListItemPM<T> where T : IEntity {
		/// <summary>
		/// Settable so the list can show an item read-only regardless of the model's own state.
		/// </summary>
		bool IsReadOnly { get; set; }
		string Name { get; set; }
		T Model { get; }
	}
}
