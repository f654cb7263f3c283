using System.Windows.Media;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageView;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog {

	/// <summary>
	/// Provides methods to interact with AffectedDefinitionsDialog.
	/// </summary>
	public interface IAffectedDefinitionsDialogPresenter : IAbstractDialogPresenter {
		/// <summary>
		/// Gets/sets presenter text.
		/// </summary>
		string Text { get; set; }
		/// <summary>
		/// Gets/sets dialog text.
		/// </summary>
		string DialogText { get; set; }
		/// <summary>
		/// Gets/sets dialog icon.
		/// </summary>
		ImageSource Icon { get; set; }
		/// <summary>
		/// Gets show usage command.
		/// </summary>
		VisualCommand ShowUsage { get; }
		/// <summary>
		/// Gets/sets dalog entity to display affected definitions.
		/// </summary>
		IEntity QKBEntity { get; set; }
		/// <summary>
		/// Setts the <see cref="UsageView.FilterDelegate"/> to filter shown usages.
		/// </summary>
		FilterDelegate Filter { set; }
	}
}
