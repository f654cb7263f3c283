/*
 * Import wizard presenter contract exposing the ImportProject and its FileLogger; SetImportParams
 * takes the package file, and ReleaseImportParams pairs with it.
 */
using FendeVel.QKBDIME;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard {
	public interface IQKBImportProjectParams : ITransportWizardPresenter {

		ImportProject Project { get; }

		FileLogger Logger { get; }

		void SetImportParams(string packageFile);

		void ReleaseImportParams();
	}
}
