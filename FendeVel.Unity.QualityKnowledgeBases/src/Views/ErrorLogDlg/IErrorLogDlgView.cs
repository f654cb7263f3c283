/*
 * View contract for the error-log dialog that only accepts a model object.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg {
	public interface IErrorLogDlgView {
		object Model { set; }
	}
}
