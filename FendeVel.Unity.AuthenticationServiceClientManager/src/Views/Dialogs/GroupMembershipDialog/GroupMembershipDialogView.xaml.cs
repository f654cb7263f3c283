/*
 * Code-behind for the group membership dialog content. Model is backed by DataContext, so the
 * presenter assigned as Model becomes the binding source for the tabs and controls.
 */
using System.Windows.Controls;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.GroupMembershipDialog;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.GroupMembershipDialog
{
    public partial class GroupMembershipDialogView : UserControl, IGroupMembershipDialogView
    {
        public GroupMembershipDialogView()
        {
            this.InitializeComponent();
        }

        #region IGroupMembershipDialogView Members

        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion
    }
}
