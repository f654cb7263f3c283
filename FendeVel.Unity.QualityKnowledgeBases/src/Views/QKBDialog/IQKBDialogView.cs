/*
 * View contract for the QKB dialog that only accepts a model object.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBDialog {
	public interface IQKBDialogView {
		object Model { set; }
	}
}
