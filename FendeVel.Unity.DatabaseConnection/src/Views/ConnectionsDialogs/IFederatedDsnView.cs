/*
 * Contract for a federated DSN dialog: it holds its IFederatedDsnPresenter, raises test-button and
 * credentials-lookup-type events, accepts a password and a DMS-connection flag, can make the name
 * read-only, and carries an ExpandFedDsn flag.
 */
using System;
using System.Windows;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public interface IFederatedDsnView
    {
        IFederatedDsnPresenter Model { get; set; }
        event EventHandler TestButtonSelected;
        event RoutedEventHandler CredentialsLookupTypeSelected;
        void SetPassword(string pw);
        void SetNameReadOnly(bool isReadOnly);
        void SetDMSConnection(bool value);
        bool ExpandFedDsn { get; set; }
    }
}
