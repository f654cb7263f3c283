/*
 * Manageable error-log dialog presenter; its write-only Logs takes the list type
 * IQKBLocaleService.GetLoadErrorLogs returns.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using FendeVel.Unity.Common.Views.AbstractDialog;
using System.Collections.Generic;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg {
	public interface IErrorLogDlgPresenter : IManagableDialogPresenter, IAbstractDialogPresenter {
		IList<ErrorLog> Logs { set; }
	}
}
