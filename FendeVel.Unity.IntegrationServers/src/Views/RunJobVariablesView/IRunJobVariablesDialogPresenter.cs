/*
 * Contract for a run-job variables dialog presenter, built on the framework dialog presenter. It
 * adds a settable observable variable collection, an IsSaveJobStats flag and an untyped
 * VariableContent object.
 */
#region Using Directives

using System.Collections.ObjectModel;
using FendeVel.Framework.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Framework.Views.AbstractDialog;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public interface IRunJobVariablesDialogPresenter : IAbstractDialogPresenter
	{
		ObservableCollection<IDmsVariableNameValuePair> Variables
		{
			get;
			set;
		}
		bool IsSaveJobStats
		{
			get;
			set;
		}
		object VariableContent
		{
			get;
			set;
		}
	}
}
