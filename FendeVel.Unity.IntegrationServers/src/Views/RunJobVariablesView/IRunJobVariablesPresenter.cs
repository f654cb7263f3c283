/*
 * Contract for a disposable, change-notifying presenter of a variables editor. Besides the
 * read-only View and the variable collection, it has an IsEditable switch and visibility switches
 * for the value, description, external use, delete, clear, toolbar and hint parts.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using FendeVel.Framework.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using System.Windows.Controls;
using System.ComponentModel;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public interface IRunJobVariablesPresenter : IDisposable, INotifyPropertyChanged
	{
		object View
		{
			get;
		}

		ObservableCollection<IDmsVariableNameValuePair> Variables
		{
			get;
			set;
		}
		bool IsEditable
		{
			get;
			set;
		}
		bool IsValueVisible
		{
			get;
			set;
		}
		bool IsDescriptionVisible
		{
			get;
			set;
		}
		bool IsExternalUseVisible
		{
			get;
			set;
		}
		bool IsDeleteVisible
		{
			get;
			set;
		}
		bool IsClearVisible
		{
			get;
			set;
		}
		bool IsToolbarVisible
		{
			get;
			set;
		}
		bool IsHintVisible
		{
			get;
			set;
		}
	}
}
