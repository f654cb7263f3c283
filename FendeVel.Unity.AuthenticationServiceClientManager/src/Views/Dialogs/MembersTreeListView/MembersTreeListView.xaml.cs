/*
 * Container control whose mainView content area shows whichever child view the presenter passes to
 * SetMainView; Model is its DataContext.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{
    public partial class MembersTreeListView : UserControl, IMembersTreeListView
    {
        public MembersTreeListView()
        {
            InitializeComponent();
        }

        public object Model  
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Replaces the view that is shown; passing null leaves the area empty.
        /// </summary>
        public void SetMainView(object view)
        {
            if (mainView.Content != null)
            {
                this.mainView.Content = null;
            }
            
            this.mainView.Content = view;
        }
    }
}
