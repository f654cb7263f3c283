using System.ComponentModel;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.QualityKnowledgeBases.Views {
    /// <summary>
	/// Provides the base for transport wizards.
	/// </summary>
	/// <remarks>
	/// This introduces what needs to be usefull for transport wizards.
	/// </remarks>
	public interface ITransportWizardPresenter : IAbstractWizardPresenter, INotifyPropertyChanged {

		/// <summary>
		/// The handler that runs the import or export for this wizard.
		/// </summary>
		ITransportHandler TransportHandler { get; set; }

		/// <summary>
		/// Set while a transfer is running so the wizard can block navigation and closing until it
		/// ends.
		/// </summary>
		bool TransportInProgress { get; set; }
	}

}
