using System;

using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AbstractDialog;
using Unity;

namespace FendeVel.Unity.Common.Views.AuthenticationDialog
{
    /// <summary>
    /// Asks for a user name and password and signs in to the server with them; the dialog stays
    /// open with the server's answer when the sign-in fails.
    /// </summary>
    public class AuthenticationDialogPresenter : AbstractDialogPresenter, IAuthenticationDialogPresenter
    {
        private string _userName;
        private string _message;

        public AuthenticationDialogPresenter(IUnityContainer container, IAuthenticationDialogView view)
            : base(container)
        {
            View = view;
            view.Model = this;
            Content = view;
            Width = 360;
            SizeToContent = System.Windows.SizeToContent.Height;
        }

        public IAuthenticationDialogView View { get; private set; }

        public IDataMgmtServerJobService AuthenticationService { get; set; }

        /// <summary>Signs in elsewhere than a server service: given user and password, the error or null.</summary>
        public Func<string, string, string> SignIn { get; set; }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; FirePropertyChanged("UserName"); }
        }

        /// <summary>Why the last sign-in failed.</summary>
        public string Message
        {
            get { return _message; }
            private set { _message = value; FirePropertyChanged("Message"); }
        }

        protected override void ExecuteOK()
        {
            string error;
            bool connected = AuthenticationService != null
                ? AuthenticationService.Connect(UserName, View.Password, out error)
                : (error = SignIn(UserName, View.Password)) == null;
            if (connected)
                Close(true);
            else
                Message = error;
        }
    }
}
