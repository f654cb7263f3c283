/*
 * View contract for the QKB toolbar that only accepts a model object.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBToolBar {
	public interface IQKBToolBarView {
		object Model { set; }
	}
}
