/*
 * Rename dialog view extended with model and commands for a new definition; the checker delegate
 * judges a name against a data type and definition type.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.NewDefinitionDlg {

	public delegate bool NewNameCheckerDelegate(string name, IQKBDataType dataType, QKBDefinitionTypes defType);

	public interface INewDefinitionDlgView : IRenameQKBEntityDialogView {
		object Model { set; }
		object Commands { set; }
	}
}
