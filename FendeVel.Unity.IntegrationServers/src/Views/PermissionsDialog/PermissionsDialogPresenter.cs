/*
 * Wraps an entity-permissions presenter in a modal dialog and hosts that presenter's view as the
 * dialog content. The Entities property passes straight through to the inner presenter, and OK
 * commits the inner presenter's changes before closing. On disposal, the inner presenter is
 * disposed first when it implements IDisposable.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Windows;

namespace FendeVel.Unity.IntegrationServers.Views.PermissionsDialog
{
	public class PermissionsDialogPresenter : AbstractDialogPresenter, IPermissionsDialogPresenter
	{
		private IDMSEntityPermissionsPresenter _view;

		public PermissionsDialogPresenter(IDMSEntityPermissionsPresenter view, IUnityContainer container)
			: base(container)
		{
			_view = view;
			_view.IsImmediate = false;

			this.Title = Resources.PermissionsDialogPresenterTitle;
			this.Width = 600;
			this.Height = 600;

			this.Content = view.View;
			this.Help.Visibility = Visibility.Collapsed;
		}

		public IList<IDMSEntity> Entities
		{
			get
			{
				return _view.Entities;
			}
			set
			{
				_view.Entities = value;
			}
		}

		protected override void ExecuteOK()
		{
			// The dialog closes only when both CanCommitChanges and CommitChanges return true. If
			// either one returns false, the dialog stays open with the user's edits intact.
			if (_view.CanCommitChanges())
			{
				if (_view.CommitChanges())
					Close(true);
			}
		}

		protected override void Dispose()
		{
			IDisposable disposable = _view as IDisposable;
			if (disposable != null)
				disposable.Dispose();

			base.Dispose();
		}
	}
}
