/*
 * WPF user control for the member-of tree; Model is its DataContext, so the presenter assigned
 * there supplies bindings such as RootItems.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView
{
    public partial class MemberOfTreeView : UserControl, IMemberOfTreeView
    {
        public MemberOfTreeView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
