/*
 * Contract for a dialog presenter with a settable list of variable name/value pairs. It builds on
 * the message prompt contract and both dialog presenter contracts, and names the framework one in
 * full because the other is imported.
 */
#region Using Directives

using System.Collections.Generic;
using FendeVel.Unity.Common.Views.Message;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public interface IRunJobVariableNameDialogPresenter : IMessagePromptDialogPresenter, IAbstractDialogPresenter, FendeVel.Framework.Views.AbstractDialog.IAbstractDialogPresenter
	{
		IList<IDmsVariableNameValuePair> Variables
		{
			get;
			set;
		}
	}
}
