/*
 * Export wizard presenter contract exposing the ExportProject and its FileLogger; SetExportParams
 * takes the package file and description, and ReleaseExportParams pairs with it.
 */
using FendeVel.QKBDIME;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	public interface IQKBExportProjectParams : ITransportWizardPresenter {

		ExportProject Project { get; }

		FileLogger Logger { get; }

		void SetExportParams(string packageFile, string desc);

		void ReleaseExportParams();
	}

}
