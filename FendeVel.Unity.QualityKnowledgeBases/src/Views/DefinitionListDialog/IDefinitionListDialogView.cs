/*
 * View contract taking a model object and top and bottom label texts.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog {
	public interface IDefinitionListDialogView {
		object Model { set; }
		string Label { set; }
		string BottomLabel { set; }
	}
}
