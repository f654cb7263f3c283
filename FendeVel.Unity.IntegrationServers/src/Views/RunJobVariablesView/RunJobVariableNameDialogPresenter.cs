/*
 * Prompt dialog for a job variable name. OK refuses to close until the text is non-empty and
 * differs, ignoring letter case, from every name in Variables. Each failure shows a message box
 * and leaves the dialog open for another try.
 */
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public class RunJobVariableNameDialogPresenter : Common.Views.Message.MessagePromptDialogPresenter, IRunJobVariableNameDialogPresenter
	{
		private IMessageBoxService _msgSvc;

		public RunJobVariableNameDialogPresenter(IUnityContainer container, IMessagePromptPresenter msgPresenter, Common.Services.IMessageBoxService msgSvc)
			: base(container, msgPresenter)
		{
			_msgSvc = msgSvc;
		}

		protected override void ExecuteOK()
		{
			string newName = this.Text;
			// Both null and "" count as empty. Whitespace-only text such as "  " passes this
			// check.
			if (newName == null || newName.Length == 0)
			{
				_msgSvc.Show(Common.Properties.Resources.VariableNameDialogInvalidNameText, Common.Properties.Resources.VariableNameDialogInvalidNameTitle);
				return;
			}

			foreach (IDmsVariableNameValuePair variable in this.Variables)
			{
				// The comparison ignores letter case: with an existing variable "Path", typing
				// "PATH" is rejected as a duplicate. Variables must be set before OK runs, because
				// it is enumerated here.
				if (newName.ToUpper() == variable.Name.ToUpper())
				{
					_msgSvc.Show(string.Format(Common.Properties.Resources.VariableNameDialogDuplicateNameText, newName), Common.Properties.Resources.VariableNameDialogDuplicateNameTitle);
					return;
				}
			}

			this.Close(true);
		}

		/// <summary>
		/// The caller sets this to the current variable list before showing the dialog; the dialog
		/// only reads it.
		/// </summary>
		public IList<FendeVel.Unity.Common.Objects.IDmsVariableNameValuePair> Variables
		{
			get;
			set;
		}
	}
}
