/*
 * Dialog presenter that can be closed and activated and raises Closed; IDialogManager registers
 * this type.
 */
using System;
using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog {
	public interface IManagableDialogPresenter : IAbstractDialogPresenter {
		event EventHandler Closed;
		void Close();
        bool Activate();
	}
}
