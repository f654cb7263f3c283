using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.Common.Views.AuthServerDialogs
{
    /// <summary>
    /// Dialog that shows the groups and shared logins a user belongs to.
    /// </summary>
    public interface IDMUserMembershipDialogPresenter : IAbstractDialogPresenter
    {
        IAuthServerUser User { get; set; }
        IAuthServerUser CreateUser(string id, string name);
    }
}
