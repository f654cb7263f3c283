/*
 * Code-behind of the sign-in form: the presenter becomes its data context, and the password is
 * read straight from the password box when asked.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.AuthenticationDialog
{
    public partial class AuthenticationDialogView : UserControl, IAuthenticationDialogView
    {
        public AuthenticationDialogView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public string Password
        {
            get { return password.Password; }
        }
    }
}
