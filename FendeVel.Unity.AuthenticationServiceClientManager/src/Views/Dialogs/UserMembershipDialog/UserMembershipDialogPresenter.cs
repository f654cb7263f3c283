/*
 * Shows the memberships of one user in two tabs: a member-of presenter and a consumer-of
 * presenter. The caller sets User after construction. The setter passes the user to both tab
 * presenters as their entity and puts the user's name into the title. Cancel is hidden and
 * disabled, and OK is relabelled, so the dialog has a single closing button.
 */
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using FendeVel.Unity.AuthenticationServiceClientManager.Models;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView;
using FendeVel.Unity.Common.Views.AuthServerDialogs;


namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.UserMembershipDialog
{
	public class UserMembershipDialogPresenter :
		AbstractDialogPresenter,
		IDMUserMembershipDialogPresenter
	{
		#region Fields
		
		private IMemberOfTreePresenter _memberOfPresenter;
		private IConsumerOfPresenter _consumerOfPresenter;
		
		private IAuthServerUser _user;
		
		#endregion

		#region Constructors

		public UserMembershipDialogPresenter(IUnityContainer container, IUserMembershipDialogView view,
			IMemberOfTreePresenter memberOfPresenter, IConsumerOfPresenter consumerOfPresenter)
			: base(container)
		{
			_memberOfPresenter = memberOfPresenter;
			_consumerOfPresenter = consumerOfPresenter;

			// Tabs holds the two child presenters, member-of first and then consumer-of.
			Tabs = new List<object>();
			Tabs.Add(memberOfPresenter);
			Tabs.Add(consumerOfPresenter);

			Title = Resources.UserMembershipDialogPresenterTitle;

			Cancel.IsEnabled = false;
			Cancel.Visibility = System.Windows.Visibility.Collapsed;

			OK.Text = Resources.UserMembershipDialogCloseText;

			Width = 400d;
			Height = 450d;

			Content = view;
			view.Model = this;

			HelpBook = HelpBooks.Codes;
			HelpFile = "dfAS_MembershipUsersDlg.html";
		}

		#endregion

		#region IUserMembershipDialogPresenter Members

		public IAuthServerUser User
		{
			get { return _user; }
			set
			{
				// Assigning the same reference again returns early, so the tabs are not reset.
				// Only a new user updates both tabs and the title.
				if (_user == value)
				{
					return;
				}

				_user = value;
				_memberOfPresenter.Entity = _user;
				_consumerOfPresenter.Entity = _user;

				// The constructor sets the plain resource title. From here on the title is that
				// resource used as a format string with the user's name.
				Title = string.Format(Resources.UserMembershipDialogPresenterTitle, _user.Name);
			}
		}
		
		public IList<object> Tabs { get; private set; }

		#endregion


		#region IDMUserMembershipDialogPresenter Members
		
		/// <summary>
		/// Builds a new AuthServerUser with only ID and Name set. It does not change _user or the
		/// tabs.
		/// </summary>
		public IAuthServerUser CreateUser(string id, string name)
		{
			return new AuthServerUser()
			       	{
			       		ID = id,
			       		Name = name
			       	};
		}

		#endregion
	}
}
