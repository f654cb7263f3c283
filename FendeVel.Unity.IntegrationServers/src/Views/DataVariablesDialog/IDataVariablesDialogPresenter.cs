/*
 * Contract for a dialog presenter holding one IDMSEntity Job, its input and output variable
 * collections and data tables, and two visibility flags, built on the framework dialog presenter.
 */
#region Using Directives


using FendeVel.Unity.Common.Objects;

using System.Collections.ObjectModel;
using FendeVel.Framework.Views.AbstractDialog;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog
{
	public interface IDataVariablesDialogPresenter : IAbstractDialogPresenter
	{
		IDMSEntity Job
		{
			get;
			set;
		}
		/// <summary>
		/// Both collections have setters, so a caller can replace the whole collection instead of
		/// only changing its items.
		/// </summary>
		ObservableCollection<IDmsVariableNameValuePair> InputVariables
		{
			get;
			set;
		}
		ObservableCollection<IDmsVariableNameValuePair> OutputVariables
		{
			get;
			set;
		}
		IDmsRtDataTable InputData
		{
			get;
			set;
		}
		IDmsRtDataTable OutputData
		{
			get;
			set;
		}
		bool IsVariablesVisible
		{
			get;
			set;
		}
		bool IsDataVisible
		{
			get;
			set;
		}

		void ForceDispose();
	}
}
