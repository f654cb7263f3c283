/*
 * Contract for a disposable inputs-and-outputs variables presenter. It has a read-only View, an
 * IsEditable flag, and settable observable collections of input and output variables.
 */
#region Using Directives

using System;
using System.Windows.Controls;
using FendeVel.Unity.Common.Objects;
using System.Collections.ObjectModel;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.VariablesInputsOutputsView
{
	public interface IVariablesInputsOutputsPresenter : IDisposable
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
	}
}
