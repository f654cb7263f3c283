/*
 * Code-behind for the find options view. Model maps onto DataContext, so the presenter set as
 * Model is what the XAML binds to.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.FindOptionsDialog
{
    public partial class FindOptionsView : UserControl, IFindOptionsView
    {
        #region Constructors

        public FindOptionsView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Interface Implementations

        #region IFindOptionsView

        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion

        #endregion
    }
}
