/*
 * The WPF form behind the saved-credential dialog. Text fields bind to the presenter through
 * DataContext, which the Model setter assigns. A PasswordBox cannot be bound, so it is synced by
 * hand both ways: its PasswordChanged event writes DPassword, and the presenter writes back
 * through SetPassword.
 */
using System;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// Interaction logic for SaveCredentialsView.xaml
    /// </summary>
    public partial class SaveCredentialsView : UserControl, ISaveCredentialsView
    {
        ISaveCredentialsPresenter model;

        public SaveCredentialsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This relies on Model being a SaveCredentialsPresenter, because DPassword is not reached
        /// through the interface.
        /// </summary>
        private void PasswordChangedEventHandler(Object sender, RoutedEventArgs e)
        {
            (this.Model as SaveCredentialsPresenter).DPassword = dPassword.Password;
        }
        /// <summary>
        /// The presenter calls this only when the password has changed, which keeps the sync with
        /// PasswordChangedEventHandler from looping.
        /// </summary>
        public void SetPassword(string pw)
        {
            this.dPassword.Password = pw;
        }
        #region ISaveCredentialsView Members

        public ISaveCredentialsPresenter Model
        {
            get
            {
                return model;
            }
            set
            {
                this.DataContext = value;
                model = value;
            }
        }

        #endregion

        /// <summary>
        /// For an existing credential the name is locked and focus moves to the user name. For a
        /// new one, focus starts on the name.
        /// </summary>
        public void SetNameReadOnly(bool isReadOnly)
        {
            this.dDsnName.IsReadOnly = isReadOnly;
            if (isReadOnly)
            {
                this.dUserName.Focus();
            }
            else
            {
                this.dDsnName.Focus();
            }
        }
    }
}
