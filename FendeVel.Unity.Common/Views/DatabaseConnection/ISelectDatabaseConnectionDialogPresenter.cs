using System.Windows;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog that picks a data connection.</summary>
    public interface ISelectDatabaseConnectionDialogPresenter
    {
        IDatabaseConnection DatabaseConnection { get; }
        Window Owner { get; set; }
        bool Show();
    }
}
