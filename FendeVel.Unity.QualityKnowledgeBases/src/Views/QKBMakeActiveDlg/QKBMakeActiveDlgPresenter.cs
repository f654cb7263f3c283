/*
 * Dialog where the user chooses whether a quality knowledge base is active for the current user
 * only or for all users. The two choice properties are views of one stored boolean, seeded as the
 * inverse of the base's all-users flag. On OK, choosing all users without permission to write
 * system settings shows an access warning, switches back to the current user and keeps the dialog
 * open. Otherwise the flags are written to the model, ClearDefault is called on it, and the base
 * OK handling runs.
 */
using System;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Framework.Logging;
using System.Reflection;
using FendeVel.Unity.QualityKnowledgeBases.Views.EditQKBDlg;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Framework.Views.AbstractDialog;
using System.Windows;
using FendeVel.Unity.QualityKnowledgeBases.IO;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBMakeActiveDlg
{
	public class QKBMakeActiveDlgPresenter : AbstractDialogPresenter
	{
		/// <summary>
		/// Logging instance.
		/// </summary>
		static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

		#region Private Fields

		private IUnityContainer container;
		private IMessageBoxService msgSvc;
		private IQKBAdminService svcQKBAdmin;

		private IDMSQKB qkbModel = null;
		private bool isActiveForCurrentUser;

		#endregion

		#region Constructor
		public QKBMakeActiveDlgPresenter(IDMSQKB model, IUnityContainer container, IQKBAdminService svcQKBAdmin, 
            IQKBMakeActiveDlgView view, IMessageBoxService msgSvc)
			: base(container)
		{
            qkbModel = model;
            this.container = container;
            this.msgSvc = msgSvc;
            
            this.svcQKBAdmin = svcQKBAdmin;

            // Permission is read once, when the dialog is built.
            CanBeActiveForAllUsers = this.svcQKBAdmin.CanWriteSystemSettings;
            IsActiveForCurrentUser = !qkbModel.IsActiveForAllUser;

			view.Model = this;
			Content = view;

			HelpBook = Framework.Views.Help.HelpBooks.NONE;
			HelpFile = "DMCust_MakeActive_Dialog.html";

			Width = 450;
		}
		#endregion

		#region Public Properties

		public bool IsActiveForCurrentUser
		{
			get
			{
				return isActiveForCurrentUser;
			}
			set
			{
				// Both names are raised because IsActiveForAllUsers is derived from this field.
				if (isActiveForCurrentUser != value)
				{
					isActiveForCurrentUser = value;
					FirePropertyChanged("IsActiveForCurrentUser");
					FirePropertyChanged("IsActiveForAllUsers");
				}
			}
		}

		public bool IsActiveForAllUsers
		{
			get
			{
				return !IsActiveForCurrentUser;
			}
			set
			{
				// Acts only when the stored value must change. For example, setting all users to
				// true while current is true flips current to false. The inner setter already
				// raises both notifications, so each fires twice.
				if (IsActiveForCurrentUser == value)
				{
					IsActiveForCurrentUser = !value;
					FirePropertyChanged("IsActiveForCurrentUser");
					FirePropertyChanged("IsActiveForAllUsers");
				}
			}
		}

		public bool CanBeActiveForAllUsers
		{
			get;
			private set;
		}

		public string CurrentUser
		{
			get
			{
                return Environment.UserName;
			}
		}

		#endregion

        protected override void ExecuteOK()
        {
            if (IsActiveForAllUsers && !CanBeActiveForAllUsers)
            {
                ShowValidateErrorMsgBox(Properties.Resources.AccessDeniedDialogTitle, Properties.Resources.EditQKBNoPermissionWarningMessage);
                // Resets the choice to the current user before returning, so the dialog stays
                // open.
                IsActiveForCurrentUser = true;
                return;
            }
            SaveProperties();
            base.ExecuteOK();
        }

		private void SaveProperties()
		{
            if (IsActiveForCurrentUser)
            {
                qkbModel.IsActiveForCurrentUser = true;
                if (CanBeActiveForAllUsers)
                    qkbModel.IsActiveForAllUser = false;
            }
            else
            {
                qkbModel.IsActiveForAllUser = true;
                qkbModel.IsActiveForCurrentUser = false;
            }
			svcQKBAdmin.ClearDefault(qkbModel);
		}

		/// <summary>
		/// Checks if existed qkb has been changed to default.
		/// </summary>
		/// <returns>true if changed.</returns>
		private bool QKBChangeToDefault()
		{
            return !qkbModel.IsActiveForApp;
		}

		private void ShowValidateErrorMsgBox(string title, string msg)
		{
            msgSvc.Show(AsWindow(), msg, title, MessageBoxButton.OK, MessageBoxImage.Hand);
		}
	}
}
