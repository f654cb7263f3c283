/*
 * A selectable list view of saved ODBC credentials: the presenter and the collection of saved
 * entries are write-only inputs, and a click on an entry raises ConnectionClicked.
 */
using System.Collections.ObjectModel;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public interface IManageOdbcCredentialsView : ISelectionProvider
    {
        IManageOdbcCredentialsPresenter Model { set; }
        Collection<IOdbcSaveCredentialsInfo> OdbcSavedConnections { set; }
        event DefaultActionEventHandler ConnectionClicked;
    }
}
