/*
 * Contract for a registry of manageable dialog presenters, looked up with Resovle either by an
 * explicit key or by one the implementation derives; Register reports success as a bool.
 */
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using System.Windows;
using Microsoft.Practices.Composite.Logging;

namespace FendeVel.Unity.QualityKnowledgeBases.Services {
	public interface IDialogManager {
		bool ContainsKey(string key);
		bool Register(IManagableDialogPresenter dialog);
		bool Register(string key, IManagableDialogPresenter dialog);
		void UnRegister(IManagableDialogPresenter dialog);
		void UnRegister(string key);
		IManagableDialogPresenter Resovle(string key);
	}
}
