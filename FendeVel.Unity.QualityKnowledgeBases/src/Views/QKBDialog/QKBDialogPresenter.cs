/*
 * Drives the add/edit knowledge-base dialog: the constructor binds the view to the supplied
 * QKBDialogPM and sets help and width. When the user presses OK, the entries are validated and
 * only then copied into the IDMSQKB model before the base dialog completes. Validation runs in a
 * fixed order (permission, name, location) and stops at the first failure, showing one error box
 * owned by this dialog's window. Because the model is written only after every check passes, a
 * rejected OK leaves the model untouched and base.ExecuteOK is not called.
 */
using System;
using System.Reflection;
using System.Windows;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBDialog
{
    public class QKBDialogPresenter : AbstractDialogPresenter
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IUnityContainer container;
        private IMessageBoxService msgSvc;

        private IQKBAdminService svcQKBAdmin;
        private IDMSQKB qkbModel;

        private QKBDialogPM pm;

        public QKBDialogPresenter(IDMSQKB model,
            IUnityContainer container,
            IQKBAdminService svcQKBAdmin,
            IQKBDialogView view,
            IMessageBoxService msgSvc,
            QKBDialogPM pm)
            : base(container)
        {
            this.qkbModel = model;
            this.container = container;
            this.msgSvc = msgSvc;
            this.svcQKBAdmin = svcQKBAdmin;
            this.pm = pm;

            view.Model = this.pm;
            Content = view;
            HelpBook = HelpBooks.Data;
            HelpFile = "DMCust_QKBAddingQKB.html";
            Width = 450;
        }

        private void SaveProperties()
        {
            // The name goes through SetName, while Path and IsPrivate are assigned directly. Path
            // takes the QKBInfo's Location, which the folder picker may have changed.
            qkbModel.SetName(pm.Name);
            qkbModel.Path = pm.QKB.Location;
            qkbModel.IsPrivate = pm.IsPrivate;
        }

        protected override void ExecuteOK()
        {
            // Returning here skips SaveProperties, so nothing reaches the model on a failed check.
            if (!ValidateDialog())
                return;

            SaveProperties();
            base.ExecuteOK();
        }

        /// <summary>
        /// Example: a user without public write rights who edits an existing private base and keeps
        /// it private passes the first check. Unticking private on that base, or opening a public
        /// base at all, fails with access denied before the name is examined.
        /// </summary>
        private bool ValidateDialog()
        {
            // Without public write rights, a new or existing base must be private, and an existing public base
            // cannot be edited at all, whatever flag is picked now.
            if ((pm.IsNew && !pm.IsPublicQKBEditable && !pm.IsPrivate) ||
                ((!pm.IsNew && !pm.IsPublicQKBEditable && (!qkbModel.IsPrivate || !pm.IsPrivate))))
            {
                // The permission message's placeholder is filled with an empty string.
                ShowValidateErrorMsgBox(Resources.AccessDeniedDialogTitle, string.Format(Resources.EditQKBNoPermissionWarningMessage, string.Empty));
                return false;
            }

            if (!ValidateName())
                return false;

            // The location check comes last and relies on QKBInfo's own IsValidate result.
            if (!pm.QKB.IsValidate)
            {
                ShowValidateErrorMsgBox(Resources.QKBDialogPresenterErrorLabel, Resources.QKBDialogPresenterNoLocationError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in order and only the first problem is reported: empty, contains a semicolon,
        /// longer than 256 characters, then the two duplicate checks. True is returned only when
        /// every check passes.
        /// </summary>
        protected bool ValidateName()
        {
            bool isValid = false;

            if (string.IsNullOrEmpty(pm.Name))
            {
                ShowValidateErrorMsgBox(Resources.QKBDialogPresenterErrorLabel, Resources.DataErrorInfoNameRequired);
            }
            else if (pm.Name.Contains(";"))
            {
                ShowValidateErrorMsgBox(Resources.QKBDialogPresenterErrorLabel, Resources.QKBDialogPresenterNoSemiColonError);
            }
            else if (pm.Name.Length > 256)
            {
                // Example: a 300-character name reports 44 characters over the limit of 256.
                string msg = string.Format(Resources.DataErrorInfoNameTooLongFormatString, pm.Name, pm.Name.Length - 256, 256);

                ShowValidateErrorMsgBox(Resources.QKBDialogPresenterErrorLabel, msg);
            }
            // Check the name for duplicates. 
            // If the name has changed, check the name against all QKB, otherwise if the name hasn't changed, and the duplicate check is on Name + IsPrivate check the name against all QKB of the same isPrivate flag.  
            else if (!string.Equals(qkbModel.Name, pm.Name, StringComparison.CurrentCultureIgnoreCase) && svcQKBAdmin.Exists(pm.Name))
            {
                // Reached only for a name that differs from the stored one when compared
                // case-insensitively in the current culture. A case-only rename such as "Base" to
                // "base" skips this lookup entirely.
                ShowValidateErrorMsgBox(Resources.QKBDialogPresenterErrorLabel, Resources.DataErrorInfoNameMustBeUnique);
            }
            // Check the name +isPrivate flag for duplicates
            else if (string.Equals(qkbModel.Name, pm.Name, StringComparison.CurrentCultureIgnoreCase) && (qkbModel.IsPrivate != pm.IsPrivate) && svcQKBAdmin.Exists(pm.Name, pm.IsPrivate))
            {
                // Reached when the name is unchanged but the private flag was toggled and a base
                // with that name already exists under the new flag. The message names the target
                // visibility, private or public.
                string msg = String.Format(Resources.QKBDialogPresenterDuplicateQKBError, pm.IsPrivate ? Resources.QKBDialogPresenterDuplicateQKBPrivateText : Resources.QKBDialogPresenterDuplicateQKBPublicText);
                ShowValidateErrorMsgBox(Resources.QKBDialogPresenterDuplicateQKBErrorTitle, msg);
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        private void ShowValidateErrorMsgBox(string title, string msg)
        {
            // Every validation error goes through here, owned by this dialog's window and with a
            // single OK button.
            msgSvc.Show(this.AsWindow(), msg,
                title,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
