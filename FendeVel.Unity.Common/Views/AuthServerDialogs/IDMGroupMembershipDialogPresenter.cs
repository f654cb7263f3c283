using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.Common.Views.AuthServerDialogs
{
    /// <summary>
    /// Dialog that shows a group's memberships, the shared logins it consumes and its members.
    /// </summary>
    public interface IDMGroupMembershipDialogPresenter : IAbstractDialogPresenter
    {
        IAuthServerGroup Group { get; set; }
        IAuthServerGroup CreateGroup(string id, string name);
    }
}
