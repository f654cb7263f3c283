/*
 * Hosts a single-button dialog whose three tabs show a group's memberships, the shared logins it
 * consumes and its own members. The constructor receives the three tab presenters, lists them in
 * Tabs, and configures title, size, help topic and buttons. Setting Group forwards that group to
 * all three presenters as their Entity and puts the group name into the title.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Models;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.Views.AuthServerDialogs;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.GroupMembershipDialog
{
    public class GroupMembershipDialogPresenter : FendeVel.Framework.Views.AbstractDialog.AbstractDialogPresenter,
            IDMGroupMembershipDialogPresenter
    {
        private IMemberOfTreePresenter _memberOfPresenter;
        private IConsumerOfPresenter _consumerOfPresenter;
        private IMembersTreeListPresenter _membersPresenter;
        private IAuthServerGroup _group;

        public GroupMembershipDialogPresenter(
                IUnityContainer container,
                IGroupMembershipDialogView view,
                IMemberOfTreePresenter memberOfPresenter,
                IConsumerOfPresenter consumerOfPresenter,
                IMembersTreeListPresenter membersPresenter
            )
            : base(container)
        {
            _memberOfPresenter = memberOfPresenter;
            _consumerOfPresenter = consumerOfPresenter;
            _membersPresenter = membersPresenter;

            // Tabs is a plain list of the three presenters in member-of, consumer-of, members
            // order, for the view to bind to.
            this.Tabs = new List<object>();
            this.Tabs.Add(memberOfPresenter);
            this.Tabs.Add(consumerOfPresenter);
            this.Tabs.Add(membersPresenter);

            this.Title = Resources.GroupMembershipDialogPresenterTitle;
            // Cancel is disabled and hidden and OK is relabelled with the close text, which leaves
            // a single button to dismiss the dialog.
            this.Cancel.IsEnabled = false;
            this.Cancel.Visibility = Visibility.Collapsed;

            this.OK.Text = Resources.GroupMembershipDialogCloseText;

            this.Width = 400;
            this.Height = 450;
            this.Content = view;
            view.Model = this;

            this.HelpBook = FendeVel.Framework.Views.Help.HelpBooks.FendeVelAuthServerUG;
            this.HelpFile = "dfAS_MembershipGroupsDlg.html";
        }

        public IAuthServerGroup Group
        {
            get { return _group; }
            set
            {
                // Reassigning the same group instance is ignored, so the tab presenters are not
                // handed the entity again.
                if (object.ReferenceEquals(_group, value))
                {
                    return;
                }
                else
                {
                    _group = value;
                    _memberOfPresenter.Entity = _group;
                    _consumerOfPresenter.Entity = _group;
                    _membersPresenter.Entity = _group;
                    // The title resource serves as a format string with the group name as its
                    // first argument, and it stays unformatted from the constructor until a group
                    // is assigned. Assigning null after a group was set reaches this line and
                    // throws, after the presenters already received null.
                    this.Title = string.Format(Resources.GroupMembershipDialogPresenterTitle, _group.Name);
                }
            }
        }

        public IList<object> Tabs { get; private set; }

        /// <summary>
        /// This builds a new in-memory AuthServerGroup from the given ID and name. Nothing here
        /// contacts the service or changes Group.
        /// </summary>
        public IAuthServerGroup CreateGroup(string id, string name)
        {
            return new AuthServerGroup()
            {
                ID = id,
                Name = name
            };
        }
    }
}
