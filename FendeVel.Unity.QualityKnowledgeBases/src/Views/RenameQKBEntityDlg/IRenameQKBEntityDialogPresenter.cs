using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg {
	/// <summary>
	/// Provides the base methods to display rename dialog (to interact with <see cref="IRenameQKBEntityDialogView"/>.
	/// </summary>
	public interface IRenameQKBEntityDialogPresenter : IAbstractDialogPresenter {
		/// <summary>
		/// Gets/sets a name initialized on load.
		/// </summary>
		string InitialName { get; set; }
		/// <summary>
		/// Gets/sets name.
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// Gets/sets <see cref="IQKBEntity"/> for display name editor for.
		/// </summary>
		IQKBEntity QKBEntity { set; }
		/// <summary>
		/// Gets/sets label which wql precedes textfield.
		/// </summary>
		string Label { set; }
	}

}
