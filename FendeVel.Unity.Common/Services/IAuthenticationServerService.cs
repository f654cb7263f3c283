/*
 * Contract for a disposable authentication-server session whose lookups hand back error text
 * through out strings.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// A session with the authentication server: sign in and out, facts about the signed-in user, and the
    /// server's users, groups, domains, shared logins and memberships. Lookups return their error text through
    /// an out parameter (null on success) instead of throwing.
    /// </summary>
    public interface IAuthenticationServerService : IDisposable
    {
        bool Connect(string url, string userID, string password, out string error);
        /// <summary>
        /// This overload also reports, through an extra out flag, whether the failure was a network
        /// communication error.
        /// </summary>
        bool Connect(string url, string userID, string password, out string error, out bool networkCommunicationError);
        /// <summary>
        /// Same as Connect but with no url argument, so the server address comes from the
        /// implementation.
        /// </summary>
        bool ConnectWithDefaultUrl(string userID, string password, out string error);
        bool ConnectWithDefaultUrl(string userID, string password, out string error, out bool networkCommunicationError);
        void Disconnect();

        /// <summary>
        /// The connection state and the signed-in user's identity, server, port and credentials are
        /// exposed as read-only properties.
        /// </summary>
        bool IsConnected { get; }
        string UserID { get; }
        string UserName { get; }
        bool IsAdministrator { get; }
        IAuthServerUser Identity { get; }
        string Server { get; }
        int Port { get; }
        string Name { get; }
        string Password { get; }

        void ClearCache();
        IList<IAuthServerUser> GetUsers(out string error);
        IList<IAuthServerGroup> GetGroups(out string error);
        IList<IAuthServerDomain> GetDomains(out string error);
        IList<IAuthServerSharedLogin> GetSharedLogins(out string error);
        /// <summary>
        /// These two lookups return a single string for an ID rather than an entity object.
        /// </summary>
        string GetUserByID(string id, out string error);
        string GetGroupByID(string id, out string error);
        IList<IAuthServerGroup> GetGroupMembershipsForUser(IAuthServerUser user, out string error);
        /// <summary>
        /// Adds a deepRecurse flag to the user-membership lookup; the shorter overload leaves that
        /// choice to the implementation.
        /// </summary>
        IList<IAuthServerGroup> GetGroupMembershipsForUser(IAuthServerUser user, bool deepRecurse, out string error);
        IList<IAuthServerGroup> GetGroupMembershipsForGroup(string groupId, out string error);
        IList<IAuthServerSharedLogin> GetSharedLoginMembershipsForUser(string id, out string error);
        IList<IAuthServerSharedLogin> GetSharedLoginMembershipsForGroup(string groupId, out string error);
        /// <summary>
        /// Members of a group or shared login come back as IAuthServerEntity, since they can be
        /// users or groups.
        /// </summary>
        IList<IAuthServerEntity> GetGroupMembers(string groupId, out string error);
        IList<IAuthServerEntity> GetSharedLoginMembers(string sharedLoginId, out string error);
    }
}
