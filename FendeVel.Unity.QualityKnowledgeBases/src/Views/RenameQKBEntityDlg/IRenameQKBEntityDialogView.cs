/*
 * Rename dialog view taking a model object, plus a variant that also accepts a label text.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg {
	public interface IRenameQKBEntityDialogView {
		object Model { set; }
	}

	public interface ILabeldRenameQKBEntityDialogView : IRenameQKBEntityDialogView {
		string Label { set; }
	}
}
