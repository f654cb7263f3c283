/*
 * Shared contract for connection dialogs: the view holds its AbstractConnectionPresenter, raises
 * TestButtonSelected, shows a string, and can make the name field read-only.
 */
using System;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public interface IConnectionView
    {
        event EventHandler TestButtonSelected;
        AbstractConnectionPresenter Model { get; set; }
        void ShowString(string value);
        void SetNameReadOnly(bool isReadOnly);
    }
}
