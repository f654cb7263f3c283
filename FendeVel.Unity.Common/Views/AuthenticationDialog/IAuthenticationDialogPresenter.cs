using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.Common.Views.AuthenticationDialog
{
    /// <summary>Asks for a user name and password and signs in to a server with them.</summary>
    public interface IAuthenticationDialogPresenter : IAbstractDialogPresenter
    {
        /// <summary>The server signed in to when the user confirms.</summary>
        IDataMgmtServerJobService AuthenticationService { get; set; }
    }
}
