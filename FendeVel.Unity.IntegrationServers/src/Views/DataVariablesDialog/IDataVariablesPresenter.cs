/*
 * Contract for a disposable presenter that exposes a read-only View object, an IsEditable flag,
 * input and output variable collections and data tables, and flags for showing the variables and
 * data parts. ClearOutputs is the only method it adds.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Objects;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog
{
	public interface IDataVariablesPresenter : IDisposable
	{
		object View
		{
			get;
		}
		bool IsEditable
		{
			get;
			set;
		}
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
		
		/// <summary>
		/// Clear out
		/// </summary>
		void ClearOutputs();
	}
}
