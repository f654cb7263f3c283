using System.ComponentModel;
namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels {
	/// <summary>
	/// Represents name-editable PM.
	/// </summary>
	public interface INameEditPM : INotifyPropertyChanged {

		/// <summary>
		/// Gets/sets the name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// In state pattern this can be used for returning the name to the state when it was initially loed.
		/// </summary>
		string InitialName { get; set; }
	}
}
