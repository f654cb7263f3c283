/*
 * View contract for the make-active dialog that only accepts a model object.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBMakeActiveDlg {
	public interface IQKBMakeActiveDlgView {
		object Model { set; }
	}
}
